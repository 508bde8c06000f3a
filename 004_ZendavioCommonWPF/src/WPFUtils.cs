/*
 * Static WPF helpers. They search the visual tree for an ancestor, descendant, named child,
 * ScrollViewer or owning Popup, and build frozen BitmapImages from byte arrays or application
 * resources, which can be re-encoded as System.Drawing images. They also read XPS packages: font
 * parts have their XOR-masked first bytes restored, are hashed, and are then overwritten in place
 * with that hash text. The remaining helpers scale wheel deltas and wrap clipboard calls so that
 * clipboard failures are logged and returned as false or null. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Drawing;
using System.Security.Cryptography;

namespace Zendavio.Common.WPF
{	
public static class WPFUtils
{
    /// <summary>
    /// Tests aObj itself before each visual parent, so a node that is already a T is returned as
    /// is. A null start, or reaching the root without a match, gives null.
    /// </summary>
    public static T FindParent<T>(DependencyObject aObj) where T : DependencyObject
    {
        while (aObj != null)
        {
            if (aObj is T)
            {
                return (T)aObj;
            }
            aObj = VisualTreeHelper.GetParent(aObj);
        }
        return null;
    }

    /// <summary>
    /// Depth-first, pre-order search that includes aObj itself: each child's whole subtree is
    /// searched before its next sibling, and the first T met is returned.
    /// </summary>
    public static T FindChild<T>(DependencyObject aObj) where T : DependencyObject
    {
        if (aObj == null)
        {
            return null;
        }
        T vResult = aObj as T;
        if (vResult == null)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(aObj); i++)
            {
                vResult = WPFUtils.FindChild<T>(VisualTreeHelper.GetChild(aObj, i));
                if (vResult != null)
                {
                    break;
                }
            }
        }
        return vResult;
    }

    /// <summary>
    /// Climbs to the topmost visual ancestor and returns that node's logical Parent if it is a
    /// Popup. The climb also stops at a parent that is not a Visual, and a last node that is not a
    /// FrameworkElement gives null.
    /// </summary>
    public static Popup GetPopupFromVisualChild(Visual aChild)
    {
        Visual vParent = aChild;
        FrameworkElement vLastElement = null;
        while (vParent != null)
        {
            vLastElement = vParent as FrameworkElement;
            vParent = VisualTreeHelper.GetParent(vParent) as Visual;
        }
        if (vLastElement != null)
        {
            return vLastElement.Parent as Popup;
        }
        return null;
    }

    /// <summary>
    /// Segments throws for a relative URI, so its text is split on '/' instead: "fonts/a.odttf"
    /// gives "a.odttf", and a trailing slash gives an empty string.
    /// </summary>
    public static string GetUriFileName(this Uri aUri)
    {
        if (!aUri.IsAbsoluteUri)
        {
            string[] vURL = aUri.OriginalString.Split(new[] { '/' });
            return vURL[vURL.Length - 1];
        }
        return aUri.Segments[aUri.Segments.Length - 1];
    }

    public static byte[] GetDeobfuscatedXPSFontBytes(this XpsFont aFont)
    {
        using (Stream vStream = aFont.GetStream())
        {
            using (MemoryStream vMemStream = new MemoryStream())
            {
                byte[] vFontBytes = new byte[vStream.Length];
                vStream.Read(vFontBytes, 0, vFontBytes.Length);

                // A filetype of .odttf indicates that the font is an obfuscated font.  
                // An obfuscated font's first 32 bytes have a specific structure in 
                // the Windows XML Paper Specification (XPS) file format. To deobfuscate an 
                // obfuscated font, follow these steps:
                if (aFont.IsObfuscated)
                {
                    // The name before the first '.' must parse as a Guid, or the constructor
                    // throws FormatException.
                    string vFileName = aFont.Uri.GetUriFileName();
                    // 1. Convert the first 32 bytes of the fontKey field to binary.
                    string vFontKeyString = new Guid(vFileName.Split(new char[] { '.' })[0]).ToString("N");
                    // Pairs of hex digits from the 32-digit "N" text become the 16 key bytes, in
                    // the text's order rather than Guid.ToByteArray's.
                    byte[] vFontKey = new byte[16];
                    for (int i = 0; i < vFontKey.Length; ++i)
                    {
                        vFontKey[i] = Convert.ToByte(vFontKeyString.Substring(i * 2, 2), 16);
                    }
                    // 2. XOR each byte of Key with the following indexes: 15–0, 14–15, 13–14, 12–13, 11–12, 10–11, 9–10, 8–9, 7–8, 6–7, 5–6, 4–5, 3–4, 2–3, 1–2, and 0–1. 
                    for (int i = 0; i < 32; ++i)
                    {
                        // Walks the key backwards: i = 0 uses byte 15, i = 15 uses byte 0, and i =
                        // 16 wraps to byte 15 again. The reversed key therefore covers bytes 0-15
                        // and again 16-31, so the font must hold at least 32 bytes.
                        int vIndex = vFontKey.Length - (i % vFontKey.Length) - 1;
                        vFontBytes[i] ^= vFontKey[vIndex];
                    }
                }
                return vFontBytes;
            }
        }
    }

    public struct XPSFontInfo
    {
        public string Hash;
        public byte[] FontBytes;
        public Uri ResourceUri;
        public XPSFontInfo(string aHash, byte[] aFontBytes, Uri aResourceUri)
        {
            Hash = aHash;
            FontBytes = aFontBytes;
            ResourceUri = aResourceUri;
        }
    }

    /// <summary>
    /// Opens aXPSStream read-write as a package, gathers the fonts of every page, then overwrites
    /// each font part with the ASCII text of its hash. Disposing the package writes those changes
    /// into aXPSStream, while the returned list keeps each font's unmasked bytes, hash and part
    /// URI.
    /// </summary>
    public static List<XPSFontInfo> ExtractXPSFonts(MemoryStream aXPSStream)
    {
        List<XPSFontInfo> vXPSFonts = new List<XPSFontInfo>();
        using (Package vPackage = Package.Open(aXPSStream, FileMode.Open, FileAccess.ReadWrite))
        {
            using (XpsDocument vXpsDocument = new XpsDocument(vPackage, CompressionOption.Maximum))
            {
                IXpsFixedDocumentSequenceReader fixedDocSeqReader = vXpsDocument.FixedDocumentSequenceReader;
                foreach (IXpsFixedDocumentReader vFixedDocument in fixedDocSeqReader.FixedDocuments)
                {
                    foreach (IXpsFixedPageReader fixedPageReader in vFixedDocument.FixedPages)
                    {
                        while (fixedPageReader.XmlReader.Read())
                        {
                            fixedPageReader.XmlReader.ReadOuterXml();
                            foreach (XpsFont vFont in fixedPageReader.Fonts)
                            {
                                byte[] vFontBytes = WPFUtils.GetDeobfuscatedXPSFontBytes(vFont);
                                using (MD5 vHasher = MD5.Create())
                                {
                                    // Fonts with identical unmasked bytes get the same MD5 hash,
                                    // even under different URIs.
                                    string vHash = ConvertUtils.BytesToHexString(vHasher.ComputeHash(vFontBytes));
                                    vXPSFonts.Add(new XPSFontInfo(vHash, vFontBytes, vFont.Uri));
                                }
                            }
                        }
                    }
                }
                //Now change the fonts
                foreach (XPSFontInfo vInfo in vXPSFonts)
                {
                    var vFont = vPackage.GetPart(vInfo.ResourceUri);
                    // FileMode.Create truncates the part, so only the hash text remains in it.
                    var vDest = vFont.GetStream(FileMode.Create, FileAccess.ReadWrite);
                    var vBytes = System.Text.Encoding.ASCII.GetBytes(vInfo.Hash);
                    vDest.Write(vBytes, 0, vBytes.Length);
                }
            }
        }

        return vXPSFonts;
    }

    /// <summary>
    /// Searches the children of aParent depth-first and returns the first ScrollViewer found;
    /// aParent itself is never tested.
    /// </summary>
    private static ScrollViewer InternalGetScrollViewer(DependencyObject aParent)
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(aParent); i++)
        {
            DependencyObject vChild = VisualTreeHelper.GetChild(aParent, i);
            if (vChild is ScrollViewer)
            {
                return vChild as ScrollViewer;
            }
            else
            {
                ScrollViewer vResult = InternalGetScrollViewer(vChild);
                if (vResult != null)
                {
                    return vResult;
                }
            }
        }
        return null;
    }

    public static ScrollViewer GetScrollViewer(this FlowDocumentScrollViewer aViewer)
    {
        return WPFUtils.InternalGetScrollViewer(aViewer);
    }

    /// <summary>
    /// Checks direct children only, in collection order, and returns the first FrameworkElement
    /// with that Name, or null.
    /// </summary>
    public static FrameworkElement ChildByName(UIElementCollection aChildern, string aName)
    {
        foreach (UIElement vChild in aChildern)
        {
            if ((vChild is FrameworkElement) && (vChild as FrameworkElement).Name == aName) 
                return vChild as FrameworkElement;
        }
        return null;
    }

    public static BitmapImage DBObjectToImageWPF(object aDBValue)
    {
        return DBObjectToImageWPF(aDBValue, null, null, null);
    }

    /// <summary>
    /// aDBValue must be a byte[]; null and DBNull give null. Scaling applies only when all three
    /// sizes are set: the longer side is decoded at aLimitSize and WPF keeps the aspect ratio, so
    /// 800x600 with limit 200 decodes at 200x150. A square image is limited by its height.
    /// </summary>
    public static BitmapImage DBObjectToImageWPF(object aDBValue, int? aOrigWidth, int? aOrigHeight, int? aLimitSize)
    {
        if ((aDBValue == null)  || (Convert.IsDBNull(aDBValue)))
        {
            return null;
        }
        BitmapImage vImage = new BitmapImage();
        using (Stream vStr = new MemoryStream((byte[])aDBValue))
        {
            vImage.BeginInit();
            try
            {
                vImage.StreamSource = vStr;
                if (aOrigWidth.HasValue && aOrigHeight.HasValue && aLimitSize.HasValue)
                {
                    if (aOrigWidth > aOrigHeight)
                    {
                        vImage.DecodePixelWidth = aLimitSize.Value; 
                    }
                    else
                    {
                        vImage.DecodePixelHeight = aLimitSize.Value;
                    }
                }
                vImage.CacheOption = BitmapCacheOption.OnLoad; // Necessary as the stream is released after calling the .EndInit() method
            }
            finally
            {
                // Placed in finally so BeginInit is matched even when a property setter throws.
                vImage.EndInit();
            }
        }
        vImage.Freeze(); // Enables the BitMapImage to be transferred across threads if necessary
        return vImage;
    }

    public static ImageSource ResourceToImageWPF(string aURI)
    {
        // aURI must be relative; an absolute URI makes the Uri constructor throw.
        Uri vActualURI = new Uri(aURI, UriKind.Relative);

        System.Windows.Resources.StreamResourceInfo sr = Application.GetResourceStream(new Uri(aURI, UriKind.Relative));
        BitmapImage vImage = new BitmapImage();
        vImage.BeginInit();
        try
        {
            vImage.StreamSource = sr.Stream;
            vImage.CacheOption = BitmapCacheOption.OnLoad; // Necessary as the stream is released after calling the .EndInit() method
        }
        finally
        {
            vImage.EndInit();
        }
        vImage.Freeze(); // Enables the BitMapImage to be transferred across threads if necessary
        return vImage;
    }

    /// <summary>
    /// RGB_32 has Png's value, so ConvertToImage encodes it as PNG. Any value other than Png and
    /// Jpeg makes ConvertToImage return null.
    /// </summary>
    public enum enTargetType
    {
        Png,
        Jpeg,
        // 32-bit RGB pixels, as the lossless Png gives them back.
        RGB_32 = Png
    }

    /// <summary>
    /// Encodes the bitmap into memory with the chosen WPF encoder, then decodes those bytes again
    /// through System.Drawing.
    /// </summary>
    public static System.Drawing.Image ConvertToImage(BitmapSource aBitmapImage, enTargetType aTargetType)
    {
        BitmapEncoder vEncoder;
        switch (aTargetType)
        {
            case enTargetType.Png: vEncoder = new PngBitmapEncoder(); break;
            case enTargetType.Jpeg: vEncoder = new JpegBitmapEncoder(); break;
            default: return null;
        }
        
        vEncoder.Frames.Add(BitmapFrame.Create(aBitmapImage));
        System.Drawing.Image vResult = null;
        // System.Drawing images made from a stream need that stream to remain open, so the
        // stream is left to the returned image and not disposed here.
        MemoryStream vStream = new MemoryStream();
        {

            vEncoder.Save(vStream);
            vResult = System.Drawing.Image.FromStream(vStream);
        }
        return vResult;
    }

    public static double CalcRealWheelDelta(int aDelta)
    {
        if (SystemParameters.WheelScrollLines < 0)
        {
            return 10 * Math.Sign(aDelta);
        }
        else
        {
            return aDelta * (1d * SystemParameters.WheelScrollLines) / 120 / 3;
        }
    }
    
    /// <summary>
    /// Copies the specified data to the Clipboard using the specified format.
    /// </summary>
    /// <returns>true if the copy is sucessful, false otherwise</returns>
    public static bool ClipboardSetDataSafe(string aFormat, object aData)
    {
        // Only ExternalException, which is raised when the clipboard cannot be used, is logged and
        // turned into false; other exceptions propagate.
        try
        {
            Clipboard.SetData(aFormat, aData);
            return true;
        }
        catch (ExternalException e)
        {
            ApplicationLog.LogException(e);
            return false;
        }
    }

    /// <summary>
    /// Retrieves a data object from the system Clipboard.
    /// </summary>
    /// <returns>An IDataObject containing the data on the Clipboard, or null if the attempt to access the Clipboard failed.</returns>    
    public static IDataObject ClipboardGetDataObjectSafe()
    {
        // Same pattern: ExternalException is logged and turned into null.
        try
        {
            return Clipboard.GetDataObject();
        }
        catch (ExternalException e)
        {
            ApplicationLog.LogException(e);
            return null;
        }
    }
    
}
}
