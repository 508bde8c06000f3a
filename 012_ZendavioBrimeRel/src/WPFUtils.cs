/*
 * Static WPF helpers for a book-style viewer. They size and fade shade elements on a Canvas around
 * a page spread, load frozen bitmaps from database bytes or application resources, and pull
 * embedded fonts out of an XPS package. They also clear FlowDocument viewers and convert colours,
 * modifier keys and rectangles. The only shared state is two per-thread fields: a lazily loaded
 * resource dictionary and a flag that turns FreeFlowDocumentMemory into a no-op. ExtractXPSFonts
 * restores each font's bytes through the XpsFont extension below and returns XPSFontInfo records,
 * while ClearAllViewers walks a panel tree before draining the dispatcher queue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Zendavio.Common;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using DataFormats = System.Windows.DataFormats;
using FlowDocument = System.Windows.Documents.FlowDocument;
using Keys = System.Windows.Forms.Keys;
using MemoryStream = System.IO.MemoryStream;
using Panel = System.Windows.Controls.Panel;
using Stream = System.IO.Stream;

namespace Zendavio.BrimeRel {
	public static class WPFUtils {
		/// <summary>
		/// Reference sizes for the shade elements: the book shade widths scale with page height
		/// against cBookShadeHeight, and the cover shade widths are divided by the caller's scale.
		/// </summary>
		private const double cBookShadeHeight = 600.0;
		private const double cBookShadeLeftWidth = 400.0;
		private const double cBookShadeRightWidth = 100.0;
		private const double cCoverShadeLeftWidth = 350.0;
		private const double cCoverShadeRightWidth = 250.0;
		/// <summary>
		/// Per-thread switch; when true on the calling thread, FreeFlowDocumentMemory returns
		/// without touching the dispatcher.
		/// </summary>
		[ThreadStatic]
		public static bool NotFreeFlowDocumentMemoryInThread = false;
		/// <summary>
		/// Kept per thread because WPF objects belong to the thread that created them, so each
		/// thread loads its own copy on first access.
		/// </summary>
		[ThreadStatic]
		private static ResourceDictionary fResourceDictionary;
		public static ResourceDictionary ResourceDictionary { get { if (fResourceDictionary == null) { fResourceDictionary = Application.LoadComponent(new Uri("BrimeRel;component/Resources/ResourceDictionary.xaml", UriKind.Relative)) as ResourceDictionary; } return fResourceDictionary; } }
		/// <summary>
		/// Heights follow the page, and widths scale by page height over 600; for a page 300 high
		/// the rate is 0.5, giving a left shade 200 wide that ends at the page middle and a right
		/// shade 50 wide starting there. A null shade is skipped.
		/// </summary>
		public static void AdoptBookShadeSize(FrameworkElement aLeftShade, FrameworkElement aRightShade, Rect aPageRect) {
			var vMiddlePos = aPageRect.X + aPageRect.Width / 2.0;
			var vLRate = aPageRect.Height / cBookShadeHeight;
			if (aLeftShade != null) {
				aLeftShade.Height = aPageRect.Height;
				aLeftShade.Width = cBookShadeLeftWidth * vLRate;
				Canvas.SetTop(aLeftShade, aPageRect.Top);
				Canvas.SetLeft(aLeftShade, vMiddlePos - cBookShadeLeftWidth * vLRate);
			}
			if (aRightShade != null) {
				aRightShade.Height = aPageRect.Height;
				aRightShade.Width = cBookShadeRightWidth * vLRate;
				Canvas.SetTop(aRightShade, 0.0);
				Canvas.SetLeft(aRightShade, vMiddlePos);
			}
		}
		/// <summary>
		/// Widths are divided by aScale and the middle shade is centred on the page middle. For
		/// page X 0, width 1000, shelf back 100 and scale 2, the middle shade spans 475 to 525, the
		/// left shade 300 to 475, and the right shade 125 wide from 525. No shade may be null here.
		/// </summary>
		public static void AdoptBookShadeSize(FrameworkElement aLeftShade, FrameworkElement aRightShade, FrameworkElement aMiddleShade,
											  Rect aPageRect, double aShelfBackWidth, double aScale) {
			var vMiddlePos = aPageRect.X + aPageRect.Width / 2.0;
			var vShelfBackPos = vMiddlePos - aShelfBackWidth / aScale / 2.0;
			aLeftShade.Height = aPageRect.Height;
			aLeftShade.Width = cCoverShadeLeftWidth / aScale;
			Canvas.SetTop(aLeftShade, aPageRect.Top);
			Canvas.SetLeft(aLeftShade, vShelfBackPos - cCoverShadeLeftWidth / aScale);
			aMiddleShade.Height = aPageRect.Height;
			aMiddleShade.Width = aShelfBackWidth / aScale;
			Canvas.SetTop(aMiddleShade, aPageRect.Top);
			Canvas.SetLeft(aMiddleShade, vShelfBackPos);
			aRightShade.Height = aPageRect.Height;
			aRightShade.Width = cCoverShadeRightWidth / aScale;
			Canvas.SetTop(aRightShade, aPageRect.Top);
			Canvas.SetLeft(aRightShade, vShelfBackPos + aShelfBackWidth / aScale);
		}
		/// <summary>
		/// Each non-null shade takes its opacity from CalcAlpha of its colour sum.
		/// </summary>
		public static void AdoptBookShadeAlpha(FrameworkElement aLeftShade, FrameworkElement aRightShade, int aLeftColorSum,
											   int aRightColorSum) {
			if (aLeftShade != null) {
				aLeftShade.Opacity = CalcAlpha(aLeftColorSum);
			}
			if (aRightShade != null) {
				aRightShade.Opacity = CalcAlpha(aRightColorSum);
			}
		}
		/// <summary>
		/// Opacity rises quadratically from 0.3 at sum 0 to exactly 1 at sum 150, since 22500 is
		/// 150 squared; sum 75 gives 0.3 + 5625 * 0.7 / 22500 = 0.475. Anything above 150 is 1.
		/// </summary>
		public static float CalcAlpha(int aColorSum) {
			if (aColorSum > 150) {
				return 1f;
			}
			return 0.3f + aColorSum * aColorSum * 0.7f / 22500f;
		}
		/// <summary>
		/// Returns the last path segment; relative URIs have no Segments, so their original text is
		/// split on '/', e.g. "fonts/a.odttf" gives "a.odttf".
		/// </summary>
		public static string GetUriFileName(this Uri aUri) {
			if (!aUri.IsAbsoluteUri) {
				var vSegments = aUri.OriginalString.Split('/');
				return vSegments[vSegments.Length - 1];
			}
			return aUri.Segments[aUri.Segments.Length - 1];
		}
		public static byte[] GetDeobfuscatedXPSFontBytes(this XpsFont aFont) {
			using (Stream vInputStream = aFont.GetStream())
			using (MemoryStream vFontStream = new MemoryStream()) {
				// The whole part is copied into the memory stream, however many Read calls it takes.
				vInputStream.CopyTo(vFontStream);
				var vBytes = vFontStream.ToArray();
				if (aFont.IsObfuscated) {
					// The font part's file name must start with a GUID before the first dot; its
					// 32-digit "N" form supplies the key, and an unparsable name throws
					// FormatException.
					var vGuidElement = new Guid(GetUriFileName(aFont.Uri).Split('.')[0]).ToString("N");
					var vKeyAry = new byte[16];
					for (var i = 0; i < vKeyAry.Length; i++) {
						vKeyAry[i] = Convert.ToByte(vGuidElement.Substring(i * 2, 2), 16);
					}
					// XORs the first 32 bytes with the key read backwards, so bytes 0 and 16 use
					// key[15] and bytes 15 and 31 use key[0]; the font must be at least 32 bytes
					// long.
					for (var i = 0; i < 32; i++) {
						var j = vKeyAry.Length - (i % vKeyAry.Length) - 1;
						vBytes[i] ^= vKeyAry[j];
					}
				}
				return vBytes;
			}
		}
		public static List<XPSFontInfo> ExtractXPSFonts(MemoryStream aXPSStream) {
			var vFontInfos = new List<XPSFontInfo>();
			// The stream must be writable, because after collection each font part is overwritten
			// in place.
			using (Package vZIPPackage = Package.Open(aXPSStream, FileMode.Open, FileAccess.ReadWrite))
			using (XpsDocument vXPS = new XpsDocument(vZIPPackage, CompressionOption.Maximum)) {
				var vFixedDocReader = vXPS.FixedDocumentSequenceReader;
				foreach (var vDoc in vFixedDocReader.FixedDocuments) {
					foreach (var vPage in vDoc.FixedPages) {
						// Fonts are gathered while the page XML is read, and each font's bytes are
						// hashed with MD5 to form the record's hash text.
						while (vPage.XmlReader.Read()) {
							vPage.XmlReader.ReadOuterXml();
							foreach (var vFont in vPage.Fonts) {
								var vBytes = vFont.GetDeobfuscatedXPSFontBytes();
								using (var vMD5 = MD5.Create()) {
									var vHash = ConvertUtils.BytesToHexString(vMD5.ComputeHash(vBytes));
									vFontInfos.Add(new XPSFontInfo(vHash, vBytes, vFont.Uri));
								}
							}
						}
					}
				}
				// Replaces every collected font part's content with the ASCII hash, leaving the
				// caller the real bytes in the returned list.
				foreach (var vFontInfo in vFontInfos) {
					var vZIPPart = vZIPPackage.GetPart(vFontInfo.ResourceUri);
					var vZIPStream = vZIPPart.GetStream(FileMode.Create, FileAccess.ReadWrite);
					var vHashBytes = Encoding.ASCII.GetBytes(vFontInfo.Hash);
					vZIPStream.Write(vHashBytes, 0, vHashBytes.Length);
				}
			}
			return vFontInfos;
		}
		/// <summary>
		/// Null or DBNull gives null; any other value must be a byte array.
		/// </summary>
		public static ImageSource DBObjectToImageWPF(object aDBValue) {
			if ((aDBValue == null) || Convert.IsDBNull(aDBValue)) {
				return null;
			}
			var result = new BitmapImage();
			using (Stream prmStream = new MemoryStream((byte[])aDBValue)) {
				result.BeginInit();
				try {
					result.StreamSource = prmStream;
					// OnLoad makes EndInit read the whole stream, so the image stays valid after
					// the using block disposes it, and Freeze lets other threads use it.
					result.CacheOption = BitmapCacheOption.OnLoad;
				} finally {
					result.EndInit();
				}
			}
			result.Freeze();
			return result;
		}
		/// <summary>
		/// Loads a relative application resource the same way, fully read on EndInit and frozen.
		/// </summary>
		public static ImageSource ResourceToImageWPF(string aURI) {
			new Uri(aURI, UriKind.Relative);
			var vResource = Application.GetResourceStream(new Uri(aURI, UriKind.Relative));
			var result = new BitmapImage();
			result.BeginInit();
			try {
				result.StreamSource = vResource.Stream;
				result.CacheOption = BitmapCacheOption.OnLoad;
			} finally {
				result.EndInit();
			}
			result.Freeze();
			return result;
		}
		/// <summary>
		/// Depth-first search in child order, checking each child before descending into it;
		/// returns the first ScrollViewer found or null.
		/// </summary>
		private static ScrollViewer InternalGetScrollViewer(DependencyObject aParent) {
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(aParent); i++) {
				var vChild = VisualTreeHelper.GetChild(aParent, i);
				if (vChild is ScrollViewer) {
					return vChild as ScrollViewer;
				}
				var vScrollViewer = InternalGetScrollViewer(vChild);
				if (vScrollViewer != null) {
					return vScrollViewer;
				}
			}
			return null;
		}
		/// <summary>
		/// Serialises the whole content range as XAML and reads the saved bytes back as UTF-8 text.
		/// </summary>
		public static string GetFlowDocumentXML(this FlowDocument aDocument) {
			string result;
			var vFlowDocRange = new TextRange(aDocument.ContentStart, aDocument.ContentEnd);
			using (var vDocMemoryStream = new MemoryStream()) {
				vFlowDocRange.Save(vDocMemoryStream, DataFormats.Xaml);
				result = Encoding.UTF8.GetString(vDocMemoryStream.ToArray());
			}
			return result;
		}
		public static ScrollViewer GetScrollViewer(this FlowDocumentScrollViewer aViewer) {
			return InternalGetScrollViewer(aViewer);
		}
		/// <summary>
		/// Translates the WinForms modifier snapshot into WPF ModifierKeys flags, one bit at a
		/// time.
		/// </summary>
		public static System.Windows.Input.ModifierKeys Modifiers() {
			var vModifiers = System.Windows.Forms.Control.ModifierKeys;
			var result = System.Windows.Input.ModifierKeys.None;
			if ((vModifiers & Keys.Control) != 0) {
				result |= System.Windows.Input.ModifierKeys.Control;
			}
			if ((vModifiers & Keys.Alt) != 0) {
				result |= System.Windows.Input.ModifierKeys.Alt;
			}
			if ((vModifiers & Keys.Shift) != 0) {
				result |= System.Windows.Input.ModifierKeys.Shift;
			}
			if ((vModifiers & Keys.Apps) != 0) {
				result |= System.Windows.Input.ModifierKeys.Windows;
			}
			return result;
		}
		/// <summary>
		/// Returns the first direct child that is a FrameworkElement with the given name, or null.
		/// </summary>
		public static FrameworkElement ChildByName(UIElementCollection aChildern, string aName) {
			foreach (var vElement in aChildern) {
				if (vElement is FrameworkElement && ((FrameworkElement)vElement).Name == aName) {
					return vElement as FrameworkElement;
				}
			}
			return null;
		}
		public static void FreeFlowDocumentMemory() {
			if (NotFreeFlowDocumentMemoryInThread) {
				return;
			}
			// Synchronously queues an empty callback at SystemIdle priority, so the call returns
			// only after every higher-priority pending operation on this dispatcher has run.
			Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(o => null), null);
		}
		/// <summary>
		/// Recurses into nested Panels and clears each non-Panel child; viewers inside non-Panel
		/// containers are not reached.
		/// </summary>
		internal static void InternalClearAllViewer(Panel aPanel) {
			for (int i = 0; i < aPanel.Children.Count; i++) {
				if (aPanel.Children[i] is Panel) {
					InternalClearAllViewer(aPanel.Children[i] as Panel);
				} else {
					ClearViewerDocument(aPanel.Children[i]);
				}
			}
		}
		public static void ClearAllViewers(Panel aPanel) {
			InternalClearAllViewer(aPanel);
			FreeFlowDocumentMemory();
		}
		/// <summary>
		/// Detaches the document from either FlowDocument viewer type; other elements are left
		/// unchanged.
		/// </summary>
		public static void ClearViewerDocument(UIElement aViewer) {
			if (aViewer is FlowDocumentScrollViewer) {
				((FlowDocumentScrollViewer)aViewer).Document = null;

			} else if (aViewer is FlowDocumentPageViewer) {
				((FlowDocumentPageViewer)aViewer).Document = null;
			}
		}
		/// <summary>
		/// Reads the hex string as bytes in A, R, G, B order, the same order WPFColorToDirectColor
		/// writes.
		/// </summary>
		public static Color WPFDirectColorToColor(string aDirectColor) {
			var vBytes = ConvertUtils.HexStringToBytes(aDirectColor);
			return Color.FromArgb(vBytes[0], vBytes[1], vBytes[2], vBytes[3]);
		}
		/// <summary>
		/// Null or empty text gives no colour instead of a conversion attempt.
		/// </summary>
		public static Color? WPFDirectColorToColorNullable(string aDirectColor) {
			if (string.IsNullOrEmpty(aDirectColor)) {
				return null;
			}
			return WPFDirectColorToColor(aDirectColor);
		}
		public static string WPFColorToDirectColor(Color aColor) {
			return ConvertUtils.BytesToHexString(new byte[] { aColor.A, aColor.R, aColor.G, aColor.B });
		}
		public static Rect ToRect(this Rectangle aRectangle) {
			return new Rect(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
		}
	}
	/// <summary>
	/// One extracted font: its MD5 hex hash, its restored bytes, and the package part it came from.
	/// </summary>
	public struct XPSFontInfo {
		public string Hash;
		public byte[] FontBytes;
		public Uri ResourceUri;
		public XPSFontInfo(string aHash, byte[] aFontBytes, Uri aResourceUri) {
			Hash = aHash;
			FontBytes = aFontBytes;
			ResourceUri = aResourceUri;
		}
	}
}
