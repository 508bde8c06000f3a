/*
 * Edits the text indent, padding and background colour of the paragraphs in a RichTextBox
 * selection, and previews each edit live in the editor. The caller sets rtfEditor, Selection and
 * the colour fields, then calls Setup with the current values before the window loads; Loaded
 * saves those values as the originals and turns on previewing. Spin, text and colour changes all
 * go through PreviewChanges, which builds nullable values and passes them to Setup. Setup undoes
 * the previous preview and applies the new one as a single change block, so only one preview sits
 * on the editor's undo stack. Cancel reapplies the originals, and OK keeps the last preview.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Zendavio.BrimeRel;
using Zendavio.Phobo.DesignerWpf.ColorPicker;
using Zendavio.Common;
using Zendavio.Common.WPF;
using ZendavioNumericUtils = Zendavio.Common.NumericUtils; 

namespace Zendavio.Phobo.DesignerWpf.PropertyEditors
{
    /// <summary>
    /// Interaction logic for wfmParagraphProperties.xaml
    /// </summary>
    public partial class wfmParagraphProperties : RWindow
    {
        /// <summary>
        /// Editor whose undo stack holds the previews; Setup calls Undo on it to drop the previous
        /// preview.
        /// </summary>
        public RichTextBox rtfEditor;
        /// <summary>
        /// Range whose paragraphs receive the previewed indent, padding and background.
        /// </summary>
        public TextRange Selection;

        /// <summary>
        /// Passed to the colour picker and the swatch menu; PublicationDefaultValues must be
        /// non-null when the swatch menu is filled, because GetColors is called on it.
        /// </summary>
        public Collection<Color?> DesignColorCollection;
        public PublicationDefaults PublicationDefaultValues;

        /// <summary>
        /// True after a Setup call applied at least one value, so the next Setup first undoes that
        /// one change block.
        /// </summary>
        public bool HasPreviewRedo;

        #region Private Fields

        /// <summary>
        /// Starts true so that Setup calls made before Loaded only fill the controls and never
        /// touch the editor.
        /// </summary>
        private bool fLockLoaded = true;
        /// <summary>
        /// Guards against re-entry, because Setup assigns control values that raise change events,
        /// which would otherwise call PreviewChanges again.
        /// </summary>
        private bool fLockChanged;

        /// <summary>
        /// Values saved at Loaded; Cancel restores them, and PreviewChanges checks them to decide
        /// whether a zero means "clear" or "leave unset".
        /// </summary>
        private double? fOriginalTextIndent;
        private Thickness? fOriginalPadding;
        private Color? fOriginalBackColor;
        /// <summary>
        /// Values from the latest Setup call; Loaded copies these into the originals.
        /// </summary>
        private double? fLastTextIndent;
        private Thickness? fLastPadding;
        private Color? fLastBackColor;
        /// <summary>
        /// Set while the padding sync writes all four sides, so each write does not start the sync
        /// again.
        /// </summary>
        private bool fLockPadding;
        /// <summary>
        /// Top minimum saved while the padding lock is on, restored on uncheck.
        /// </summary>
        private double fTopMinValue;
        #endregion Private Fields

        #region Construction

        public wfmParagraphProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rewrites the box only when its text does not already parse to nearly the same value.
        /// Writing it anyway would raise TextChanged for no change. Formatting with "0.00#" gives
        /// 1.5 as "1.50" and 1.23456 as "1.235".
        /// </summary>
        private void SetValue(System.Windows.Controls.TextBox aTextBox, double aValue)
        {
            double b;
            if (Double.TryParse(aTextBox.Text, out b) && ZendavioNumericUtils.IsNearlyEqual(b, aValue))
                return;
            string c = aValue.ToString("0.00#");
            aTextBox.Text = c;

        }

        public void Setup(double? aTextIndent, Thickness? aPadding, Color? aBackColor)
        {
            // Stored before the lock check, so calls made before Loaded still set what Loaded
            // records as the originals.
            fLastTextIndent = aTextIndent;
            fLastPadding = aPadding;
            fLastBackColor = aBackColor;

            // A null indent or padding shows as 0 in the controls; PreviewChanges maps such zeros
            // back to null.
            if (!aTextIndent.HasValue)
                edtTextIndent.Value = 0;
            else
                edtTextIndent.Value = aTextIndent.Value;

            if (!aPadding.HasValue)
            {
                edtPaddingLeft.Value = 0;
                edtPaddingTop.Value = 0;
                edtPaddingRight.Value = 0;
                edtPaddingBottom.Value = 0;
            }
            else
            {
                edtPaddingLeft.Value = aPadding.Value.Left;
                edtPaddingTop.Value = aPadding.Value.Top;
                edtPaddingRight.Value = aPadding.Value.Right;
                edtPaddingBottom.Value = aPadding.Value.Bottom;
            }

            BackgroundColor = aBackColor;

            if (!aBackColor.HasValue)
                rctBackColor.Fill = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            else
                rctBackColor.Fill = new SolidColorBrush(BackgroundColor.Value);

            // Before Loaded, only the controls are updated.
            if (fLockLoaded)
                return;

            // Removes the previous preview so that previews do not pile up on the editor's undo
            // stack.
            if (HasPreviewRedo)
            {
                rtfEditor.Undo();
                HasPreviewRedo = false;
            }

            // Groups all property writes into one undo unit, so a single Undo in the next call
            // reverts the whole preview.
            using (rtfEditor.DeclareChangeBlock())
            {
                if (aTextIndent.HasValue)
                    Selection.ApplyPropertyValue(Paragraph.TextIndentProperty, aTextIndent);

                if (aPadding.HasValue)
                    Selection.ApplyPropertyValue(Block.PaddingProperty, aPadding);

                if (aBackColor.HasValue)
                {
                    SolidColorBrush c = new SolidColorBrush(aBackColor.Value);

                    // Walks from the selection start: inside a paragraph, it paints that paragraph
                    // and jumps to its end, so each paragraph is painted once; otherwise it steps
                    // to the next context position. The walk stops on null or when it leaves the
                    // selection.
                    TextPointer d = Selection.Start;
                    while (d != null && Selection.Contains(d))
                    {
                        if (d.Paragraph != null)
                        {
                            d.Paragraph.Background = c;
                            d = d.Paragraph.ElementEnd;
                        }
                        else
                            d = d.GetNextContextPosition(LogicalDirection.Forward);
                    }
                }

                // Stays false when nothing was applied, so the next call does not undo an edit
                // this dialog never made.
                HasPreviewRedo = aTextIndent.HasValue || aPadding.HasValue || aBackColor.HasValue;
            }
        }

        private void PreviewChanges()
        {
            double? aTextIndent = fLastTextIndent;
            // A value of 0 becomes null when the paragraphs had no indent at Loaded, and Setup
            // applies only values that have one. A zero indent is therefore written only when
            // there is an indent to clear.
            if (edtTextIndent.Value == 0 && !fOriginalTextIndent.HasValue)
                aTextIndent = null;
            else
                aTextIndent = edtTextIndent.Value;

            Thickness? aPadding = fLastPadding;
            // Padding is dropped only when all four sides are 0 and the paragraphs had no padding
            // at Loaded. Otherwise, all four are applied.
            if (edtPaddingLeft.Value == 0 && edtPaddingTop.Value == 0 &&
                edtPaddingRight.Value == 0 && edtPaddingBottom.Value == 0 &&
                !fOriginalPadding.HasValue)
                aPadding = null;
            else
                aPadding = new Thickness(edtPaddingLeft.Value, edtPaddingTop.Value,
                    edtPaddingRight.Value, edtPaddingBottom.Value);

            // Background passes through unchanged; a null colour applies no background at all.
            Setup(aTextIndent, aPadding, BackgroundColor);
        }

        private void wfrmParagraphProperties_Loaded(object sender, RoutedEventArgs e)
        {
            // Turned off first, so previews work from here on.
            fLockLoaded = false;

            // Snapshots whatever the last Setup call supplied; Setup must therefore run before the
            // window loads.
            fOriginalTextIndent = fLastTextIndent;
            fOriginalPadding = fLastPadding;
            fOriginalBackColor = fLastBackColor;

            // Builds the swatch menu with handlers for picking a swatch, opening the full picker
            // and filling the menu with colours.
            btnBackColor.ContextMenu = SwatchMenuItem.CreateContextMenu(
                BackSwatchClick,
                BackSwatchColorPickerClick,
                InitBackColors
            );
            // Unchecks the toggle button when the menu closes, so the next click checks it and
            // opens the menu again.
            btnBackColor.ContextMenu.Closed += new RoutedEventHandler(btnBackColor_ContextMenuClosed);
        }

        private void btnLockPadding_Checked(object sender, RoutedEventArgs e)
        {
            // Makes all four sides match the left side at once when the lock is switched on.
            spinEdit_ValueChanged_Padding(edtPaddingLeft);

            fTopMinValue = edtPaddingTop.MinValue;
            edtPaddingTop.MinValue = 0;
        }

        private void btnLockPadding_Unchecked(object sender, RoutedEventArgs e)
        {
            edtPaddingTop.MinValue = fTopMinValue;
        }

        /// <summary>
        /// When the lock is on, copies the changed side's value to all four sides, then previews
        /// once. For example, Top set to 4 gives a padding of 4,4,4,4.
        /// </summary>
        private void spinEdit_ValueChanged_Padding(SpinEdit aSpinEdit)
        {
            if (fLockPadding)
                return;

            if (btnLockPadding.IsChecked == true)
            {
                fLockPadding = true;
                try
                {
                    double c = aSpinEdit.Value;

                    edtPaddingLeft.Value = c;
                    edtPaddingTop.Value = c;
                    edtPaddingRight.Value = c;
                    edtPaddingBottom.Value = c;
                }
                finally
                {
                    fLockPadding = false;
                }
            }

            spinEdit_ValueChanged(aSpinEdit);
        }

        private void spinEdit_ValueChanged(SpinEdit aSpinEdit)
        {
            // Ignored before Loaded and while a preview or restore is already writing the
            // controls.
            if (fLockChanged || fLockLoaded)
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

        private void common_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (fLockChanged || fLockLoaded)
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
        /// The last preview is already in the editor, so confirming only closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setup undoes the last preview and reapplies the originals that have values; the lock
            // stops the control updates from starting a new preview.
            fLockChanged = true;
            try
            {
                Setup(fOriginalTextIndent, fOriginalPadding, fOriginalBackColor);
            }
            finally
            {
                fLockChanged = false;
            }

            DialogResult = false;
        }

        #endregion

        /// <summary>
        /// Null means no background is applied; the button swatch then shows transparent.
        /// </summary>
        private Color? BackgroundColor = null;
        
        /// <summary>
        /// Previews the color chosen in the color picker.
        /// </summary>
        /// <param name="aNewValue">New Color Value.</param>
        private void BackgroundColor_LivePreview(Color aNewValue)
        {
            // Skips a colour equal to the current one, which avoids an undo and reapply that would
            // change nothing.
            if (BackgroundColor.HasValue)
            {
                Color c = aNewValue;
                if (c == BackgroundColor)
                    return;
            }

            BackgroundColor = aNewValue;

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
        /// A color swatch was chosen from the menu.
        /// </summary>
        public void BackSwatchClick(object sender, RoutedEventArgs e)
        {
            // Only menu items whose Tag is a SwatchColorInfo are handled; other senders are
            // ignored.
            if ((sender is MenuItem) && ((sender as MenuItem).Tag != null) && ((sender as MenuItem).Tag is SwatchColorInfo))
            {
                SwatchColorInfo c = (SwatchColorInfo)(sender as MenuItem).Tag;

                BackgroundColor = c.Color;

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
        /// Opens the color picker for the background color.
        /// </summary>
        public void BackSwatchColorPickerClick(Object sender, RoutedEventArgs e)
        {
            Color a;
            // With no colour set, the picker starts from transparent.
            if (!BackgroundColor.HasValue)
                a = System.Windows.Media.Colors.Transparent;
            else
                a = BackgroundColor.Value;

            wfmColorPicker b = new wfmColorPicker(a, DesignColorCollection, PublicationDefaultValues);
            b.OnLivePreview = BackgroundColor_LivePreview;
            b.Owner = this;

            // Saved because live previews overwrite BackgroundColor; if the picker is cancelled,
            // this value is restored.
            Color? c = BackgroundColor;
            if (b.ShowDialog() == true)
            {
                BackgroundColor = b.SelectedColor;
            }
            else
                BackgroundColor = c;

            // Runs in both cases so that the editor shows the final or restored colour in place of
            // the last live preview.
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

        public void InitBackColors(object sender, RoutedEventArgs e)
        {
            // Fills the menu with the design and publication colours, marking the current colour,
            // or transparent when none is set.
            if (sender != null && sender is ContextMenu)
            {
                Color a;
                if (!BackgroundColor.HasValue)
                    a = System.Windows.Media.Colors.Transparent;
                else
                    a = BackgroundColor.Value;
                SwatchMenuItem.FillColors(sender as ContextMenu, a, DesignColorCollection,
                    PublicationDefaultValues.GetColors());
            }
        }

        /// <summary>
        /// Opens the swatch menu right below the button while the toggle is checked.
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

        private void btnBackColor_ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            btnBackColor.IsChecked = false;
        }
    }
}
