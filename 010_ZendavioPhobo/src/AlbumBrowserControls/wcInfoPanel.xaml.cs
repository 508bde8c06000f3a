/*
 * A WPF panel that shows one publication's details. ShowPublication loads the single
 * PublicationInfo created in the constructor, copies its texts and icon visibilities into the
 * panel's controls, then lays out the thumbnail with a frame, shade and reflection. Later handlers
 * read that same instance, so they act on the last publication shown. Most buttons only forward to
 * Program.MainForm. The missing-fonts button collects fonts from design text styles, asks a web
 * service for their URLs behind a progress dialog, then installs them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media.Imaging;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.BrimeRel;
using Zendavio.Phobo.NewPublicationWizardControls;
using Zendavio.Phobo.Properties;
using Zendavio.LorsaVan.PhoboWebService;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Drawing;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using WinForms = System.Windows.Forms;
using Remote = Zendavio.LorsaVan;
using Zendavio.SQL.Calroren;
using System.Data.Common;
using Zendavio.SQL.Module;
using Zendavio.Common.ZLib;

namespace Zendavio.Phobo.AlbumBrowserControls
{
	/// <summary>
	/// Asks the panel's owner to close the panel.
	/// </summary>
	public delegate void CloseInfoPanelEvent();

	public partial class wcInfoPanel : UserControl
	{
		/// <summary>
		/// Raised by btnClose_Click, and only when the owner has assigned a handler; the panel
		/// never closes itself.
		/// </summary>
		public CloseInfoPanelEvent OnCloseInfoPanelEvent;
		/// <summary>
		/// Created once and reloaded by each ShowPublication call. btnState_Click and the menu
		/// handlers read its current values.
		/// </summary>
		PublicationInfo fPublicationInfo;
		/// <summary>
		/// Frame thickness around the thumbnail. It is added on every side, so the framed canvas is
		/// 2 * 3 = 6 units larger than the image.
		/// </summary>
		const int cBorderWidth = 3;

		public wcInfoPanel()
		{
			InitializeComponent();
			fPublicationInfo = new PublicationInfo();
		}

		/// <summary>
		/// The whole update is in one try block. If a step throws, the exception is logged, and
		/// controls set before it keep their new values while later ones keep the previous
		/// publication's.
		/// </summary>
		public void ShowPublication(Publication aPublication)
		{
			try
			{
				fPublicationInfo.LoadData(aPublication);
				txbNameValue.Text = fPublicationInfo.Name;
				txbProvedeniValue.Text = fPublicationInfo.CoverType;
				txbFormatValue.Text = fPublicationInfo.Size;
				txbDesignValue.Text = fPublicationInfo.Design;
				txbPagesValue.Text = fPublicationInfo.Pages.ToString();
				imgState.Visibility = fPublicationInfo.StateImageVisible;
				txbState.Text = fPublicationInfo.State;
				txbStateDescr.Text = fPublicationInfo.StateDescr;
				txbCreatedValue.Text = fPublicationInfo.Created;
				txbPictureCountValue.Text = fPublicationInfo.ImageCount;
				txbLowQualityCountValue.Text = fPublicationInfo.LowQualityCount;
				txbChangedCountValue.Text = fPublicationInfo.ChangedCount;
				txbMissingCountValue.Text = fPublicationInfo.MissingCount;
				txbTextOverValue.Text = fPublicationInfo.OverflowTextCount;
				txbMissingFontsValue.Text = fPublicationInfo.MissingFontsCount;
				imgLowQualityCount.Visibility = fPublicationInfo.ImgLowQualityCount;
				imgChangedCount.Visibility = fPublicationInfo.ImgChangedCount;
				imgMissingCount.Visibility = fPublicationInfo.ImgMissingCount;
				imgTextOver.Visibility = fPublicationInfo.ImgOverflowTextCount;
				btnMissingFonts.Visibility = fPublicationInfo.ImgMissingFontsCount;
				// Collapsed rather than Hidden, so an unpublished book leaves no empty space in
				// the layout.
				this.pnlPublished.Visibility = fPublicationInfo.Published ? Visibility.Visible : Visibility.Collapsed;
				SetupBookImage(aPublication);
				// Builds the variants menu for the product and current variant; a click on any of
				// its items is routed to pumVariants_Click.
				CallaViaUtilities.InitVariantContextMenu(btnPages.ContextMenu, aPublication.ProID.Value,
														aPublication.PvaID, pumVariants_Click);
			}
			catch (Exception e)
			{
				ApplicationLog.LogException(e);
			}
		}

		/// <summary>
		/// Sizes the image at 80% of the thumbnail and centres it. For a 200x150 thumbnail on a
		/// canvas measured 300 wide: image 160x120, left = 150 - 80 - 3 = 67, frame 166x126, shade
		/// 150x40 at left 72 and top 120 + 6 - 30 = 96, reflection top 125.
		/// </summary>
		void SetupBookImage(Publication aPublication)
		{
			// A null publication hides the whole image area instead of laying it out.
			if (aPublication == null)
			{
				canImageMain.Visibility = Visibility.Hidden;
				return;
			}

			int lWidth = (int) (aPublication.Thumbnail.Width * 0.8);
			int lHeight = (int) (aPublication.Thumbnail.Height * 0.8);
			// Uses DesiredSize, the size from the last measure pass. Integer division drops odd
			// halves.
			int lCanvasLeft = (int) canImageMain.DesiredSize.Width / 2 - lWidth / 2 - cBorderWidth;

			canImage.Width = (int) (lWidth + cBorderWidth * 2);
			canImage.Height = (int) (lHeight + cBorderWidth * 2);

			Canvas.SetLeft(canImage, lCanvasLeft);

			rctImageFrame.Width = canImage.Width;
			rctImageFrame.Height = canImage.Height;

			imgImage.Width = lWidth;
			imgImage.Height = lHeight;
			Canvas.SetTop(imgImage, cBorderWidth);
			Canvas.SetLeft(imgImage, cBorderWidth);
			imgImage.Source = GetBitmapSource(aPublication.Thumbnail as Bitmap);

			rctShade.Width = lWidth - 2 * 5;
			rctShade.Height = lHeight / 3;

			// Equals lCanvasLeft + 5, matching the 5-unit inset on each side taken from the shade
			// width.
			Canvas.SetLeft(rctShade, lCanvasLeft + 5 * 2 - 5);
			Canvas.SetTop(rctShade, lHeight + cBorderWidth * 2 - lHeight / 4);

			// Relies on the rectangle's render transform being a SkewTransform; the skew pivots at
			// the bottom of the shade's height.
			SkewTransform lSkew = rctShade.RenderTransform as SkewTransform;
			lSkew.CenterY = lHeight / 3;

			canImageReflect.Width = canImage.Width;
			canImageReflect.Height = canImage.Height;
			Canvas.SetLeft(canImageReflect, lCanvasLeft);
			// One unit less than the frame height, so the reflection starts directly under the
			// frame with no gap.
			Canvas.SetTop(canImageReflect, lHeight + cBorderWidth * 2 - 1);

			// Relies on the reflection background being a VisualBrush with a ScaleTransform, which
			// is centred on the framed canvas so any scaling stays in place.
			VisualBrush lBrush = canImageReflect.Background as VisualBrush;
			ScaleTransform lScaleTransform = lBrush.Transform as ScaleTransform;
			lScaleTransform.CenterX = canImage.Width / 2.0;
			lScaleTransform.CenterY = canImage.Height / 2.0;
		}

		/// <summary>
		/// GetHbitmap creates a GDI bitmap handle that WPF copies into a BitmapSource. The finally
		/// block frees the handle even if the conversion throws, so no GDI object is left behind.
		/// </summary>
		BitmapSource GetBitmapSource(Bitmap aImage)
		{
			Bitmap lBmp = aImage;
			IntPtr lHBitmap = lBmp.GetHbitmap();
			try
			{
				BitmapSource lBmpSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(lHBitmap,
																								IntPtr.Zero,
																								Int32Rect.Empty,
																								BitmapSizeOptions.FromEmptyOptions());
				return lBmpSource;
			}
			finally
			{
				DeleteObject(lHBitmap);
			}
		}

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DeleteObject(IntPtr hObject);

		void btnClose_Click(object sender, RoutedEventArgs e)
		{
			if (OnCloseInfoPanelEvent != null)
				OnCloseInfoPanelEvent();
		}

		/// <summary>
		/// Toggles between the short and long state description. The arrow button turns 180 degrees
		/// while the long text is shown.
		/// </summary>
		void btnState_Click(object sender, RoutedEventArgs e)
		{
			fPublicationInfo.ShowLongDescr = !fPublicationInfo.ShowLongDescr;
			txbStateDescr.Text = fPublicationInfo.StateDescr;

			RotateTransform lRotateTransform = btnState.RenderTransform as RotateTransform;
			// The rotation is created on the first click, pivoting on the button's centre as
			// measured at that moment.
			if (lRotateTransform == null)
			{
				lRotateTransform = new RotateTransform(0, btnState.ActualWidth / 2, btnState.ActualHeight / 2);
				btnState.RenderTransform = lRotateTransform;
			}
			lRotateTransform.Angle = fPublicationInfo.ShowLongDescr ? 180 : 0;
		}

		void btnFormat_Click(object sender, RoutedEventArgs e)
		{
			Program.MainForm.CheckChangeFormat();
		}

		void btnProvedeni_Click(object sender, RoutedEventArgs e)
		{
			Program.MainForm.CheckChangeProduct();
		}

		void btnDesign_Click(object sender, RoutedEventArgs e)
		{
			Program.MainForm.CheckChangeDesign();
		}

		/// <summary>
		/// Opens the variants menu under the toggle button. pumVariants_Closed unchecks the button,
		/// so the next click checks it and opens the menu again.
		/// </summary>
		void btnPages_Checked(object sender, RoutedEventArgs e)
		{
			if (btnPages.ContextMenu != null)
			{
				btnPages.ContextMenu.Placement = PlacementMode.Bottom;
				btnPages.ContextMenu.PlacementTarget = btnPages;
				btnPages.ContextMenu.IsOpen = true;
				btnPages.Focus();
			}
		}

		void pumVariants_Closed(object sender, RoutedEventArgs e)
		{
			btnPages.IsChecked = false;
		}

		void pumVariants_Click(object sender, RoutedEventArgs e)
		{
			// Each variant item carries its product variant in Tag; senders that are not menu
			// items are ignored.
			MenuItem lMenu = sender as MenuItem;
			if (lMenu == null)
				return;
			Program.MainForm.SetPublicationVariant(lMenu.Tag as BusLa.DataProductVariant);
		}

		void btnPublished_Checked(object sender, RoutedEventArgs e)
		{
			if (btnPublished.ContextMenu != null)
			{
				btnPublished.ContextMenu.Placement = PlacementMode.Bottom;
				btnPublished.ContextMenu.PlacementTarget = btnPublished;
				btnPublished.ContextMenu.IsOpen = true;
				btnPublished.Focus();
			}
		}

		void pumPublished_Closed(object sender, RoutedEventArgs e)
		{
			btnPublished.IsChecked = false;
		}

		void mniUpdatePublished_Click(object sender, RoutedEventArgs e)
		{
			Program.MainForm.DoPublishBook();
		}

		void mniShowPublished_Click(object sender, RoutedEventArgs e)
		{
			// The configured URL is a format string that gets the author GUID of the last loaded
			// publication.
			string lUrl = string.Format( ApplicationConfig.Central_PublishedBooksUrl, fPublicationInfo.AuthorGuid);
			WinFormsUtils.OpenUrl(lUrl);
  		}

		void mniDeletePublished_Click(object sender, RoutedEventArgs e)
		{
			Program.MainForm.DoDeletePublishedBook();
		}

		/// <summary>
		/// Gathers each font that a text style expects (FonID) but does not currently use
		/// (CurrentFonID). lCheckedFonts keeps a font shared by several styles from being requested
		/// twice.
		/// </summary>
		void btnMisingFont_Click(object sender, RoutedEventArgs e)
		{
			List<Remote.PhoboWebService.RequiredFontInfo> lMissingFonts = new List<Remote.PhoboWebService.RequiredFontInfo>();
			List<int> lCheckedFonts = new List<int>();
			DesignTextStyles lTextStyles = new DesignTextStyles(fPublicationInfo.DegIDCover.Value, 1, 1);
			foreach (DesignTextStyle lTextStyle in lTextStyles)
			{
				if (lTextStyle.CurrentFonID != lTextStyle.FonID && !lCheckedFonts.Contains(lTextStyle.FonID))
				{
					Remote.PhoboWebService.RequiredFontInfo lRequiredFont = new Remote.PhoboWebService.RequiredFontInfo();
					EdFont lCurrentFont = EdFont.GetFont(lTextStyle.FonID);
					EdFontInfo lCurrentFontInfo = lCurrentFont.GetEdFontInfo();
					lRequiredFont.DisplayName = lCurrentFontInfo.DisplayName;
					lRequiredFont.WPFFamily = lCurrentFontInfo.WPFFamily;
					lRequiredFont.WPFStyle = lCurrentFontInfo.WPFStyle;
					lRequiredFont.WPFWeight = lCurrentFontInfo.WPFWeight;
					lRequiredFont.WPFStretch = lCurrentFontInfo.WPFStretch;
					lRequiredFont.FontPack = (int)lCurrentFontInfo.FontPack;
					lMissingFonts.Add(lRequiredFont);
					lCheckedFonts.Add(lTextStyle.FonID);
				}
			}		
			// Set only inside the lambda the worker runs; it stays null if that code never runs.
			RequiredFontInfo[] lMissingFontsWithURLs = null;
			WebServiceSTADBDelegateWorker lWorker = new WebServiceSTADBDelegateWorker(Program.MainForm,
				(aWorker, aWebService) =>
				{
					lMissingFontsWithURLs = aWebService.GetFontsURL(lMissingFonts.ToArray(), CultureInfo.CurrentUICulture.ToString());
					return true;
				});
			// Returns without installing anything when ShowProgress returns false.
			if (!frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_CheckForRequiredFonts, lWorker))
				return;
			// The web service result is passed as both arguments.
			DownloadDesignUtils.InstallFonts(lMissingFontsWithURLs, lMissingFontsWithURLs);
		}
	}
}
