/*
 * Hosts a rich text editor laid over a page rectangle and an optional lorem ipsum preview, with a
 * toolbar for fonts, sizes, colors, alignment, leading and predefined design text styles. The host
 * sets the page geometry and preview properties and calls InitToolbarData; the Loaded handler then
 * lays out the page and unlocks the font type combo box. Every selection or text change runs
 * ActualizeControls, which reads the formatting of the selection back into the toolbar while
 * fLockChanged keeps the combo box from writing it back. Toolbar handlers apply values to
 * rtfEditor.Selection, storing font sizes and lengths in WPF units of 1/96 inch while the toolbar
 * shows points of 1/72 inch. Content is exchanged as XAML through FlowDocumentXML or read as text
 * through PlainText.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using System.Text;
using Zendavio.Common.WPF;
using Zendavio.BrimeRel;
using Zendavio.Phobo.DesignerWpf;
using Zendavio.Phobo.DesignerWpf.PropertyEditors;
using Zendavio.Phobo.DesignerWpf.ColorPicker;
using System.ComponentModel;

namespace Zendavio.Phobo.DesignerWpf.RTFEditor
{
	/// <summary>
	/// Interaction logic for RTFEditor.xaml
	/// </summary>
	public partial class wcRTFEditor : UserControl
	{
		/// <summary>
		/// Bounds in points for sizes typed into the height box or reached with the spin buttons;
		/// IsValidFontSize checks against them, but picks from the height drop-down are not
		/// checked.
		/// </summary>
		private const int cMinFontSize = 3;
		private const int cMaxFontSize= 999;

		/// <summary>
		/// Raised by the settings button; the host assigns the handler directly to the public
		/// field, and nothing happens while it is null.
		/// </summary>
		public delegate void SettingsClickEvent();
		public SettingsClickEvent SettingsClick;
		/// <summary>
		/// Page geometry values set by the host; they are read only in the Loaded handler, so
		/// changes made after loading have no effect on the page rectangle.
		/// </summary>
		private Thickness fPagePadding;
		private double fVerticalOffset;
		private double fPageHeight;
		private bool fLoremIpsumHidden = false;

		/// <summary>
		/// Set while ActualizeControls writes toolbar controls, so that
		/// cbxFontType_SelectionChanged does not reapply the font it just read to the selection.
		/// </summary>
		private bool fLockChanged = false;
		/// <summary>
		/// Starts true and is cleared at the end of the Loaded handler, so combo box changes raised
		/// during construction and loading are ignored.
		/// </summary>
		private bool fLockLoaded = true;
		private bool fWhiteOnWhite;

		/// <summary>
		/// Last fill and font color chosen; the main part of each split button reapplies it to a
		/// new selection.
		/// </summary>
		private Color fCurrentFillColor = Colors.White;

		/// <summary>
		/// Filled by InitToolbarData; the style buttons, swatch menus and color pickers dereference
		/// these objects, so that call must come before they are used.
		/// </summary>
		private DesignColors fDesignColors = null;
		private DesignTextStyles fDesignTextStyles = null;
		private PublicationDefaults fPublicationDefaultValues = null;
		private Int32? fDstID = null;

		private TextAlignment fCurrentTextAlign;
		private Color fCurrentFontColor = Colors.Black;

		public wcRTFEditor()
		{
			InitializeComponent();
			InitToolbar();
		}

		#region Public Properties

		public Thickness PagePadding
		{
			set { fPagePadding = value; }
		}

		public Double VerticalOffset
		{
			get { return fVerticalOffset; }
			set { fVerticalOffset = value; }
		}

		public Double PageHeight
		{
			get { return fPageHeight; }
			set { fPageHeight = value; }
		}

		private Nullable<Color> fPageBackground = null;

		public Nullable<Color> PageBackground
		{
			get { return fPageBackground; }
			set { fPageBackground = value; }
		}

		public Boolean LoremIpsumHidden
		{
			set { fLoremIpsumHidden = value; }
		}

		/// <summary>
		/// Created on first access, so the host can fill the preview document before the viewer has
		/// one.
		/// </summary>
		public FlowDocument LoremIpsumDocument
		{
			get
			{
				if (fdsLoremIpsum.Document == null)
				{
					fdsLoremIpsum.Document = new FlowDocument();
				}
				return fdsLoremIpsum.Document;
			}
		}

		public FlowDocument Document
		{
			get { return rtfEditor.Document; }
		}

		/// <summary>
		/// The getter serializes through DesignerWPFUtils; the setter replaces the whole content of
		/// the editor with the parsed XAML.
		/// </summary>
		public string FlowDocumentXML
		{
			get
			{
				return DesignerWPFUtils.GetFlowDocumentXML(rtfEditor.Document);
			}
			set
			{
				// A null or empty value leaves the current document unchanged instead of clearing
				// it.
				if (String.IsNullOrEmpty(value))
				{
					return;
				}

				TextRange lTextRange = new TextRange(rtfEditor.Document.ContentStart, rtfEditor.Document.ContentEnd);
				using (MemoryStream lMemoryStream = new MemoryStream())
				{
					byte[] lByteArray = System.Text.Encoding.UTF8.GetBytes(value);
					lMemoryStream.Write(lByteArray, 0, lByteArray.Length);
					// The stream is rewound after writing; otherwise Load would start reading at
					// its end.
					lMemoryStream.Seek(0, SeekOrigin.Begin);
					lTextRange.Load(lMemoryStream, DataFormats.Xaml);
				}
			}
		}

		/// <summary>
		/// Text of the whole document, not only of the selection.
		/// </summary>
		public String PlainText
		{
			get
			{
				TextRange lTextRange = new TextRange(rtfEditor.Document.ContentStart, rtfEditor.Document.ContentEnd);
				return lTextRange.Text;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Gets the current normalized font size in [pt] from the specified text range.
		/// </summary>
		/// <param name="aRange"></param>
		/// <returns></returns>
		private Nullable<Double> GetCurrentFontSize(TextRange aRange)
		{
			//Get current font size from the selected text range.
			Object lCurrentNotNormalizedFontSize = aRange.GetPropertyValue(FlowDocument.FontSizeProperty);

			//If the current font is found, calculate the current font size in [pt].
			if (lCurrentNotNormalizedFontSize != DependencyProperty.UnsetValue)
			{
				// Converts WPF units to points, e.g. 16 * 72 / 96 = 12 pt; a mixed selection
				// returns UnsetValue and therefore null.
				return (Double)lCurrentNotNormalizedFontSize * 72.0 / 96.0;
			}
			return null;
		}

		/// <summary>
		/// Gets the selected normalized font size in [pt].
		/// </summary>
		/// <returns></returns>
		private Nullable<Double> GetSelectedFontSize()
		{
			// The items are point values as strings; e.g. "12" becomes 12 * 96 / 72 = 16 WPF
			// units, and no selection yields null.
			String lFontHeight = (String)cbxFontHeight.SelectedItem;
			if (lFontHeight != null)
			{
				return Double.Parse(lFontHeight) * 96.0 / 72.0;
			}
			return null;
		}

		/// <summary>
		/// In order to ensure inility in different situations the paragraphs' present leading
		/// must be NOT negative, so that the block elements keep their vertical position
		/// on applying styles with different requirements for line spacing. Hence the difference
		/// between the font height (as specified in the documents Page Description Format) and the
		/// natively defined line height must be compensated by a ragraph padding property so that
		/// the defined line height will be applied automatically.
		/// </summary>
		/// <param name="aFontHeight">Should be specified in [px].</param>
		/// <param name="aFontFamily"></param>
		/// <param name="aLeading">Should be specified in [px].</param>
		/// <returns></returns>
		private Thickness GetPaddingForLineSpacingCompensation(Double aFontHeight, FontFamily aFontFamily, Double aLeading)
		{
			// Example: a 16 unit font whose family LineSpacing is 1.15 needs 18.4; with a leading
			// of 14 the top padding is 4.4, and with a leading of 20 the negative difference is
			// clamped to 0.
			Double lDeltaLineHeight = aFontHeight * aFontFamily.LineSpacing - aLeading;
			if (lDeltaLineHeight < 0)
			{
				lDeltaLineHeight = 0;
			}
			return new Thickness(0, lDeltaLineHeight, 0, 0);
		}

		/// <summary>
		/// Returns the rich font definition for a font family defined by family name, stretch/width, weight and style
		/// Takes attention to make improvised conversions if there is no exactly suitable font.
		/// </summary>
		/// <param name="aRange"></param>
		/// <returns></returns>
		private RFontFamily GetCurrentFont(TextRange aRange)
		{
			// Over a mixed selection GetPropertyValue returns UnsetValue, the as casts yield null,
			// and the method returns null so the font combo box shows nothing.
			FontFamily lFontFamily = aRange.GetPropertyValue(FlowDocument.FontFamilyProperty) as FontFamily;
			FontStretch? lFontStretch = aRange.GetPropertyValue(FlowDocument.FontStretchProperty) as FontStretch?;
			FontWeight? lFontWeight = aRange.GetPropertyValue(FlowDocument.FontWeightProperty) as FontWeight?;
			FontStyle? lFontStyle = aRange.GetPropertyValue(FlowDocument.FontStyleProperty) as FontStyle?;

			if (lFontFamily is FontFamily && lFontStretch is FontStretch && lFontWeight is FontWeight && lFontStyle is FontStyle)
			{
				// Without a loaded system font list no typeface can be matched.
				if (RFontFamily.SystemFonts == null)
					return null;

				// Check for completely equal font (according family name, type, style, width and weight)
				RFontFamily lTypeface = RFontFamily.SystemFonts.Find(
					delegate(RFontFamily aFontFamily)
					{
						if (aFontFamily.FontFamily.Equals(lFontFamily) &&
							aFontFamily.Typeface.Stretch == lFontStretch &&
							aFontFamily.Typeface.Weight == lFontWeight &&
							aFontFamily.Typeface.Style == lFontStyle)
							return true;
						else
							return false;
					});
				// The lookups go from exact to looser: exact typeface, then the upright variant of
				// an italic, then the normal weight of a bold, then the normal weight upright
				// variant of a bold italic; the first hit is returned.
				if (lTypeface != null)
				{
					return lTypeface;
				}

				// Check if not italic, but there is this font-name italic                
				if (lFontStyle == FontStyles.Italic)
				{
					lTypeface = RFontFamily.SystemFonts.Find(
						delegate(RFontFamily aFontFamily)
						{
							if (aFontFamily.FontFamily.Equals(lFontFamily) &&
								aFontFamily.Typeface.Stretch == lFontStretch &&
								aFontFamily.Typeface.Weight == lFontWeight &&
								aFontFamily.Typeface.Style == FontStyles.Normal)
								return true;
							else
								return false;
						});
					if (lTypeface != null)
					{
						return lTypeface;
					}
				}

				// Check if not bold, but there is this font-name bold                
				if (lFontWeight == FontWeights.Bold)
				{
					lTypeface = RFontFamily.SystemFonts.Find(
						delegate(RFontFamily aFontFamily)
						{
							if (aFontFamily.FontFamily.Equals(lFontFamily) &&
								aFontFamily.Typeface.Stretch == lFontStretch &&
								aFontFamily.Typeface.Weight == FontWeights.Normal &&
								aFontFamily.Typeface.Style == lFontStyle)
								return true;
							else
								return false;
						});
					if (lTypeface != null)
					{
						return lTypeface;
					}
				}

				// Check if not bold and not italic, but there is this font-name bold and italic                
				if (lFontWeight == FontWeights.Bold && lFontStyle == FontStyles.Italic)
				{
					lTypeface = RFontFamily.SystemFonts.Find(
						delegate(RFontFamily aFontFamily)
						{
							if (aFontFamily.FontFamily.Equals(lFontFamily) &&
								aFontFamily.Typeface.Stretch == lFontStretch &&
								aFontFamily.Typeface.Weight == FontWeights.Normal &&
								aFontFamily.Typeface.Style == FontStyles.Normal)
								return true;
							else
								return false;
						});
					if (lTypeface != null)
					{
						return lTypeface;
					}
				}
			}
			// Reached when properties are mixed or no variant of the family exists in the system
			// list.
			return null;
		}

		#endregion

		#region Event Handler

		private void wcRTFEditor_Loaded(object sender, RoutedEventArgs e)
		{
			// Without application config the paragraph properties button stays visible.
			if (Config.ApplicationConfig != null && Config.ApplicationConfig.Experimental == false)
			{
				btnParagraphProperties.Visibility = Visibility.Hidden;
			}

			//The padding must not be applied automatically, because it will not be saveable as text alignment unit
			rtfEditor.Document.PagePadding = fPagePadding;
			// A negative offset shifts the page rectangle down by its magnitude, e.g. -20 gives a
			// top margin of 20; zero or positive offsets leave it at the top.
			if (VerticalOffset < 0)
			{
				rectPage.Margin = new Thickness(0, -VerticalOffset, 0, 0);
			}
			else
			{
				rectPage.Margin = new Thickness(0, 0, 0, 0);
			}
			rectPage.Width = rtfEditor.Document.PageWidth;
			rectPage.Height = PageHeight;
			// A black page gets a white caret so it stays visible; with no page color, white
			// document text switches to the dark gray page through WhiteOnWhite.
			if (PageBackground != null)
			{
				rectPage.Fill = new SolidColorBrush(PageBackground.Value);
				if (Color.AreClose((rectPage.Fill as SolidColorBrush).Color, Colors.Black))
				{
					rtfEditor.CaretBrush = Brushes.White;
				}
			}
			else
			{
				if (Color.AreClose((rtfEditor.Document.Foreground as SolidColorBrush).Color, Colors.White))
				{
					WhiteOnWhite = true;
				}
			}

			fdsLoremIpsum.Width = rtfEditor.Document.PageWidth;
			fdsLoremIpsum.Height = PageHeight;
			// The plain template shows the preview without the viewer's own chrome, so it lines up
			// with the editor page.
			fdsLoremIpsum.Template = (ControlTemplate)DesignerWPFUtils.ResourceDictionary["FlowDocumentScrollViewer_Plain"];

			if (fLoremIpsumHidden == false)
			{
				fdsLoremIpsum.Visibility = Visibility.Visible;
			}
			else
			{
				fdsLoremIpsum.Visibility = Visibility.Hidden;
			}

			// Syncs the toolbar with the initial formatting while fLockLoaded is still set, then
			// moves the caret to the start of the document.
			rtfEditor_SelectionChanged(null, null);
			rtfEditor.Focus();
			rtfEditor.CaretPosition = rtfEditor.Document.ContentStart;

			// From here on font type combo box changes are applied to the selection.
			fLockLoaded = false;
		}

		/// <summary>
		/// When true the page is painted dark gray so white text stays readable; the caret is black
		/// in both cases and this replaces any fill set before.
		/// </summary>
		public Boolean WhiteOnWhite
		{
			get { return fWhiteOnWhite; }
			set
			{
				fWhiteOnWhite = value;
				rectPage.Fill = fWhiteOnWhite ? Brushes.DarkGray : Brushes.White;
				rtfEditor.CaretBrush = Brushes.Black;
			}
		}

		/// <summary>
		/// Selection and text changes both resync the toolbar so it always shows the formatting at
		/// the caret or selection.
		/// </summary>
		private void rtfEditor_SelectionChanged(object sender, RoutedEventArgs e)
		{
			ActualizeControls();
		}

		private void rtfEditor_TextChanged(object sender, TextChangedEventArgs e)
		{
			ActualizeControls();
		}

		/// <summary>
		/// Adjusts the values of the toolbar controls to reflect Font properties in the current selection
		/// </summary>
		private void ActualizeControls()
		{
			// Setting cbxFontType.SelectedItem below raises its SelectionChanged handler; the flag
			// makes that handler return early, and the finally block clears it even if reading
			// fails.
			fLockChanged = true;
			
			try
			{
				//Returns TextRange that covers current selection in the given RichTextEditControl.
				TextRange lRange = new TextRange(rtfEditor.Selection.Start, rtfEditor.Selection.End);

				// Update the Bold-Status

				Object lCurrentNotNormalizedFontWeight = lRange.GetPropertyValue(FlowDocument.FontWeightProperty);                
				// Bold is shown only when the whole range is bold; a mixed range returns
				// UnsetValue, which is not a FontWeight, so the button is unchecked.
				if (lCurrentNotNormalizedFontWeight != null && lCurrentNotNormalizedFontWeight is FontWeight)
				{
					btnBold.IsChecked = (FontWeight)lCurrentNotNormalizedFontWeight == FontWeights.Bold;
				}
				else
				{
					btnBold.IsChecked = false;
				}

				// Update the Italic-Status

				Object lCurrentNotNormalizedFontStyle = lRange.GetPropertyValue(FlowDocument.FontStyleProperty);
				if (lCurrentNotNormalizedFontStyle != null && lCurrentNotNormalizedFontStyle is FontStyle)
				{
					btnItalic.IsChecked = (FontStyle)lCurrentNotNormalizedFontStyle == FontStyles.Italic;
				}
				else
				{
					btnItalic.IsChecked = false;
				}

				// Update the Underline-Status
				
				btnUnderline.IsChecked = lRange.GetPropertyValue(Inline.TextDecorationsProperty) == TextDecorations.Underline;

				// Update the Font Type

				cbxFontType.SelectedItem = GetCurrentFont(lRange);

				// Update the Font Height

				ShowFontSize(GetCurrentFontSize(lRange));
			}
			finally
			{
				fLockChanged = false;
			}
		}

		/// <summary>
		/// Null clears both the selection and the text; a size in the predefined list is also
		/// selected, any other size such as 10.5 is only shown as text.
		/// </summary>
		private void ShowFontSize(Double? aCurrentFontSize)
		{
			if (aCurrentFontSize == null)
			{
				cbxFontHeight.SelectedValue = null;
				cbxFontHeight.Text = null;
				return;
			}

			if (FontHeightList.CFontHeightList.Contains(aCurrentFontSize.ToString()))
			{
				cbxFontHeight.SelectedValue = aCurrentFontSize.ToString();
			}
			else
			{
				cbxFontHeight.SelectedValue = null;
			}
			cbxFontHeight.Text = aCurrentFontSize.ToString();
		}

		#endregion

		#region Toolbar

		/// <summary>
		/// Wires the color split buttons to swatch context menus whose opening callbacks fill them,
		/// and their main part to reapplying the last color.
		/// </summary>
		private void InitToolbar()
		{
			splitFontColor.ContextMenu = SwatchMenuItem.CreateContextMenu(FontSwatchClick, FontSwatchColorPickerClick, InitFontColors);
			splitFontColor.SplitButtonClick += new ImageBasedSplitButton.SplitClick(btnFontColor_Click);

			splitFillColor.ContextMenu = SwatchMenuItem.CreateContextMenu(mniFillSwatch_Click, mniFillSwatchColorPicker_Click, InitFillColors);
			splitFillColor.SplitButtonClick += new ImageBasedSplitButton.SplitClick(btnFillColor_Click);

			splitAlign.SplitButtonClick += new ImageBasedSplitButton.SplitClick(btnAlignClick);
		}

		/// <summary>
		/// Builds one toggle button per design text style into pnlStyles; each button's Tag holds
		/// the style index that SetTextStyle reads back.
		/// </summary>
		public void InitToolbarData(DesignColors aDesignColors, DesignTextStyles aDesignTextStyles, Int32? aDstID, PublicationDefaults aPublicationDefaults)
		{
			fDesignColors = aDesignColors;
			fDesignTextStyles = aDesignTextStyles;
			fDstID = aDstID;
			fPublicationDefaultValues = aPublicationDefaults;
			// Each call adds another set of buttons; nothing removes buttons from an earlier call.
			for (int i = 0; i < fDesignTextStyles.Count; i++)
			{
				// Render ToggleButton
				ImageBasedToggleButton lToggleButton = new ImageBasedToggleButton();
				lToggleButton.Style = this.Resources["StyleToggleButton"] as Style;
				lToggleButton.Checked += new RoutedEventHandler(SetTextStyle);
				lToggleButton.Tag = i;
				// The tooltip numbers the styles from 1 while the Tag index starts at 0.
				lToggleButton.ToolTip = String.Format(Properties.Resources.wcRTFEditor_Style, i + 1);

				// Render button backcolor
				Int32 lRectMargin = 4;                
				Canvas lRectCanvas = new Canvas();

				// The preview canvas is inset 4 units inside the button and the clip canvas
				// another 2, and ClipToBounds cuts off text that is too large.
				lRectCanvas.Width = lToggleButton.Width - 2 * lRectMargin;
				lRectCanvas.Height = lToggleButton.Height - 2 * lRectMargin;
				lRectCanvas.Margin = new Thickness(lRectMargin);
				lRectCanvas.Background = Brushes.Transparent;

				Canvas lClip = new Canvas();
				Int32 lClipMargin = 2;
				lClip.Width = lRectCanvas.Width - 2 * lClipMargin;
				lClip.Height = lRectCanvas.Height - 2 * lClipMargin;
				lClip.Margin = new Thickness(lClipMargin);
				lClip.ClipToBounds = true;
				lRectCanvas.Children.Add(lClip);

				// Render TextBlock
				TextBlock lTextBlock = new TextBlock();
				lTextBlock.Text = "AaBbCcDdEe";
				EdFont lStyleFont = EdFont.GetFont((Int32)fDesignTextStyles[i].CurrentFonID);
				lTextBlock.FontFamily = lStyleFont.WPFFamily;

				// The preview is capped at 50 points; larger styles show a marker image at the top
				// right of the canvas so the sample is known to be reduced.
				Double lWpfFontSizePoint = EdCoordinateConvertor.GetFontSizeWPFPoint(fDesignTextStyles[i].FontSize);
				if (lWpfFontSizePoint > 50.0)
				{
					lWpfFontSizePoint = 50.0;
					//show notToScale icon
					Image lImage = new Image();
					lImage.Source = new BitmapImage(new Uri("/BrimeRelWpf;component/RTFEditor/Toolbar/styleNotToScale.png", UriKind.Relative));
					lImage.Width = 11;
					lImage.Height = 11;
					lRectCanvas.Children.Add(lImage);
					Canvas.SetLeft(lImage, lRectCanvas.Width - 13);
					Canvas.SetTop(lImage, 2);
				}
				// The capped point size is converted to WPF units for the TextBlock, matching the
				// conversion used when the style is applied.
				lTextBlock.FontSize = EdCoordinateConvertor.ConvertPoint72ToPoint96(lWpfFontSizePoint);
				lTextBlock.FontStyle = lStyleFont.WPFStyle;
				lTextBlock.FontWeight = lStyleFont.WPFWeight;
				lTextBlock.FontStretch = lStyleFont.WPFStretch;

				if (fDesignTextStyles[i].DclID != null)
				{
					Color lColor = aDesignColors.GetColor((Int32)fDesignTextStyles[i].DclID, fDstID);
					lTextBlock.Foreground = new SolidColorBrush(lColor);
					// White style text gets a dark gray backdrop so the sample is visible on the
					// button.
					if (Color.AreClose(lColor, Colors.White))
					{
						lRectCanvas.Background = Brushes.DarkGray;
					}

				}
				if (fDesignTextStyles[i].DclIDBack != null)
				{
					lTextBlock.Background = new SolidColorBrush(aDesignColors.GetColor((Int32)fDesignTextStyles[i].DclIDBack, fDstID));
				}
				lClip.Children.Add(lTextBlock);
				// Places the text so its baseline lands 20 units from the top of the clip canvas,
				// e.g. FontSize 16 with a family baseline of 0.9 gives 14 and a top of 6.
				Double lBaseline = Math.Round(lTextBlock.FontFamily.Baseline * lTextBlock.FontSize);
				Canvas.SetTop(lTextBlock, 20 - lBaseline);
				lToggleButton.Content = lRectCanvas;
				// Add ToggleButton to list
				pnlStyles.Children.Add(lToggleButton); 
				
			}
			// Sizes the styles section once the buttons exist; layout changes later re-run it
			// through pnlToolbar_SizeChanged.
			AdoptStylesWidth();
		}
		
		private void pnlToolbar_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			AdoptStylesWidth();
		}

		/// <summary>
		/// Fits as many 52 unit style buttons as the width left by the other sections allows, never
		/// more than there are styles and never fewer than 2.
		/// </summary>
		private void AdoptStylesWidth()
		{
			//optimal size calculation for styles section on toolbar
			if (fDesignTextStyles == null || pnlToolbar.IsMeasureValid == false ||
				pnlToolbar.ActualWidth == 0 || canSectionFont.ActualWidth == 0 ||
				canSectionColor.ActualWidth == 0 || canSectionPara.ActualWidth == 0 ||
				canSectionSettings.ActualWidth == 0 || canSectionSettings.ActualWidth == 0)
			{
				// Returns until styles exist and the toolbar and all section canvases have been
				// measured with a width.
				return;
			}
			
			int lSectionTitleWidth = 16;
			int lStyleButtonMargin = 3;
			int lStyleButtonWidth = 52;
			// Example: toolbar 800 and sections 100, 80, 60 and 40 leave 511, minus title 16 and
			// margin 3 gives 492, floor(492 / 52) = 9; with 6 styles the section becomes 6 * 52 +
			// 16 + 3 = 331 and the border 315.
			double lTakenSpace = pnlToolbar.ActualWidth - 9 - canSectionFont.ActualWidth
				- canSectionColor.ActualWidth - canSectionPara.ActualWidth - canSectionSettings.ActualWidth;
			double lAvailableSizeForStyles = lTakenSpace - lSectionTitleWidth - lStyleButtonMargin;
			int lMaximalNumberOfStylesFitingInTheSizeBefore = (int)Math.Floor(lAvailableSizeForStyles / lStyleButtonWidth);
			if (lMaximalNumberOfStylesFitingInTheSizeBefore > fDesignTextStyles.Count)
			{
				lMaximalNumberOfStylesFitingInTheSizeBefore = fDesignTextStyles.Count;
			}                                                               
			if (lMaximalNumberOfStylesFitingInTheSizeBefore < 2)
			{
				lMaximalNumberOfStylesFitingInTheSizeBefore = 2;
			}
			canSectionStyle.Width = lMaximalNumberOfStylesFitingInTheSizeBefore * lStyleButtonWidth
				+ lSectionTitleWidth + lStyleButtonMargin;
			brdStyles.Width = lMaximalNumberOfStylesFitingInTheSizeBefore * lStyleButtonWidth
				+ lStyleButtonMargin;    
		}

		/// <summary>
		/// Expects the split button content to be a Canvas whose second child is a Rectangle filled
		/// with a SolidColorBrush, and changes that brush's color; any other layout is left
		/// untouched.
		/// </summary>
		public void ActualizeButtonColor(ImageBasedSplitButton aButton, Color aColor)
		{
			Canvas lCanvas = aButton.SplitButtonContent as Canvas;
			if (lCanvas == null || lCanvas.Children.Count < 2)
			{
				return;
			}
		
			Rectangle lRectangle = lCanvas.Children[1] as Rectangle;
			if (lRectangle == null || !(lRectangle.Fill is SolidColorBrush))
			{
				return;
			}

			(lRectangle.Fill as SolidColorBrush).Color = aColor;
		}

		#region Styles
		/// <summary>
		/// Runs on the Checked transition of a style button and applies the whole style of that
		/// index to the selection.
		/// </summary>
		public void SetTextStyle(object sender, RoutedEventArgs e)
		{
			ImageBasedToggleButton lCheckedToggleButton = sender as ImageBasedToggleButton;
			if (lCheckedToggleButton == null)
			{
				return;
			}

			// Unchecks every other style button in the same panel so only one style shows as
			// active.
			int lCheckedIndex = ((Int32)lCheckedToggleButton.Tag);
			StackPanel lStylesPanel = lCheckedToggleButton.Parent as StackPanel;
			for (int i = 0; i < lStylesPanel.Children.Count; i++)
			{
				lCheckedToggleButton = lStylesPanel.Children[i] as ImageBasedToggleButton;
				if (lCheckedToggleButton != null && (Int32)lCheckedToggleButton.Tag != lCheckedIndex)
				{
					lCheckedToggleButton.IsChecked = false;
				}
			}

			Double lFontSizeUnitPt = EdCoordinateConvertor.GetFontSizeWPFPoint(fDesignTextStyles[lCheckedIndex].FontSize);
			EdFont lFont = EdFont.GetFont((Int32)fDesignTextStyles[lCheckedIndex].CurrentFonID);

			// All properties of the style are applied inside one change block, so they form a
			// single undo step.
			rtfEditor.BeginChange();
				try
				{
					Thickness lMargin = new Thickness(EdCoordinateConvertor.GetSizeWPFPoint96(fDesignTextStyles[lCheckedIndex].LeftMargin),
						EdCoordinateConvertor.GetSizeWPFPoint96(fDesignTextStyles[lCheckedIndex].TopMargin),
						EdCoordinateConvertor.GetSizeWPFPoint96(fDesignTextStyles[lCheckedIndex].RightMargin),
						EdCoordinateConvertor.GetSizeWPFPoint96(fDesignTextStyles[lCheckedIndex].BottomMargin));

					rtfEditor.Selection.ApplyPropertyValue(Block.MarginProperty, lMargin);

					// With a defined line spacing the top padding makes up for the gap between the
					// font's natural line height and that spacing; without one the padding is
					// reset to zero.
					if (fDesignTextStyles[lCheckedIndex].LineSpacing != null)
					{
						Thickness lPadding = GetPaddingForLineSpacingCompensation(
							EdCoordinateConvertor.ConvertPoint72ToPoint96(lFontSizeUnitPt),
							lFont.WPFFamily,
							EdPhoboText.GetLineHeightWPF(fDesignTextStyles[lCheckedIndex].LineSpacing));
						rtfEditor.Selection.ApplyPropertyValue(Block.PaddingProperty, lPadding);
					}
					else
					{
						Thickness lPadding = new Thickness(0);
						rtfEditor.Selection.ApplyPropertyValue(Block.PaddingProperty, lPadding);
					}

					rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty,
																EdPhoboText.GetTextAlignmentWPF(fDesignTextStyles[lCheckedIndex].Align));

					//here we set exact value for every line spacing no matter if it is defined or not defined for the style.
					//undefined value will be set as default value defined in Phobo.Utils.
					//all other values must be converted from *-unit to WPF point[96/inch]
					rtfEditor.Selection.ApplyPropertyValue(Block.LineHeightProperty,
							EdPhoboText.GetLineHeightWPF(fDesignTextStyles[lCheckedIndex].LineSpacing));

					rtfEditor.Selection.ApplyPropertyValue(Paragraph.TextIndentProperty,
																EdCoordinateConvertor.GetSizeWPFPoint96(fDesignTextStyles[lCheckedIndex].Indent));

					rtfEditor.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, EdCoordinateConvertor.ConvertPoint72ToPoint96(lFontSizeUnitPt));
					rtfEditor.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, lFont.WPFFamily);
					rtfEditor.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, lFont.WPFStyle);
					rtfEditor.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, lFont.WPFWeight);
					rtfEditor.Selection.ApplyPropertyValue(TextElement.FontStretchProperty, lFont.WPFStretch);

					// Styles without colors apply black text and a transparent background,
					// replacing any colors set by hand before.
					Color lFontColor = Colors.Black;
					if (fDesignTextStyles[lCheckedIndex].DclID != null)
                    {
						lFontColor = fDesignColors.GetColor((Int32)fDesignTextStyles[lCheckedIndex].DclID, fDstID);
					}
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.ForegroundProperty, new SolidColorBrush(lFontColor));

					Color lBackColor = Colors.Transparent;
					if (fDesignTextStyles[lCheckedIndex].DclIDBack != null)
                    {
                        lBackColor = fDesignColors.GetColor((Int32)fDesignTextStyles[lCheckedIndex].DclIDBack, fDstID);
                    }
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.BackgroundProperty, new SolidColorBrush(lBackColor));
				}
				finally
				{
                    rtfEditor.EndChange();
                }
			ShowFontSize(lFontSizeUnitPt); //update font size field because the WPF-Point can be smaller
		}
		#endregion Styles

		#region Font Type and Height
		/// <summary>
		/// Applies family, weight, stretch and style of the chosen typeface as one change; returns
		/// while the toolbar is being synced or the control has not loaded.
		/// </summary>
		private void cbxFontType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (fLockChanged || fLockLoaded)
			{
				return;
			}

			RFontFamily lRichFont = cbxFontType.SelectedItem as RFontFamily;
			if (lRichFont != null)
			{
				rtfEditor.BeginChange();
				try
				{
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontFamilyProperty, lRichFont.FontFamily);
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontWeightProperty, lRichFont.Typeface.Weight);
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontStretchProperty, lRichFont.Typeface.Stretch);
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontStyleProperty, lRichFont.Typeface.Style);
				}
				finally
				{
					rtfEditor.EndChange();
				}
			}
		}

		private void cbxFontType_DropDownClosed(object sender, EventArgs e)
		{
		}

		private bool IsValidFontSize(double aFontSize)
		{
			return aFontSize >= cMinFontSize && aFontSize <= cMaxFontSize;
		}
		
		/// <summary>
		/// Applies the picked size to the selection and returns focus to the editor even when
		/// nothing was picked.
		/// </summary>
		private void cbxFontHeight_DropDownClosed(object sender, EventArgs e)
		{
			Nullable<Double> lValue = GetSelectedFontSize();
			if (lValue != null)
			{
				rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontSizeProperty, lValue);
			}                
			rtfEditor.Focus();
		}

        /// <summary>
        /// On Enter the typed value is taken as points, checked against 3 to 999 and applied in WPF
        /// units, e.g. 12 becomes 16; Enter is marked handled even when the text is not a valid
        /// size.
        /// </summary>
        private void cbxFontHeight_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				Double lValue;
				if (Double.TryParse(cbxFontHeight.Text, out lValue))
				{
					if (IsValidFontSize(lValue))
					{
						rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontSizeProperty, lValue * 96.0 / 72.0);
						ShowFontSize(lValue);
						rtfEditor.Focus();
					}
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Steps the current size by one point, e.g. 12 becomes 13 pt or 17.33 units; a mixed
		/// selection has no size and does nothing, and a step below 3 or above 999 is ignored.
		/// </summary>
		private void btnSpin_SpinChanged(Boolean aIncrement)
		{
			// Selection der aktuellen TextRange
			TextRange lRange = new TextRange(rtfEditor.Selection.Start, rtfEditor.Selection.End);

			// Ermittle die aktuelle Schrifthöhe
			Nullable<Double> lCurrentFontSize = GetCurrentFontSize(lRange);

			// Wenn Schrifthöhe ermittelt wurde
			if (lCurrentFontSize != null)
			{
				// Berechne nöchste Schrifthöhe * 96 / 72 wegen Umrechnung von pt in x-Koordianteneinheiten [96 / Inch]
				lCurrentFontSize = lCurrentFontSize + (aIncrement ? 1 : -1);
				if (IsValidFontSize((Double)lCurrentFontSize))
				{
					rtfEditor.Selection.ApplyPropertyValue(FlowDocument.FontSizeProperty, lCurrentFontSize * 96.0 / 72.0);
					ShowFontSize(lCurrentFontSize);
				}
			}
		}
		#endregion

		#region Align
		/// <summary>
		/// The main part of the split button reapplies the alignment last picked from its menu;
		/// until then fCurrentTextAlign holds the enum's default value.
		/// </summary>
		private void btnAlignClick(object sender, RoutedEventArgs e)
		{
			rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, fCurrentTextAlign);
		}

		/// <summary>
		/// Each alignment menu item swaps the split button icon, remembers the alignment for the
		/// main button and applies it to the selection.
		/// </summary>
		private void mniAlignLeft_Click(object sender, RoutedEventArgs e)
		{
			MenuItem mniAlign = sender as MenuItem;
			if (mniAlign != null)
			{
				(splitAlign.SplitButtonContent as Image).Source = new BitmapImage(new Uri("/BrimeRelWpf;component/RTFEditor/Toolbar/txt-alignLeft.png", UriKind.Relative));
				fCurrentTextAlign = TextAlignment.Left;
				rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, TextAlignment.Left);
			}
		}

		private void mniAlignRight_Click(object sender, RoutedEventArgs e)
		{
			MenuItem mniAlign = sender as MenuItem;
			if (mniAlign != null)
			{
				(splitAlign.SplitButtonContent as Image).Source = new BitmapImage(new Uri("/BrimeRelWpf;component/RTFEditor/Toolbar/txt-alignRight.png", UriKind.Relative));
				fCurrentTextAlign = TextAlignment.Right;
				rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, TextAlignment.Right);
			}
		}

		private void mniAlignCenter_Click(object sender, RoutedEventArgs e)
		{
			MenuItem mniAlign = sender as MenuItem;
			if (mniAlign != null)
			{
				(splitAlign.SplitButtonContent as Image).Source = new BitmapImage(new Uri("/BrimeRelWpf;component/RTFEditor/Toolbar/txt-alignCenter.png", UriKind.Relative));
				fCurrentTextAlign = TextAlignment.Center;
				rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, TextAlignment.Center);
			}
		}

		private void mniAlignJustify_Click(object sender, RoutedEventArgs e)
		{
			MenuItem mniAlign = sender as MenuItem;
			if (mniAlign != null)
			{
				(splitAlign.SplitButtonContent as Image).Source = new BitmapImage(new Uri("/BrimeRelWpf;component/RTFEditor/Toolbar/txt-alignJustify.png", UriKind.Relative));
				fCurrentTextAlign = TextAlignment.Justify;
				rtfEditor.Selection.ApplyPropertyValue(Block.TextAlignmentProperty, TextAlignment.Justify);
			}
		}
		#endregion Align

		#region Leading
		/// <summary>
		/// Checking the toggle opens its context menu below the button.
		/// </summary>
		private void btnLeading_Checked(object sender, RoutedEventArgs e)
		{
			if (btnLeading.ContextMenu != null)
			{
				btnLeading.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				btnLeading.ContextMenu.PlacementTarget = btnLeading;
				btnLeading.ContextMenu.IsOpen = true;
			}
		}

		private void pumLeading_Closed(object sender, RoutedEventArgs e)
		{
			// Unchecks the toggle once the menu closes so the next click checks it and opens the
			// menu again.
			btnLeading.IsChecked = false;
		}

		private void mniLeadingAuto_Click(object sender, RoutedEventArgs e)
		{
			// NaN lets WPF pick the line height automatically, and the compensation padding is
			// removed with it.
			rtfEditor.Selection.ApplyPropertyValue(Block.LineHeightProperty, Double.NaN);
			Thickness lPadding = new Thickness(0);
			rtfEditor.Selection.ApplyPropertyValue(Block.PaddingProperty, lPadding);
		}

		private void mniLeading_Click(object sender, RoutedEventArgs e)
		{
			MenuItem mniLeading = sender as MenuItem;
			if (mniLeading != null)
			{
				Double lNewValue;
				// The menu item Tag holds the leading in points as a string, e.g. "14" gives a
				// line height of 18.67 units.
				if (mniLeading.Tag != null && Double.TryParse((String)mniLeading.Tag, out lNewValue))
				{
					rtfEditor.Selection.ApplyPropertyValue(Block.LineHeightProperty, EdCoordinateConvertor.ConvertPoint72ToPoint96(lNewValue)); //convert pt to inch/96
					Double lFontHeight;
					RFontFamily lRichFont = cbxFontType.SelectedItem as RFontFamily;
					// The padding uses the font and size shown in the toolbar; if either is
					// missing, as for a mixed selection, only the line height is set.
					if (lRichFont != null && Double.TryParse(cbxFontHeight.Text, out lFontHeight))
					{
						Thickness lPadding = GetPaddingForLineSpacingCompensation(
							EdCoordinateConvertor.ConvertPoint72ToPoint96(lFontHeight),
							lRichFont.FontFamily,
							EdCoordinateConvertor.ConvertPoint72ToPoint96(lNewValue));
						rtfEditor.Selection.ApplyPropertyValue(Block.PaddingProperty, lPadding);
					}
				}
			}
		}
		#endregion Leading

		#region Fill Color
		/// <summary>
		/// Fills the opening swatch menu with the selection's fill color, the distinct design
		/// colors and the publication default colors.
		/// </summary>
		public void InitFillColors(object sender, RoutedEventArgs e)
		{
			if (sender != null && sender is ContextMenu)
			{
				SwatchMenuItem.FillColors((ContextMenu)sender, GetFillColor(), fDesignColors.GetDistinctColors(fDstID), fPublicationDefaultValues.GetColors());
			}
		}

		public void btnFillColor_Click(object sender, RoutedEventArgs e)
		{
			SetFillColor(fCurrentFillColor);
		}

		public void mniFillSwatch_Click(object sender, RoutedEventArgs e)
		{
			MenuItem lMenuItem = sender as MenuItem;
			// Only menu items tagged with a SwatchColorInfo apply a color; others are ignored.
			if (lMenuItem != null && lMenuItem.Tag != null && lMenuItem.Tag is SwatchColorInfo)
			{
				SwatchColorInfo lInfo = (SwatchColorInfo)lMenuItem.Tag;
				SetFillColor(lInfo.Color);
			}
		}

		/// <summary>
		/// The picker starts at the selection's current fill and is applied only when the dialog
		/// returns true.
		/// </summary>
		public void mniFillSwatchColorPicker_Click(object sender, RoutedEventArgs e)
		{
			Color lColor = GetFillColor();
			wfmColorPicker lDialog = new wfmColorPicker(lColor, fDesignColors.GetDistinctColors(fDstID), fPublicationDefaultValues);
			lDialog.Owner = Window.GetWindow(this);
			Nullable<Boolean> lResult = lDialog.ShowDialog();
			if (lResult == true)
			{
				SetFillColor(lDialog.SelectedColor);
			}
		}

		/// <summary>
		/// Falls back to white when the selection's background is not one SolidColorBrush, e.g.
		/// unset or mixed.
		/// </summary>
		private Color GetFillColor()
		{
			Color lColor = Colors.White;

			Object lCurrentNotNormalizedFontColor = rtfEditor.Selection.GetPropertyValue(FlowDocument.BackgroundProperty);
			if (lCurrentNotNormalizedFontColor is SolidColorBrush)
			{
				lColor = (lCurrentNotNormalizedFontColor as SolidColorBrush).Color;
			}
			return lColor;
		}

		/// <summary>
		/// Applies the color, remembers it for the main button and repaints the color bar of the
		/// split button.
		/// </summary>
		private void SetFillColor(Color aColor)
		{
			rtfEditor.Selection.ApplyPropertyValue(FlowDocument.BackgroundProperty, new SolidColorBrush(aColor));
			fCurrentFillColor = aColor;
			ActualizeButtonColor(splitFillColor, fCurrentFillColor);
		}
		#endregion Fill Color

		#region Font Color
		public void InitFontColors(object sender, RoutedEventArgs e)
		{
			if (sender != null && sender is ContextMenu)
			{
				SwatchMenuItem.FillColors((ContextMenu)sender, GetFontColor(), fDesignColors.GetDistinctColors(fDstID), fPublicationDefaultValues.GetColors());
			}
		}

		public void btnFontColor_Click(object sender, RoutedEventArgs e)
		{
			SetFontColor(fCurrentFontColor);
		}

		public void FontSwatchClick(object sender, RoutedEventArgs e)
		{
			MenuItem lMenuItem = sender as MenuItem;
			if (lMenuItem != null && lMenuItem.Tag != null && lMenuItem.Tag is SwatchColorInfo)
			{
				SwatchColorInfo lInfo = (SwatchColorInfo)lMenuItem.Tag;
				SetFontColor(lInfo.Color);
			}
		}

		public void FontSwatchColorPickerClick(object sender, RoutedEventArgs e)
		{
			Color lColor = GetFontColor();
			wfmColorPicker lDialog = new wfmColorPicker(lColor, fDesignColors.GetDistinctColors(fDstID), fPublicationDefaultValues);
			lDialog.Owner = Window.GetWindow(this);
			Nullable<Boolean> lResult = lDialog.ShowDialog();
			if (lResult == true)
			{
				SetFontColor(lDialog.SelectedColor);
			}
		}

		/// <summary>
		/// Falls back to black when the selection's foreground is not one SolidColorBrush.
		/// </summary>
		private Color GetFontColor()
		{
			Color lColor = Colors.Black;

			Object lCurrentNotNormalizedFontColor = rtfEditor.Selection.GetPropertyValue(FlowDocument.ForegroundProperty);
			if (lCurrentNotNormalizedFontColor is SolidColorBrush)
			{
				lColor = (lCurrentNotNormalizedFontColor as SolidColorBrush).Color;
			}
			return lColor;
		}

		/// <summary>
		/// Same sequence as SetFillColor, for the text color.
		/// </summary>
		private void SetFontColor(Color aColor)
		{
			rtfEditor.Selection.ApplyPropertyValue(FlowDocument.ForegroundProperty, new SolidColorBrush(aColor));
            fCurrentFontColor = aColor;
			ActualizeButtonColor(splitFontColor, fCurrentFontColor);
		}
		#endregion Font Color

		#endregion Toolbar

		/// <summary>
		/// Replaces the page fill set by the Loaded handler or by WhiteOnWhite.
		/// </summary>
		public void SetPaperColor(System.Windows.Media.Brush aBrush)
		{
			rectPage.Fill = aBrush;
		}
		
		/// <summary>
		/// The first mouse press or key press in the editor hides the preview; it stays hidden for
		/// the life of the control.
		/// </summary>
		private void rtfEditor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (fLoremIpsumHidden == false)
			{
				fLoremIpsumHidden = true;
				fdsLoremIpsum.Visibility = Visibility.Hidden;
			}
		}

		private void rtfEditor_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (fLoremIpsumHidden == false)
			{
				fLoremIpsumHidden = true;
				fdsLoremIpsum.Visibility = Visibility.Hidden;
			}
		}

		private void btnSettings_Click(object sender, RoutedEventArgs e)
		{
			if (SettingsClick != null)
			{
				SettingsClick();
			}
		}

		private void btnParagraphProperties_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Color lFontColor = GetFontColor();

			wfmParagraphProperties lDialog = new wfmParagraphProperties();
			lDialog.Owner = Window.GetWindow(this);

			// Each paragraph value below stays null unless the selection holds one value of the
			// expected type.
			TextRange lRange = new TextRange(rtfEditor.Selection.Start, rtfEditor.Selection.End);

			// Set element properties

			// Text indentation.
			Object lCurrentProperty;

			Nullable<Double> lIndent = null;
			lCurrentProperty = lRange.GetPropertyValue(Paragraph.TextIndentProperty);
			if (lCurrentProperty != null && lCurrentProperty is Double)
			{
				lIndent = (Double)lCurrentProperty;
			}

			// Paragraph padding.
			Nullable<Thickness> lPadding = null;
			lCurrentProperty = lRange.GetPropertyValue(Block.PaddingProperty);
			if (lCurrentProperty != null && lCurrentProperty is Thickness)
			{
				lPadding = (Thickness)lCurrentProperty;
			}

			// Background.
			Nullable<Color> lBackground = null;
			lCurrentProperty = lRange.GetPropertyValue(TextElement.BackgroundProperty);
			if (lCurrentProperty != null && lCurrentProperty is Color)
			{
				lBackground = (Color)lCurrentProperty;
			}

			lDialog.DesignColorCollection = fDesignColors.GetDistinctColors(fDstID);
			lDialog.PublicationDefaultValues = fPublicationDefaultValues;
			lDialog.Setup(lIndent, lPadding, lBackground);
			// The dialog gets the selection and the editor so it can apply preview changes
			// directly to the document.
			lDialog.Selection = rtfEditor.Selection;
			lDialog.rtfEditor = rtfEditor;

			Nullable<Boolean> lResult = lDialog.ShowDialog();

			// On any result other than OK, a previewed change is undone with Undo before the
			// document background is reassigned inside a change block.
			if ((lResult != true) && (lDialog.HasPreviewRedo == true))
			{
				rtfEditor.Undo();
				using (rtfEditor.DeclareChangeBlock())
				{
					rtfEditor.Document.Background = rtfEditor.Document.Background;
				}
			}
		}
	}
}
