/*
 * Helpers for the WPF designer. They size and fade book and cover shade elements placed on a
 * Canvas, from a page rectangle and a colour sum. They also serialize a FlowDocument to XAML text,
 * read the current keyboard modifiers, and detach documents from viewers so their memory can be
 * released. The remaining helpers convert colours to and from a hex string stored as alpha, red,
 * green and blue bytes, and convert a GDI+ Rectangle to a WPF Rect. The only shared state is
 * per-thread: the lazily loaded resource dictionary and the flag that turns off the memory-release
 * step.
 */
namespace Zendavio.BrimeRel
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    using Zendavio.Common;
    using Forms = System.Windows.Forms;
    using Color = System.Windows.Media.Color;

    public static class DesignerWPFUtils
    {
        /// <summary>
        /// Per-thread switch. When it is set on a thread, FreeFlowDocumentMemory (and so
        /// ClearAllViewers) returns at once on that thread without running the dispatcher.
        /// </summary>
        [ThreadStatic]
        public static Boolean NotFreeFlowDocumentMemoryInThread = false;

        /// <summary>
        /// Reference sizes for the book shades. Widths are scaled by the page height divided by
        /// cBookShadeHeight, so a 600-high page uses these widths unchanged.
        /// </summary>
        const Double cBookShadeHeight = 600;
        const Double cBookShadeLeftWidth = 400;
        const Double cBookShadeRightWidth = 100;
        /// <summary>
        /// Widths for the cover-shade overload. They are divided by the caller's scale and not tied
        /// to page height.
        /// </summary>
        const Double cCoverShadeLeftWidth = 350;
        const Double cCoverShadeRightWidth = 250;

        /// <summary>
        /// Cached separately on each thread, so every thread that reads ResourceDictionary loads
        /// its own instance.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary fResourceDictionary;
        public static ResourceDictionary ResourceDictionary
        {
            get 
            {
                // If the loaded component is not a ResourceDictionary, the cast gives null and the
                // next access tries to load it again.
                if (fResourceDictionary == null)
                {
                    fResourceDictionary = Application.LoadComponent(new Uri("BrimeRel;component/Resources/ResourceDictionary.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                return fResourceDictionary;
            }
        }
        /// <summary>
        /// Places the left shade so it ends exactly at the page's horizontal centre (the spine) and
        /// the right shade so it starts there, both as tall as the page. For example, with X=0,
        /// Width=800 and Height=300, the spine is at 400 and the zoom is 0.5. The left shade is 200
        /// wide at 200–400, and the right shade is 50 wide at 400–450. Either shade may be null and
        /// is then skipped.
        /// </summary>
        public static void AdoptBookShadeSize(FrameworkElement aLeftShade, FrameworkElement aRightShade, Rect aPageRect)
        {
            Double lSpineOffset = aPageRect.X + aPageRect.Width / 2;
            Double lZoomFactor = aPageRect.Height / cBookShadeHeight;
            if (aLeftShade != null)
            {
                aLeftShade.Height = aPageRect.Height;
                aLeftShade.Width = cBookShadeLeftWidth * lZoomFactor;
                Canvas.SetTop(aLeftShade, aPageRect.Top);
                Canvas.SetLeft(aLeftShade, lSpineOffset - cBookShadeLeftWidth * lZoomFactor);
            }
            if (aRightShade != null)
            {
                aRightShade.Height = aPageRect.Height;
                aRightShade.Width = cBookShadeRightWidth * lZoomFactor;
                Canvas.SetTop(aRightShade, aPageRect.Top);
                Canvas.SetLeft(aRightShade, lSpineOffset);
            }
        }
        /// <summary>
        /// Lays out three shades side by side, centred on the page's spine: the middle one is the
        /// shelf back, with the left and right cover shades touching it on each side. Unlike the
        /// other overload, none of the elements is checked for null. For example, with X=0,
        /// Width=1000, aShelfBackWidth=40 and aScale=2, the middle shade is 20 wide at 490. The
        /// left shade is 175 wide at 315 and the right shade is 125 wide at 510.
        /// </summary>
        public static void AdoptBookShadeSize(FrameworkElement aLeftShade, FrameworkElement aRightShade, FrameworkElement aMiddleShade , Rect aPageRect,double aShelfBackWidth, double aScale)
        {
            Double lSpineOffset = aPageRect.X + aPageRect.Width / 2;
            Double lSplineStart = lSpineOffset - aShelfBackWidth / aScale / 2;

            aLeftShade.Height = aPageRect.Height;
            aLeftShade.Width = cCoverShadeLeftWidth / aScale;
            Canvas.SetTop(aLeftShade, aPageRect.Top);
            Canvas.SetLeft(aLeftShade, lSplineStart - cCoverShadeLeftWidth / aScale);

            aMiddleShade.Height = aPageRect.Height;
            aMiddleShade.Width = aShelfBackWidth / aScale;
            Canvas.SetTop(aMiddleShade, aPageRect.Top);
            Canvas.SetLeft(aMiddleShade, lSplineStart );


            aRightShade.Height = aPageRect.Height;
            aRightShade.Width = cCoverShadeRightWidth / aScale;
            Canvas.SetTop(aRightShade, aPageRect.Top);
            Canvas.SetLeft(aRightShade, lSplineStart + aShelfBackWidth / aScale);
        }

        /// <summary>
        /// Sets each non-null shade's opacity from its own colour sum through CalcAlpha.
        /// </summary>
        public static void AdoptBookShadeAlpha(FrameworkElement aLeftShade, FrameworkElement aRightShade, Int32 aLeftColorSum, Int32 aRightColorSum)
        {
            if (aLeftShade != null)
            {
                aLeftShade.Opacity = CalcAlpha(aLeftColorSum);
            }
            if (aRightShade != null)
            {
                aRightShade.Opacity = CalcAlpha(aRightColorSum);
            }
        }
        /// <summary>
        /// Maps a colour sum to an opacity. Any sum above 150 gives full opacity. Otherwise the
        /// result is 0.3 + 0.7·(sum/150)², because 22500 is 150². So 0 gives 0.3, 75 gives 0.475
        /// and 150 gives 1.0, which meets the cut-off without a jump.
        /// </summary>
        public static float CalcAlpha(Int32 aColorSum)
        {
            if (aColorSum > 150)
            {
                return 1.0f;
            }
            return 0.3f + aColorSum * aColorSum * 0.7f / 22500;
        }


        /// <summary>
        /// Extension method. It saves the whole content range of the document in the XAML data
        /// format into a memory stream, then decodes the bytes as UTF-8 text.
        /// </summary>
        public static string GetFlowDocumentXML(this FlowDocument aDocument)
        {
            String lResult;
            TextRange lTextRange = new TextRange(aDocument.ContentStart, aDocument.ContentEnd);
            using (MemoryStream lStream = new MemoryStream())
            {
                lTextRange.Save(lStream, DataFormats.Xaml);
                lResult = Encoding.UTF8.GetString(lStream.ToArray());
            }
            return lResult;
        }

        /// <summary>
        /// Reads the modifier state through Windows Forms, which queries the keyboard directly
        /// rather than using WPF's input system. It then maps each Forms flag to the matching WPF
        /// ModifierKeys flag.
        /// </summary>
        public static ModifierKeys Modifiers()
        {
            Forms.Keys lModifiers = Forms.Control.ModifierKeys;
            ModifierKeys lResult = ModifierKeys.None;
            if ((lModifiers & Forms.Keys.Control) != 0)
            {
                lResult |= ModifierKeys.Control;
            }
            if ((lModifiers & Forms.Keys.Alt) != 0)
            {
                lResult |= ModifierKeys.Alt;
            }
            if ((lModifiers & Forms.Keys.Shift) != 0)
            {
                lResult |= ModifierKeys.Shift;
            }
            if ((lModifiers & Forms.Keys.Apps) != 0)
            {
                lResult |= ModifierKeys.Windows;
            }
            return lResult;
        }
        /// <summary>
        /// Blocks the caller until the current thread's dispatcher reaches an empty callback queued
        /// at SystemIdle, the lowest priority. Work queued at higher priority on that dispatcher is
        /// processed first.
        /// </summary>
        public static void FreeFlowDocumentMemory()
        {
            if (NotFreeFlowDocumentMemoryInThread)
                return;
            // tohle je nutny volat, pokud se vytvari a rusi hodne flowdocumentu najednou,
            // tohle uvolni memory.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.SystemIdle,
                new DispatcherOperationCallback(delegate { return null; }), null);
        }

        /// <summary>
        /// Walks the panel tree depth-first. Child panels are entered recursively, and every other
        /// child is handed to ClearViewerDocument. Viewers inside non-Panel containers are not
        /// reached.
        /// </summary>
        internal static void InternalClearAllViewer(Panel aPanel)
        {
            for (int i = 0; i < aPanel.Children.Count; i++)
            {
                if (aPanel.Children[i] is Panel)
                {
                    InternalClearAllViewer(aPanel.Children[i] as Panel);
                }
                else
                {
                    ClearViewerDocument(aPanel.Children[i]);
                }
            }
        }
        /// <summary>
        /// Clears the whole tree first, so the memory-release step runs only once, after all
        /// documents are detached.
        /// </summary>
        public static void ClearAllViewers(Panel aPanel)
        {
            InternalClearAllViewer(aPanel);
            FreeFlowDocumentMemory();
        }
        /// <summary>
        /// Detaches the document from either kind of FlowDocument viewer. Any other element is left
        /// unchanged.
        /// </summary>
        public static void ClearViewerDocument(UIElement aViewer)
        {
            if (aViewer is FlowDocumentScrollViewer)
            {
                ((FlowDocumentScrollViewer)aViewer).Document = null;
            }
            else if (aViewer is FlowDocumentPageViewer)
            {
                ((FlowDocumentPageViewer)aViewer).Document = null;
            }
        }
        /// <summary>
        /// Reverse of WPFColorToDirectColor: the decoded bytes are read in the order alpha, red,
        /// green, blue.
        /// </summary>
        public static Color WPFDirectColorToColor(string aDirectColor)
        {
            var lBytes = ConvertUtils.HexStringToBytes(aDirectColor);
            return Color.FromArgb(lBytes[0], lBytes[1], lBytes[2], lBytes[3]);
        }
        public static Color? WPFDirectColorToColorNullable(string aDirectColor)
        {
            // Both null and empty strings mean "no colour".
            if (string.IsNullOrEmpty(aDirectColor)) 
                return null;
            return WPFDirectColorToColor(aDirectColor);
        }
        public static string WPFColorToDirectColor(Color aColor)
        {
            // Writes the colour's bytes in the order alpha, red, green, blue, the same order
            // WPFDirectColorToColor reads.
            return ConvertUtils.BytesToHexString(new byte[] { aColor.A, aColor.R, aColor.G, aColor.B });
        }
        /// <summary>
        /// Copies the integer position and size of the GDI+ rectangle into a WPF Rect with double
        /// coordinates.
        /// </summary>
        public static Rect ToRect(this Rectangle aRectangle)
        {
            return new Rect(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
        }
    }
}
