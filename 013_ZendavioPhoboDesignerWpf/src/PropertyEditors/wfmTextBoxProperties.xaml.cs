/*
 * A properties dialog for one text box element that edits position, size, padding, columns,
 * vertical alignment, rotation, frame width, frame color and background color, and previews every
 * edit live on the element. The caller sets the public fields and calls Setup before ShowDialog;
 * while fLockLoaded is still set, Setup only stores the values and fills the controls.
 * Window_Loaded copies those stored values as the originals and unlocks the dialog. After that,
 * each control event goes through PreviewChanges, which reads the controls and passes the result
 * to Setup, and Setup writes it to the element and redraws it. Cancel replays the originals
 * through Setup. Lengths and angles are kept as integers scaled by 1000 from the numbers the
 * controls show.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
//
using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.Phobo.DesignerWpf.ColorPicker;
using Zendavio.SQL.Module;

namespace Zendavio.Phobo.DesignerWpf.PropertyEditors
{
    /// <summary>
    /// The Properties dialog for a TextBox element.
    /// </summary>
    public partial class wfmTextBoxProperties : RWindow
    {
        /// <summary>
        /// Stays true until Window_Loaded runs. While it is set, Setup does not touch TextBox and
        /// the change handlers return at once, so filling the controls before the window is shown
        /// triggers no previews.
        /// </summary>
        private bool fLockLoaded = true;
        /// <summary>
        /// Reference to the caller spread editor, in order to refresh and undo.
        /// </summary>
        public ISpreadEditor SpreadEditor;
        /// <summary>
        /// The element that is passed to UpdateWPFControl when the previewed text box is redrawn.
        /// </summary>
        public FrameworkElement TextBoxParent;
        /// <summary>
        /// Mandatory. This must be set before calling ShowDialog().
        /// The textbox for which to adjust the properties.
        /// </summary>
        public Zendavio.BrimeRel.EdPhoboText TextBox;
        /// <summary>
        /// Mandatory. This must be set before calling ShowDialog().
        /// The application that can be requested for this dialog.
        /// </summary>
        public Zendavio.BrimeRel.IMultipageContext MultipageContext;
        /// <summary>
        /// Optional list of colors that were made available in the current publication,
        /// for the quick-select color feature.
        /// </summary>
        public Collection<Nullable<Color>> DesignColorCollection;
        /// <summary>
        /// Optional list of default colors from the current publication,
        /// taken for the quick-select color feature.
        /// </summary>
        public Zendavio.BrimeRel.PublicationDefaults PublicationDefaultValues;

        /// <summary>
        /// Guards against re-entry. Setup writes back to the controls, and those writes raise text,
        /// value, check and selection events. Without this flag each of those events would call
        /// PreviewChanges again and recurse into Setup.
        /// </summary>
        private bool fLockChanged = false;

        public wfmTextBoxProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Snapshot of the values as they were when the dialog opened. Window_Loaded copies it from
        /// the fLast fields, and Cancel passes it back to Setup.
        /// </summary>
        private bool fOriginalWholeLinesOnly;
        private enEdTextBoxVerticalAlign fOriginalVerticalAlign;
        private int fOriginalFrameWidth;
        private Nullable<Color> fOriginalFrameColorDirect;
        private Nullable<Color> fOriginalColorDirect;
        private int fOriginalFreeRotation;
        private enEdRotation fOriginalRotation;
        private int fOriginalColumnCount;
        private int fOriginalColumnGap;
        private int fOriginalPaddingTop;
        private int fOriginalPaddingBottom;
        private int fOriginalPaddingRight;
        private int fOriginalPaddingLeft;
        private int fOriginalLeft;
        private int fOriginalTop;
        private int fOriginalWidth;
        private int fOriginalHeight;

        /// <summary>
        /// The values most recently passed to Setup. PreviewChanges uses them whenever a control's
        /// input does not parse, is out of range, or matches no known item.
        /// </summary>
        private bool fLastWholeLinesOnly;
        private enEdTextBoxVerticalAlign fLastVerticalAlign;
        private int fLastFrameWidth;
        private Nullable<Color> fLastFrameColorDirect;
        private Nullable<Color> fLastColorDirect;
        private int fLastFreeRotation;
        private enEdRotation fLastRotation;
        private int fLastColumnCount;
        private int fLastColumnGap;
        private int fLastPaddingTop;
        private int fLastPaddingBottom;
        private int fLastPaddingRight;
        private int fLastPaddingLeft;
        private int fLastLeft;
        private int fLastTop;
        private int fLastWidth;
        private int fLastHeight;

        /// <summary>
        /// Rewrites the text only when the value has actually changed, so the user's own typing is
        /// left alone. For example, if the user typed "1.5" and aValue is 1.5, the text stays as
        /// typed. Text that does not parse is always replaced. The "0.00#" format shows two to
        /// three decimals, so 2.5 becomes "2.50" and 0.125 stays "0.125".
        /// </summary>
        private void SetValue(TextBox aTextBox, double aValue)
        {
            double tValue;

            if (Double.TryParse(aTextBox.Text, out tValue))
            {
                if ((NumericUtils.IsNearlyEqual(tValue, aValue)))
                {
                    return;
                }
            }
            string tNewValue = aValue.ToString("0.00#");
            aTextBox.Text = tNewValue;
        }

        /// <summary>
        /// Integer version of the same idea: the text is replaced only when it does not parse or
        /// its value differs exactly from aValue.
        /// </summary>
        private void SetValue(TextBox aTextBox, int aValue)
        {
            int tValue;

            if (int.TryParse(aTextBox.Text, out tValue))
            {
                if (tValue == aValue)
                {
                    return;
                }
            }
            string tNewValue = aValue.ToString();
            aTextBox.Text = tNewValue;
        }

        /// <summary>
        /// Stores the values as the last applied ones and shows them. Once the dialog is loaded it
        /// also writes them to the text box and redraws it. The top padding shown includes the
        /// text box's vertical offset, so the offset is taken off again when it is written back.
        /// </summary>
        public void Setup(int aLeft, int aTop, int aHeight, int aWidth,
            int aPaddingLeft, int aPaddingTop, int aPaddingRight, int aPaddingBottom,
            int aColumnCount, int aColumnGap, enEdTextBoxVerticalAlign aVerticalAlign,
            int aFreeRotation, enEdRotation aRotation,
            int aFrameWidth, Color? aFrameColorDirect, Color? aColorDirect, bool aWholeLinesOnly)
        {
            fLastLeft = aLeft;
            fLastTop = aTop;
            fLastHeight = aHeight;
            fLastWidth = aWidth;
            fLastPaddingLeft = aPaddingLeft;
            fLastPaddingTop = aPaddingTop;
            fLastPaddingRight = aPaddingRight;
            fLastPaddingBottom = aPaddingBottom;
            fLastColumnCount = aColumnCount;
            fLastColumnGap = aColumnGap;
            fLastVerticalAlign = aVerticalAlign;
            fLastFreeRotation = aFreeRotation;
            fLastRotation = aRotation;
            fLastFrameWidth = aFrameWidth;
            fLastFrameColorDirect = aFrameColorDirect;
            fLastColorDirect = aColorDirect;
            fLastWholeLinesOnly = aWholeLinesOnly;

            // Text fields show the stored integer divided by 1000, so an aLeft of 12500 appears as
            // "12.50".
            SetValue(edtLeft, aLeft / 1000.0);
            SetValue(edtTop, aTop / 1000.0);
            SetValue(edtWidth, aWidth / 1000.0);
            SetValue(edtHeight, aHeight / 1000.0);
            SetValue(edtFreeRotation, aFreeRotation / 1000.0);
            // Spin edits take the scaled value directly through Value, with no text comparison.
            edtPaddingLeft.Value = aPaddingLeft / 1000.0;
            edtPaddingTop.Value = aPaddingTop / 1000.0;
            edtPaddingRight.Value = aPaddingRight / 1000.0;
            edtPaddingBottom.Value = aPaddingBottom / 1000.0;
            edtColumnGap.Value = aColumnGap / 1000.0;
            edtFrameWidth.Value = aFrameWidth / 1000.0;
            // A column count other than 1, 2 or 3 leaves every radio button unchecked.
            // PreviewChanges then keeps fLastColumnCount.
            rbtCol1.IsChecked = aColumnCount == 1;
            rbtCol2.IsChecked = aColumnCount == 2;
            rbtCol3.IsChecked = aColumnCount == 3;
            chkWholeLinesOnly.IsChecked = aWholeLinesOnly;
            // There is no default branch, so a value outside the listed cases leaves the current
            // selection unchanged.
            switch (aVerticalAlign)
            {
                case enEdTextBoxVerticalAlign.vaTop: cbxVerticalAlign.SelectedItem = cbxiAlignTop; break;
                case enEdTextBoxVerticalAlign.vaCenter: cbxVerticalAlign.SelectedItem = cbxiAlignCenter; break;
                case enEdTextBoxVerticalAlign.vaBottom: cbxVerticalAlign.SelectedItem = cbxiAlignBottom; break;
            }
            switch (aRotation)
            {
                case enEdRotation.irNone: cbxTextFlow.SelectedItem = cbxiTextFlowNormal; break;
                case enEdRotation.ir90: cbxTextFlow.SelectedItem = cbxiTextFlow90; break;
                case enEdRotation.ir180: cbxTextFlow.SelectedItem = cbxiTextFlow180; break;
                case enEdRotation.ir270: cbxTextFlow.SelectedItem = cbxiTextFlow270; break;
            }
            // A null direct color makes FrameColor fall back on FrameColorValue, so the swatch
            // rectangle always has a color to paint.
            FrameColorDirect = aFrameColorDirect;
            rctFrameColor.Fill = new SolidColorBrush(FrameColor);
            BackgroundColorDirect = aColorDirect;
            rctBackColor.Fill = new SolidColorBrush(BackgroundColor);
            // Before Loaded this only fills the controls; the text box is changed once the dialog
            // is shown.
            if (!fLockLoaded)
            {
                // This runs only after Window_Loaded, either from PreviewChanges or from Cancel.
                TextBox.Left = aLeft;
                TextBox.Top = aTop;
                TextBox.Width = aWidth;
                TextBox.Height = aHeight;
                TextBox.InsetSpacing.Left = aPaddingLeft;
                // As a worked example, a shown top padding of 5000 with a VerticalOffsetMM of 2000
                // stores an inset of 3000.
                TextBox.InsetSpacing.Top = aPaddingTop - TextBox.VerticalOffsetMM;
                TextBox.InsetSpacing.Right = aPaddingRight;
                TextBox.InsetSpacing.Bottom = aPaddingBottom;
                TextBox.ColumnCount = aColumnCount;
                TextBox.ColumnGap = aColumnGap;
                TextBox.VerticalAlign = aVerticalAlign;
                TextBox.FreeRotation = aFreeRotation;
                TextBox.Rotation = aRotation;
                TextBox.FrameWidth = aFrameWidth;
                // Null colors are written as an empty string, and other colors are converted to
                // the element's direct color format.
                TextBox.FrameColor_Direct = aFrameColorDirect != null ? Zendavio.BrimeRel.DesignerWPFUtils.WPFColorToDirectColor(aFrameColorDirect.Value) : "";
                TextBox.Color_Direct = aColorDirect != null ? Zendavio.BrimeRel.DesignerWPFUtils.WPFColorToDirectColor(aColorDirect.Value) : "";
                TextBox.WholeLinesOnly = aWholeLinesOnly;
                // The element's overflow is updated first, then its WPF control is rebuilt under
                // TextBoxParent, and finally the spread editor's selection display is refreshed.
                TextBox.UpdateOverflow(MultipageContext);
                TextBox.UpdateWPFControl(MultipageContext, TextBoxParent);
                SpreadEditor.ShowSelection(false, true);
            }
        }

        /// <summary>
        /// Convert the input into a centimeter value and then move to setter function
        /// which will correct-and-update the local UI if the entered values are not allowed.
        /// </summary>
        private void PreviewChanges()
        {
            // Reads every control into a candidate value and falls back on the matching fLast
            // value when the control gives nothing usable. It then hands everything to Setup,
            // which stores the values, normalises the controls and applies them. Callers set
            // fLockChanged first so that Setup's control writes do not re-enter.
            enEdTextBoxVerticalAlign tVerticalAlign = fLastVerticalAlign;
            //
            if (cbxVerticalAlign.SelectedItem == cbxiAlignTop)
            {
                tVerticalAlign = enEdTextBoxVerticalAlign.vaTop;
            }
            else if (cbxVerticalAlign.SelectedItem == cbxiAlignCenter)
            {
                tVerticalAlign = enEdTextBoxVerticalAlign.vaCenter;
            }
            else if (cbxVerticalAlign.SelectedItem == cbxiAlignBottom)
            {
                tVerticalAlign = enEdTextBoxVerticalAlign.vaBottom;
            }
            // 
            enEdRotation tRotation = fLastRotation;
            //
            if (cbxTextFlow.SelectedItem == cbxiTextFlowNormal)
            {
                tRotation = enEdRotation.irNone;
            }
            else if (cbxTextFlow.SelectedItem == cbxiTextFlow90)
            {
                tRotation = enEdRotation.ir90;
            }
            else if (cbxTextFlow.SelectedItem == cbxiTextFlow180)
            {
                tRotation = enEdRotation.ir180;
            }
            else if (cbxTextFlow.SelectedItem == cbxiTextFlow270)
            {
                tRotation = enEdRotation.ir270;
            }
            // 
            int tFreeRotation = fLastFreeRotation;
            //
            double tFreeRotationAsDouble;
            // Free rotation is accepted only from 0 to 360. For example, "45.5" becomes 45500,
            // while "400" or unparsable text keeps fLastFreeRotation.
            if (Double.TryParse(edtFreeRotation.Text, out tFreeRotationAsDouble))
            {
                if ((tFreeRotationAsDouble >= 0.0) && (tFreeRotationAsDouble <= 360.0))
                {
                    tFreeRotation = (int)Math.Round(tFreeRotationAsDouble * 1000.0);
                }
            }
            // 
            int tFrameWidth = (int)Math.Round(edtFrameWidth.Value * 1000.0);
            //
            int tColumnCount = fLastColumnCount;
            // If no column radio button is checked, the last column count is kept.
            if (rbtCol1.IsChecked == true)
            {
                tColumnCount = 1;
            }
            else if (rbtCol2.IsChecked == true)
            {
                tColumnCount = 2;
            }
            else if (rbtCol3.IsChecked == true)
            {
                tColumnCount = 3;
            }
            //
            bool tWholeLinesOnly = fLastWholeLinesOnly;
            // 
            if ((tVerticalAlign == enEdTextBoxVerticalAlign.vaTop) && (tColumnCount == 1) && (chkWholeLinesOnly.IsEnabled))
            {
                tWholeLinesOnly = chkWholeLinesOnly.IsChecked.Value;
            }
            //
            int tColumnGap = (int)Math.Round(edtColumnGap.Value * 1000.0);
            //
            int tPaddingLeft = (int)Math.Round(edtPaddingLeft.Value * 1000.0);
            int tPaddingTop = (int)Math.Round(edtPaddingTop.Value * 1000.0);
            int tPaddingRight = (int)Math.Round(edtPaddingRight.Value * 1000.0);
            int tPaddingBottom = (int)Math.Round(edtPaddingBottom.Value * 1000.0);
            //
            int tXPos = fLastLeft;
            double tXPosAsDouble;
            if (Double.TryParse(edtLeft.Text, out tXPosAsDouble))
            {
                if ((tXPosAsDouble >= -1000) && (tXPosAsDouble <= 10000))
                {
                    tXPos = (int)Math.Round(tXPosAsDouble * 1000.0);
                }
            }
            // 
            int tYPos = fLastTop;
            double tYPosAsDouble;
            if (Double.TryParse(edtTop.Text, out tYPosAsDouble))
            {
                if ((tYPosAsDouble >= -1000) && (tYPosAsDouble <= 10000))
                {
                    tYPos = (int)Math.Round(tYPosAsDouble * 1000.0);
                }
            }
            // 
            int tWidth = fLastWidth;
            double tWidthAsDouble;
            if (Double.TryParse(edtWidth.Text, out tWidthAsDouble))
            {
                if ((tWidthAsDouble >= 0) && (tWidthAsDouble <= 10000))
                {
                    tWidth = (int)Math.Round(tWidthAsDouble * 1000.0);
                }
            }
            // 
            int tHeight = fLastHeight;
            double tHeightAsDouble;
            if (Double.TryParse(edtHeight.Text, out tHeightAsDouble))
            {
                if ((tHeightAsDouble >= 0) && (tHeightAsDouble <= 10000))
                {
                    tHeight = (int)Math.Round(tHeightAsDouble * 1000.0);
                }
            }
            // 
            Setup(tXPos,
                  tYPos,
                  tHeight,
                  tWidth,
                  tPaddingLeft, tPaddingTop, tPaddingRight, tPaddingBottom,
                  tColumnCount,
                  tColumnGap,
                  tVerticalAlign,
                  tFreeRotation,
                  tRotation,
                  tFrameWidth, FrameColorDirect, BackgroundColorDirect,
                  tWholeLinesOnly);
        }

        /// <summary>
        /// Runs after the caller's Setup has filled the fLast fields, so the snapshot taken here
        /// holds the opening values. Clearing fLockLoaded first means that any later Setup call
        /// writes to the element.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            fLockLoaded = false;
            fOriginalWholeLinesOnly = fLastWholeLinesOnly;
            fOriginalVerticalAlign = fLastVerticalAlign;
            fOriginalFreeRotation = fLastFreeRotation;
            fOriginalRotation = fLastRotation;
            fOriginalFrameWidth = fLastFrameWidth;
            fOriginalFrameColorDirect = fLastFrameColorDirect;
            fOriginalColorDirect = fLastColorDirect;
            fOriginalColumnCount = fLastColumnCount;
            fOriginalColumnGap = fLastColumnGap;
            fOriginalPaddingLeft = fLastPaddingLeft;
            fOriginalPaddingRight = fLastPaddingRight;
            fOriginalPaddingTop = fLastPaddingTop;
            fOriginalPaddingBottom = fLastPaddingBottom;
            fOriginalLeft = fLastLeft;
            fOriginalTop = fLastTop;
            fOriginalWidth = fLastWidth;
            fOriginalHeight = fLastHeight;
            //
            btnBackColor.ContextMenu = SwatchMenuItem.CreateContextMenu(BackSwatchClick, BackSwatchColorPickerClick, InitBackColors);
            btnBackColor.ContextMenu.Closed += new RoutedEventHandler(btnBackColor_ContextMenuClosed);
            //
            btnFrameColor.ContextMenu = SwatchMenuItem.CreateContextMenu(FrameSwatchClick, FrameSwatchColorPickerClick, InitFrameColors);
            btnFrameColor.ContextMenu.Closed += new RoutedEventHandler(btnFrameColor_ContextMenuClosed);
        }

        //-------------------
        // Padding
        //-------------------
        private bool fLockPadding = false;

        /// <summary>
        /// Copies the left padding into all four sides and previews the result. It then saves the
        /// top field's minimum and lowers it to 0 so that btnLockPadding_Unchecked can restore it.
        /// </summary>
        private void btnLockPadding_Checked(object sender, RoutedEventArgs e)
        {
            spinEdit_ValueChanged_Padding(edtPaddingLeft);
            //
            // Special case: When conintuous rectangular block-mode is used,
            // setting the values is allowed but will have no influence.
            // Obviously the primary property to set is then the top margin,
            // not any left padding. However when synchronized (which is also
            // the default at start of the dialog), the user would see that
            // values apparently get lost. Therefore, allow such a situation,
            // just to prevent value controls to produce an error.
            fTopMinValue = edtPaddingTop.MinValue;
            edtPaddingTop.MinValue = 0;
        }

        /// <summary>
        /// Depends on btnLockPadding_Checked having stored fTopMinValue. If it has not run, the
        /// default of 0.0 is restored.
        /// </summary>
        private void btnLockPadding_Unchecked(object sender, RoutedEventArgs e)
        {
            // Restore control limits.
            edtPaddingTop.MinValue = fTopMinValue;
        }

        /// <summary>
        /// Holds the top padding minimum while the padding lock is on.
        /// </summary>
        private double fTopMinValue = 0.0;

        /// <summary>
        /// When the lock is on, all four sides take aSpinEdit's value. fLockPadding makes any
        /// re-entrant call return at once, so only one preview runs at the end. For example,
        /// setting right to 2.0 gives 2.0 on all four sides and a single PreviewChanges call.
        /// </summary>
        private void spinEdit_ValueChanged_Padding(SpinEdit aSpinEdit)
        {
            if (fLockPadding)
            {
                return;
            }
            //
            if (btnLockPadding.IsChecked == true)
            {
                fLockPadding = true;
                try
                {
                    double tValue = aSpinEdit.Value;
                    //
                    edtPaddingLeft.Value = tValue;
                    edtPaddingTop.Value = tValue;
                    edtPaddingRight.Value = tValue;
                    edtPaddingBottom.Value = tValue;
                }
                finally
                {
                    fLockPadding = false;
                }
            }
            spinEdit_ValueChanged(aSpinEdit);
        }

        /// <summary>
        /// Ignores changes before the window has loaded and changes caused by Setup's own writes.
        /// Otherwise it runs one preview with the guard set, and the finally block clears the guard
        /// even if the preview throws.
        /// </summary>
        private void spinEdit_ValueChanged(SpinEdit aSpinEdit)
        {
            if (fLockChanged || fLockLoaded)
            {
                return;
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

        //-------------------
        // Controls common
        //-------------------

        private void common_CheckedUnChecked(object sender, RoutedEventArgs e)
        {
            // Same guard pattern as spinEdit_ValueChanged, used for the checkbox and the radio
            // buttons.
            if (fLockChanged || fLockLoaded)
            {
                return;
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
        /// Same guard pattern for text fields. Because SetValue leaves text that is already equal
        /// to the value untouched, typing is not overwritten mid-edit.
        /// </summary>
        private void common_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (fLockChanged || fLockLoaded)
            {
                return;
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
        /// Same guard pattern for the vertical alignment and text flow combo boxes.
        /// </summary>
        private void common_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (fLockChanged || fLockLoaded)
            {
                return;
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
        /// Setup is called with the originals while fLockLoaded is false, so the element itself is
        /// reset, not only the controls. Holding fLockChanged stops the resulting control events
        /// from previewing again.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Ensure to undo any live preview.
            fLockChanged = true;
            try
            {
                Setup(fOriginalLeft,
                      fOriginalTop,
                      fOriginalHeight, fOriginalWidth,
                      fOriginalPaddingLeft, fOriginalPaddingTop, fOriginalPaddingRight, fOriginalPaddingBottom,
                      fOriginalColumnCount,
                      fOriginalColumnGap,
                      fOriginalVerticalAlign,
                      fOriginalFreeRotation,
                      fOriginalRotation,
                      fOriginalFrameWidth, fOriginalFrameColorDirect, fOriginalColorDirect,
                      fOriginalWholeLinesOnly);
            }
            finally
            {
                fLockChanged = false;
            }
            DialogResult = false;
        }

        /// <summary>
        /// No write is needed here, because every preview has already applied its values to the
        /// element.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        //-------------------
        // Frame color handling
        //-------------------
        //
        public Color FrameColorValue;

        /// <summary>
        /// Null means no direct frame color has been chosen.
        /// </summary>
        private Nullable<Color> FrameColorDirect = default(Nullable<Color>);

        /// <summary>
        /// Returns the direct color when one is set and otherwise FrameColorValue. It is used for
        /// the swatch fill and as the picker's starting color.
        /// </summary>
        public Color FrameColor
        {
            get
            {
                if (FrameColorDirect.HasValue)
                {
                    return FrameColorDirect.Value;
                }
                return this.FrameColorValue;
            }
        }
        //
        private void FrameColor_LivePreview(Color aNewValue)
        {
            // Called by the color picker while it is open. Repeated identical colors are skipped,
            // so an unchanged color causes no extra redraw.
            if (FrameColorDirect.HasValue)
            {
                if (aNewValue == FrameColorDirect.Value)
                {
                    return;
                }
            }
            FrameColorDirect = aNewValue;
            //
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
        /// A visible frame color with a width of 0 would draw nothing. For example, a color with A
        /// = 255 and width 0 sets the field to 3, which PreviewChanges turns into 3000. A fully
        /// transparent color leaves the width at 0. Callers run this before PreviewChanges and with
        /// fLockChanged set, so the new width is part of the same preview.
        /// </summary>
        private void CorrectFrameWidth()
        {
            // Whenever a foreground color is set, the line width also needs
            // to be set to a positive value that is quite noticeable.
            if (!FrameColorDirect.HasValue)
            {
                // No change in foreground color. So do not have to check the width.
                return;
            }
            if (edtFrameWidth.Value == 0)
            {
                if (FrameColorDirect.Value.A != 0)
                {
                    // Element is NOT invisible, besides there will be
                    // no stroke shown, wheras a stroke color is selected.
                    edtFrameWidth.Value = 3;
                }
            }
        }

        /// <summary>
        /// Only acts on menu items whose Tag is a SwatchColorInfo; other senders are ignored.
        /// </summary>
        public void FrameSwatchClick(object sender, RoutedEventArgs e)
        {
            MenuItem tItem = sender as MenuItem;
            if ((tItem != null) && (tItem.Tag != null) && (tItem.Tag is SwatchColorInfo))
            {
                SwatchColorInfo tSwatchColorInfo = (SwatchColorInfo)tItem.Tag;
                //
                FrameColorDirect = tSwatchColorInfo.Color;
                //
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

        /// <summary>
        /// Live previews can change FrameColorDirect while the picker is open. If the picker is
        /// cancelled, the previous value is restored, and a final preview then redraws the element
        /// with whichever color is kept.
        /// </summary>
        public void FrameSwatchColorPickerClick(object sender, RoutedEventArgs e)
        {
            wfmColorPicker tColorPicker = new wfmColorPicker(
                FrameColor,
                this.DesignColorCollection,
                this.PublicationDefaultValues);
            tColorPicker.OnLivePreview = new wfmColorPicker.ColorChangedEventHandler(FrameColor_LivePreview);
            tColorPicker.Owner = this;
            //
            Color? tPrevValue = FrameColorDirect;
            //
            if (tColorPicker.ShowDialog() == true)
            {
                FrameColorDirect = tColorPicker.SelectedColor;
            }
            else
            {
                FrameColorDirect = tPrevValue;
            }
            //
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
        /// Fills the menu each time it is prepared, with the current frame color and the optional
        /// design colors.
        /// </summary>
        public void InitFrameColors(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is ContextMenu)
            {
                // PublicationDefaultValues is optional, so its colours are only taken when it is set.
                SwatchMenuItem.FillColors((ContextMenu)sender, //
                    FrameColor, //
                    DesignColorCollection,
                    PublicationDefaultValues != null ? PublicationDefaultValues.GetColors() : null);
            }
        }

        /// <summary>
        /// The toggle button opens its context menu directly below itself.
        /// </summary>
        private void btnFrameColor_Checked(object sender, RoutedEventArgs e)
        {
            if (btnFrameColor.ContextMenu != null)
            {
                btnFrameColor.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                btnFrameColor.ContextMenu.PlacementTarget = btnFrameColor;
                btnFrameColor.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Unchecking here lets the next click check the button again and reopen the menu.
        /// </summary>
        private void btnFrameColor_ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            btnFrameColor.IsChecked = false;
        }

        //-------------------
        // Background color handling
        //-------------------
        //
        public Color BackgroundColorValue;

        /// <summary>
        /// Null means no direct background color has been chosen.
        /// </summary>
        private Nullable<Color> BackgroundColorDirect = default(Nullable<Color>);

        /// <summary>
        /// Returns the direct color when one is set and otherwise BackgroundColorValue.
        /// </summary>
        public System.Windows.Media.Color BackgroundColor
        {
            get
            {
                if (BackgroundColorDirect.HasValue)
                {
                    return BackgroundColorDirect.Value;
                }
                return this.BackgroundColorValue;
            }
        }

        //
        private void BackgroundColor_LivePreview(Color aNewValue)
        {
            // Picker callback for the background; identical colors are skipped, just as for the
            // frame.
            if (BackgroundColorDirect.HasValue)
            {
                if (aNewValue == BackgroundColorDirect.Value)
                {
                    return;
                }
            }
            BackgroundColorDirect = aNewValue;
            //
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
        /// Unlike the frame swatch, this does not adjust the frame width.
        /// </summary>
        public void BackSwatchClick(object sender, RoutedEventArgs e)
        {
            MenuItem tItem = sender as MenuItem;
            if ((tItem != null) && (tItem.Tag != null) && (tItem.Tag is SwatchColorInfo))
            {
                SwatchColorInfo tSwatchColorInfo = (SwatchColorInfo)tItem.Tag;
                //
                BackgroundColorDirect = tSwatchColorInfo.Color;
                //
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
        /// Same restore-then-preview sequence as the frame picker, applied to
        /// BackgroundColorDirect.
        /// </summary>
        public void BackSwatchColorPickerClick(object sender, RoutedEventArgs e)
        {
            wfmColorPicker tColorPicker = new wfmColorPicker(
                BackgroundColor,
                this.DesignColorCollection,
                this.PublicationDefaultValues);
            tColorPicker.OnLivePreview = new wfmColorPicker.ColorChangedEventHandler(BackgroundColor_LivePreview);
            tColorPicker.Owner = this;
            //
            Color? tPrevValue = BackgroundColorDirect;
            //
            if (tColorPicker.ShowDialog() == true)
            {
                BackgroundColorDirect = tColorPicker.SelectedColor;
            }
            else
            {
                BackgroundColorDirect = tPrevValue;
            }
            //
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
        /// PublicationDefaultValues is optional, so its colors are only passed when it is set.
        /// </summary>
        public void InitBackColors(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is ContextMenu)
            {
                SwatchMenuItem.FillColors((ContextMenu)sender, //
                    BackgroundColor, //
                    DesignColorCollection,
                    PublicationDefaultValues != null ? PublicationDefaultValues.GetColors() : null);
            }
        }

        /// <summary>
        /// Opens the background swatch menu below the button.
        /// </summary>
        private void btnBackColor_Checked(object sender, RoutedEventArgs e)
        {
            if (btnBackColor.ContextMenu != null)
            {
                btnBackColor.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                btnBackColor.ContextMenu.PlacementTarget = btnBackColor;
                btnBackColor.ContextMenu.IsOpen = true;
            }
        }

        private void btnBackColor_ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            // Resets the toggle so that the next click opens the menu again.
            btnBackColor.IsChecked = false;
        }
    }
}
