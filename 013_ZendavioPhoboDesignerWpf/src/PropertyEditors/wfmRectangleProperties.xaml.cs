/*
 * A dialog edits one rectangle's left, top, width, height, free rotation, frame width, frame
 * colour and background colour. These values are stored as integers in thousandths and shown
 * divided by 1000. Every edit ends in PreviewChanges, which reads the controls and passes the
 * result to Setup. Setup rewrites the controls and, once the window has loaded, writes the values
 * into Rectangle and redraws it, so changes show live. Setup must run before the window loads,
 * because Window_Loaded copies the last values as the originals that Cancel restores. fLockChanged
 * stops the change events that Setup itself raises from re-entering PreviewChanges.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.BrimeRel;
using Zendavio.Phobo.DesignerWpf.ColorPicker;

namespace Zendavio.Phobo.DesignerWpf.PropertyEditors
{
    /// <summary>
    /// Interaction logic for wfmRectangleProperties.xaml
    /// </summary>
    public partial class wfmRectangleProperties
    {
        /// <summary>
        /// Null means no explicit frame colour; FrameColor then falls back to FrameColorValue. Live
        /// previews, swatches and the picker overwrite this field, and PreviewChanges hands it to
        /// Setup.
        /// </summary>
        private Color? FrameColorDirect = null;
        /// <summary>
        /// Background counterpart of FrameColorDirect, with BackgroundColorValue as its fallback.
        /// </summary>
        private Color? BackgroundColorDirect = null;
        /// <summary>
        /// Set around every PreviewChanges or Setup call made from a handler, so the TextChanged
        /// and ValueChanged events that Setup causes by writing to the controls return at once
        /// instead of recursing.
        /// </summary>
        private bool fLockChanged;

        public ISpreadEditor SpreadEditor;
        public FrameworkElement RectangleParent;
        public EdRectangle Rectangle;
        public IMultipageContext MultipageContext;
        public EdCoordinateConvertor CoordinateConvertor;
        public System.Collections.ObjectModel.Collection<Color?> DesignColorCollection;
        public PublicationDefaults PublicationDefaulValues;
        /// <summary>
        /// Snapshot taken in Window_Loaded from the fLast fields; btnCancel_Click passes these back
        /// to Setup to undo every preview.
        /// </summary>
        private int fOriginalFrameWidth;
        private Color? fOriginalFrameColorDirect;
        private Color? fOriginalColorDirect;
        private int fOriginalFreeRotation;
        private int fOriginalLeft;
        private int fOriginalTop;
        private int fOriginalWidth;
        private int fOriginalHeight;
        /// <summary>
        /// Values from the latest Setup call; PreviewChanges keeps them for any box whose text does
        /// not parse or is out of range.
        /// </summary>
        private int fLastFrameWidth;
        private Color? fLastFrameColorDirect;
        private Color? fLastColorDirect;
        private int fLastFreeRotation;
	    private int fLastLeft;
	    private int fLastTop;
	    private int fLastWidth;
	    private int fLastHeight;
	    /// <summary>
	    /// True until Window_Loaded. While true, Setup only fills the controls and leaves Rectangle
	    /// alone, and the change handlers ignore events.
	    /// </summary>
	    private bool fLockLoaded = true;
        public Color FrameColorValue;
        public Color BackgroundColorValue;

        public wfmRectangleProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves the box untouched when its text already parses to nearly aValue, so text being
        /// typed, such as "12.5" against 12.5, is not reformatted under the caret.
        /// </summary>
        private void SetValue(System.Windows.Controls.TextBox aTextBox, double aValue)
        {
            double lCurrentValue;
            if (double.TryParse(aTextBox.Text, out lCurrentValue))
            {
                if (NumericUtils.IsNearlyEqual(lCurrentValue,aValue))
                    return;
            }
            // Two to three decimals match the thousandths storage, for example 12.5 becomes
            // "12.50" and 0.125 stays "0.125".
            var lStrValue=aValue.ToString("0.00#");
            aTextBox.Text = lStrValue;
        }

        /// <summary>
        /// All integer arguments are in thousandths; note that height comes before width. For
        /// example, aLeft = 12500 shows "12.50" in edtLeft.
        /// </summary>
        public void Setup(int aLeft, int aTop, int aHeight,int aWidth, int aFreeRotation, int aFrameWidth, Color? aFrameColorDirect,
            Color? aColorDirect)
        {

	        // Recorded first, so later unparsable input falls back to exactly these values.
	        fLastFreeRotation = aFreeRotation;
	        fLastFrameWidth = aFrameWidth;
	        fLastFrameColorDirect = aFrameColorDirect;
	        fLastColorDirect = aColorDirect;
	        fLastLeft = aLeft;
	        fLastTop = aTop;
	        fLastWidth = aWidth;
	        fLastHeight = aHeight;

            SetValue(edtLeft, aLeft/1000.0);
            SetValue(edtTop, aTop/1000.0);

            SetValue(edtWidth, aWidth/1000.0);
            SetValue(edtHeight, aHeight/1000.0);
            // Frame width goes through the spin edit's Value rather than text, so PreviewChanges
            // reads it back without parsing.
            edtFrameWidth.Value = aFrameWidth/1000.0;
            FrameColorDirect = aFrameColorDirect;
            rctFrameColor.Fill = new SolidColorBrush(FrameColor);
            BackgroundColorDirect = aColorDirect;
            rctBackColor.Fill = new SolidColorBrush(BackgroundColor);

            SetValue(edtFreeRotation, aFreeRotation / 1000.0);
            // Before loading, Setup only initialises the dialog. After loading, every call applies
            // the values to the shared rectangle and redraws it.
            if (!fLockLoaded)
            {
                Rectangle.FreeRotation = aFreeRotation;
                Rectangle.FrameWidth = aFrameWidth;
                // A null colour is stored as an empty string rather than a converted colour.
                Rectangle.FrameColor_Direct = aFrameColorDirect != null ? DesignerWPFUtils.WPFColorToDirectColor(aFrameColorDirect.Value) : "";
                Rectangle.Color_Direct = aColorDirect != null ? DesignerWPFUtils.WPFColorToDirectColor(aColorDirect.Value) : "";
                Rectangle.Left = aLeft;
                Rectangle.Top = aTop;
                Rectangle.Width = aWidth;
                Rectangle.Height = aHeight;
                // Redraws the rectangle inside RectangleParent, then refreshes the editor's
                // selection display so its handles follow the new bounds.
                Rectangle.UpdateWPFControl(MultipageContext,RectangleParent);
                SpreadEditor.ShowSelection(false,true);
            }

        }

        /// <summary>
        /// Each text box is parsed and range-checked on its own; a failure keeps only that field's
        /// last value. For example, rotation "45.5" gives 45500, while "400" or "abc" keeps
        /// fLastFreeRotation. Left and top accept -1000 to 10000, width and height 0 to 10000, and
        /// rotation 0 to 360.
        /// </summary>
        private void PreviewChanges()
        {
            int lFreeRotation = fLastFreeRotation;
            double lFreeRotationParsed;
            if ((double.TryParse(edtFreeRotation.Text, out lFreeRotationParsed)))
            {
                if ((lFreeRotationParsed >= 0) && (lFreeRotationParsed <= 360.0))
                {
                    lFreeRotation = (int) Math.Round((lFreeRotationParsed*1000.0));
                }
            }
            // The spin edit value is taken without a range check here.
            int lFrameWidth = (int) Math.Round(edtFrameWidth.Value*1000.0);
            int lLeft = fLastLeft;
            double lLeftParsed;
            if (double.TryParse(edtLeft.Text, out lLeftParsed))
            {
                if ((lLeftParsed >= -1000) && (lLeftParsed <= 10000))
                {
                    lLeft = (int) Math.Round(lLeftParsed*1000.0);
                }
            }
            int lTop = fLastTop;
            double lTopParsed;
            if (double.TryParse(edtTop.Text, out lTopParsed))
            {
                if ((lTopParsed >= -1000) && (lTopParsed <= 10000))
                {
                    lTop = (int) Math.Round(lTopParsed*1000.0);
                }
            }
            int lWidth = fLastWidth;
            double lWidthParsed;
            if (double.TryParse(edtWidth.Text, out lWidthParsed))
            {
                if ((lWidthParsed >= 0) && (lWidthParsed <= 10000))
                {
                    lWidth = (int) Math.Round(lWidthParsed*1000.0);
                }
            }
            int lHeight = fLastHeight;
            double lHeightParsed;
            if (double.TryParse(edtHeight.Text, out lHeightParsed))
            {
                if ((lHeightParsed >= 0) && (lHeightParsed <= 10000))
                {
                    lHeight = (int) Math.Round(lHeightParsed*1000.0);
                }
            }
            // Argument order is height then width, matching Setup's signature. The current colour
            // fields are passed through unchanged.
            Setup(lLeft, lTop, lHeight, lWidth, lFreeRotation, lFrameWidth, FrameColorDirect, BackgroundColorDirect);
        }

        /// <summary>
        /// Runs after the caller's Setup, so the last values it copies are the initial state that
        /// Cancel returns to.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            fLockLoaded = false;
            fOriginalFreeRotation = fLastFreeRotation;
            fOriginalFrameWidth = fLastFrameWidth;
            fOriginalFrameColorDirect = fLastFrameColorDirect;
            fOriginalColorDirect = fLastColorDirect;
            fOriginalLeft = fLastLeft;
            fOriginalTop = fLastTop;
            fOriginalWidth = fLastWidth;
            fOriginalHeight = fLastHeight;
            btnBackColor.ContextMenu = SwatchMenuItem.CreateContextMenu(BackSwatchClick, BackSwatchColorPickerClick, InitBackColors);
            // Unchecking the toggle button when its menu closes lets the next click check it again
            // and reopen the menu.
            btnBackColor.ContextMenu.Closed += btnBackColor_ContextMenuClosed;
            btnFrameColor.ContextMenu = SwatchMenuItem.CreateContextMenu(FrameSwatchClick, FrameSwatchColorPickerClick, InitFrameColors);
            btnFrameColor.ContextMenu.Closed += btnFrameColor_ContextMenuClosed;
        }

        /// <summary>
        /// btnCancel_Click, btnOK_Click and the colour handlers share this guard pattern with the
        /// two handlers below. Each ignores events before loading and during its own Setup writes.
        /// </summary>
        private void spinEdit_ValueChanged(SpinEdit aSpinEdit)
        {
            if (fLockChanged)
                return;
            if (fLockLoaded)
                return;
            fLockChanged = true;
            try
            {
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }
            
        }

        private void common_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (fLockChanged)
                return;
            if (fLockLoaded)
                return;
            fLockChanged = true;
            try
            {
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }
        }

        private void common_CheckedUnChecked(object sender, RoutedEventArgs e)
        {
            if (fLockChanged)
                return;
            if (fLockLoaded)
                return;
            fLockChanged = true;
            try
            {
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }
        }

    	/// <summary>
    	/// Setup runs after loading here, so it writes the originals back into Rectangle, undoing
    	/// all live previews before the dialog closes.
    	/// </summary>
    	private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        	fLockChanged = true;
        	try
        	{
				Setup(fOriginalLeft, fOriginalTop, fOriginalHeight, fOriginalWidth, fOriginalFreeRotation, fOriginalFrameWidth,fOriginalFrameColorDirect,fOriginalColorDirect);
			}
			finally
			{
				fLockChanged = false;
			}
			DialogResult = false;
        }

        /// <summary>
        /// Nothing more to apply, since every change was already written to Rectangle by
        /// PreviewChanges.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
        	DialogResult = true;
        }

        /// <summary>
        /// The explicit colour when one is set; otherwise FrameColorValue.
        /// </summary>
        public Color FrameColor
        {
            get
            {
                if (FrameColorDirect != null)
                    return FrameColorDirect.Value;
                return FrameColorValue;
            }
        }

        /// <summary>
        /// The colour picker calls this while the user adjusts a colour. An unchanged colour
        /// returns early to avoid a needless redraw.
        /// </summary>
        private void FrameColor_LivePreview(Color aNewValue)
        {
            if (FrameColorDirect != null)
            {
                if (aNewValue == FrameColorDirect.Value)
                    return;
            }
		    FrameColorDirect = aNewValue;
		    fLockChanged = true;
		    try
		    {
			    PreviewChanges();
		    }
		    finally
		    {
			    fLockChanged = false;
		    }
        }

        /// <summary>
        /// When an opaque or partly opaque frame colour is chosen while the frame width is 0, the
        /// width is raised to 3 so the frame becomes visible. A fully transparent colour keeps
        /// width 0.
        /// </summary>
        private void CorrectFrameWidth()
        {
            if (FrameColorDirect == null)
                return;
            if (edtFrameWidth.Value == 0)
            {
                if (FrameColorDirect.Value.A != 0)
                {
                    // Callers hold fLockChanged, so the resulting ValueChanged returns early, and
                    // the following PreviewChanges reads 3 and stores 3000.
                    edtFrameWidth.Value = 3;
                }
            }
        }

        /// <summary>
        /// Only menu items whose Tag is a SwatchColorInfo change the colour; other senders are
        /// ignored.
        /// </summary>
        public void FrameSwatchClick(object sender, RoutedEventArgs e)
        {
            var lSwatchMenuItem = sender as System.Windows.Controls.MenuItem;
            if ((lSwatchMenuItem != null) && (lSwatchMenuItem.Tag != null) && (lSwatchMenuItem.Tag is SwatchColorInfo))
            {
                SwatchColorInfo lColorInfo = (SwatchColorInfo)lSwatchMenuItem.Tag;
                FrameColorDirect = lColorInfo.Color;
                fLockChanged = true;
                try
                {
                    CorrectFrameWidth();
                    PreviewChanges();
                }
                finally
                {
                    fLockChanged = false;
                }

            }
        }

        public void FrameSwatchColorPickerClick(object sender, RoutedEventArgs e)
        {
            // The picker starts from the effective frame colour, including the FrameColorValue
            // fallback when no explicit colour is set.
            wfmColorPicker lColorPicker = new wfmColorPicker(FrameColor, DesignColorCollection, PublicationDefaulValues);
            lColorPicker.OnLivePreview = FrameColor_LivePreview;
            lColorPicker.Owner = this;
            // Saved before ShowDialog, because live preview overwrites FrameColorDirect while the
            // picker is open.
            var lOldFrameColorDirect = FrameColorDirect;
            if (lColorPicker.ShowDialog() == true)
            {
                FrameColorDirect = lColorPicker.SelectedColor;
            }
            else
            {
                FrameColorDirect = lOldFrameColorDirect;
            }
            // Runs after either outcome, so a cancelled picker also redraws the rectangle with the
            // restored colour, replacing the last live preview.
            fLockChanged = true;
            try
            {
                CorrectFrameWidth();
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }
        }

        /// <summary>
        /// Called when the frame menu needs its items. It passes the current FrameColor, the design
        /// colours and the publication default colours to SwatchMenuItem.FillColors.
        /// </summary>
        public void InitFrameColors(object sender, RoutedEventArgs e)
        {
            if ((sender != null) && (sender is System.Windows.Controls.ContextMenu))
            {
                SwatchMenuItem.FillColors((System.Windows.Controls.ContextMenu)sender, FrameColor, DesignColorCollection, PublicationDefaulValues.GetColors());
            }
        }

        /// <summary>
        /// Opening the context menu below the button turns the toggle button into a drop-down;
        /// btnFrameColor_ContextMenuClosed resets it.
        /// </summary>
        private void btnFrameColor_Checked(object sender, RoutedEventArgs e)
        {
            if (btnFrameColor.ContextMenu != null)
            {
                btnFrameColor.ContextMenu.Placement = PlacementMode.Bottom;
                btnFrameColor.ContextMenu.PlacementTarget = btnFrameColor;
                btnFrameColor.ContextMenu.IsOpen = true;
            }
        }

        private void btnFrameColor_ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            btnFrameColor.IsChecked = false;
        }

        /// <summary>
        /// The explicit background colour when one is set; otherwise BackgroundColorValue.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                if (BackgroundColorDirect != null)
                    return BackgroundColorDirect.Value;
                return BackgroundColorValue;
            }
        }

        /// <summary>
        /// Same as FrameColor_LivePreview, but background colour has no frame-width correction.
        /// </summary>
        private void BackgroundColor_LivePreview(Color aNewValue)
        {
            if (BackgroundColorDirect != null)
            {
                if (aNewValue == BackgroundColorDirect.Value)
                    return;
            }
            BackgroundColorDirect = aNewValue;
            fLockChanged = true;
            try
            {
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }
        }

        /// <summary>
        /// Unlike FrameSwatchClick, this handler does not call CorrectFrameWidth, because the
        /// background colour does not affect the frame.
        /// </summary>
        public void BackSwatchClick(object sender, RoutedEventArgs e)
        {
            var lSwatchMenuItem = sender as System.Windows.Controls.MenuItem;
            if ((lSwatchMenuItem != null) && (lSwatchMenuItem.Tag != null) && (lSwatchMenuItem.Tag is SwatchColorInfo))
            {
                SwatchColorInfo lColorInfo = (SwatchColorInfo)lSwatchMenuItem.Tag;
                BackgroundColorDirect = lColorInfo.Color;
                fLockChanged = true;
                try
                {
                    PreviewChanges();
                }
                finally
                {
                    fLockChanged = false;
                }

            }

        }

        /// <summary>
        /// Mirrors FrameSwatchColorPickerClick for the background. The previous colour is restored
        /// on cancel, and PreviewChanges reapplies it in both cases.
        /// </summary>
        public void BackSwatchColorPickerClick(object sender, RoutedEventArgs e)
        {
            var lColorPicker = new wfmColorPicker(BackgroundColor, DesignColorCollection, PublicationDefaulValues);
            lColorPicker.OnLivePreview = BackgroundColor_LivePreview;
            lColorPicker.Owner = this;
            var lOldBackgroundColorDirect = BackgroundColorDirect;
            if (lColorPicker.ShowDialog() == true)
            {
                BackgroundColorDirect = lColorPicker.SelectedColor;
            }
            else
            {
                BackgroundColorDirect = lOldBackgroundColorDirect;
            }
            fLockChanged = true;
            try
            {
                PreviewChanges();
            }
            finally
            {
                fLockChanged = false;
            }

        }

        /// <summary>
        /// Fills the background menu the same way InitFrameColors fills the frame menu, starting
        /// from the current BackgroundColor.
        /// </summary>
        public void InitBackColors(object sender, RoutedEventArgs e)
        {
            if ((sender != null) && (sender is System.Windows.Controls.ContextMenu))
            {
                SwatchMenuItem.FillColors((System.Windows.Controls.ContextMenu)sender, BackgroundColor, DesignColorCollection,PublicationDefaulValues.GetColors());
            }
        }

        /// <summary>
        /// Opens the background swatch menu under its button whenever the toggle button is checked.
        /// </summary>
        private void btnBackColor_Checked(object sender, RoutedEventArgs e)
        {
            if (btnBackColor.ContextMenu != null)
            {
                btnBackColor.ContextMenu.Placement = PlacementMode.Bottom;
                btnBackColor.ContextMenu.PlacementTarget = btnBackColor;
                btnBackColor.ContextMenu.IsOpen = true;
            }

        }

        /// <summary>
        /// Unchecks the toggle button so the next click reopens the menu.
        /// </summary>
        private void btnBackColor_ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            btnBackColor.IsChecked = false;
        }


    }
}
