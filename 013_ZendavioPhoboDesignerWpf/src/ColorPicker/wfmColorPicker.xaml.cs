/*
 * Runs a color-picking dialog in which a picker control, an alpha slider, ARGB and hex text boxes
 * and three rows of swatch radio buttons all edit one shared color. Each input handler builds a
 * new color and assigns SelectedColor, whose setter rewrites the other inputs and then raises the
 * live preview callback. The updateLock flags stop the rewritten controls from feeding that change
 * back into the setter. The constructor must build the swatch rows before filling them, because
 * filling reads the SwatchColorInfo stored on each button. Adding a color writes the user row back
 * into the PublicationDefaults and saves it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo.DesignerWpf.ColorPicker
{
    /// <summary>
    /// Interaction logic for wfmColorPicker.xaml
    /// </summary>
    public partial class wfmColorPicker : Zendavio.Common.WPF.RWindow
    {
        /// <summary>
        /// True while the SelectedColor setter writes the ARGB and hex text boxes, so their
        /// TextChanged handlers return at once instead of calling the setter again.
        /// </summary>
        private bool updateLock_SetMaster = false;
        /// <summary>
        /// Kept after construction so btnAddColor_Click can store and save the user swatch row.
        /// </summary>
        private Zendavio.BrimeRel.PublicationDefaults fDefaults;
        /// <summary>
        /// Flag to let you know if the selected color has changed
        /// </summary>
        private bool fSelectedColorChanged;
        /// <summary>
        /// Currently selected color
        /// </summary>
        private Color fSelectedColor;
        /// <summary>
        /// Called by the SelectedColor setter with the new color after every change, unless
        /// fLivePreviewDisabled is set.
        /// </summary>
        public ColorChangedEventHandler OnLivePreview { get; set; }
        /// <summary>
        /// Flag that disables the preview
        /// </summary>
        private bool fLivePreviewDisabled;
        public delegate void ColorChangedEventHandler(Color aNewValue);

        /// <summary>
        /// Construct the control
        /// </summary>
        public wfmColorPicker(Color aStartingColor, Collection<Color?> aDesignColors, PublicationDefaults aDefaults)
        {
            InitializeComponent();

            //Prevent the firing of the change event if something gets selected inside this code
            fLivePreviewDisabled = true;
            // The finally block turns live preview back on even if setup throws, so later edits
            // still reach OnLivePreview.
            try
            {
                ucoColorPicker.InitColor(aStartingColor);
                SelectedColor = aStartingColor;
                ((SolidColorBrush)rctOldColor.Fill).Color = aStartingColor;

                // Rows sit at y 20, 55 and 90, and FillColors later tells them apart by the line
                // type stored in each button's Tag, not by position.
                this.GenerateColorLine(canSwatch, 2, 20, SwatchColorInfo.ColorLineType.Standard);
                this.GenerateColorLine(canSwatch, 2, 55, SwatchColorInfo.ColorLineType.Design);
                this.GenerateColorLine(canSwatch, 2, 90, SwatchColorInfo.ColorLineType.User);

                fDefaults = aDefaults;
                // Checking a matching swatch here raises Swatch_RadioChecked, which assigns
                // SelectedColor again; live preview is still disabled at this point, so that
                // assignment does not reach OnLivePreview.
                this.FillColors(aStartingColor, aDesignColors, fDefaults.GetColors());
                // Reset after FillColors, because each setter call above, including those from
                // checked swatches, sets the flag to true.
                fSelectedColorChanged = false;
            }
            finally
            {
                fLivePreviewDisabled = false;
            }
        }

        
        #region Properties
        /// <summary>
        /// Gets or sets the selected color
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return fSelectedColor;
            }
            set
            {
                // Any assignment marks the color as changed, even one that repeats the current
                // value, so btnOK_Click reports a change once the setter has run after
                // construction.
                fSelectedColor = value;
                fSelectedColorChanged = true;
                ((SolidColorBrush)rctNewColor.Fill).Color = fSelectedColor;

                ucoColorPicker.RGBColor = fSelectedColor;

                updateLock_SetMaster = true;
                try
                {
                    edtAValue.Text = fSelectedColor.A.ToString();
                    edtRValue.Text = fSelectedColor.R.ToString();
                    edtGValue.Text = fSelectedColor.G.ToString();
                    edtBValue.Text = fSelectedColor.B.ToString();

                    // While the hex box itself drives a valid update, its text is left alone so
                    // the user's typing is not overwritten; invalid hex text is replaced by the
                    // current color's hex.
                    if (!updateLock_HexValueUpdating)
                    {
                        edtHexValue.Text = this.RGBColorToString(fSelectedColor);
                    }
                    // When the slider drives the update it already holds the value; otherwise this
                    // assignment raises sliAlpha_ValueChanged, which finds the alpha unchanged and
                    // does nothing.
                    if (!updateLock_AlphaSliderUpdating)
                    {
                        sliAlpha.Value = (double)(fSelectedColor.A);
                    }
                }
                finally
                {
                    updateLock_SetMaster = false;
                }
                if (!fLivePreviewDisabled && OnLivePreview != null)
                {
                    OnLivePreview.Invoke(this.SelectedColor);
                }
            }
        }
        #endregion

        #region Window Events
        /// <summary>
        /// OK button under the preview image
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is true only if SelectedColor was assigned after construction; pressing
            // OK with no edit gives false, the same as Cancel.
            this.DialogResult = fSelectedColorChanged;
            this.Hide();
        }

        /// <summary>
        /// Cancel button under the preview image
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// A, R, G or B value text has changed.
        /// Operates on 1 single control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ARGBValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores text written by the SelectedColor setter, which would otherwise recurse back
            // into the setter.
            if (updateLock_SetMaster)
            {
                return;
            }

            TextBox lTextbox = sender as TextBox;
            if (lTextbox == null)
            {
                return;
            }

            // Starts from the channel's current value, so text that does not parse or falls
            // outside 0 to 255 keeps the old value.
            int lCurrentValue = 0;
            int lNewValue;
            Color lNewColor;

            if (lTextbox == edtAValue)
            {
                lCurrentValue = (int)SelectedColor.A;
            }
            else if (lTextbox == edtRValue)
            {
                lCurrentValue = (int)SelectedColor.R;
            }
            else if (lTextbox == edtGValue)
            {
                lCurrentValue = (int)SelectedColor.G;
            }
            else if (lTextbox == edtBValue)
            {
                lCurrentValue = (int)SelectedColor.B;
            }

            if (int.TryParse(lTextbox.Text, out lNewValue)
                && lNewValue >= 0
                && lNewValue <= 255)
            {
                lCurrentValue = lNewValue;
            }

            // Color is a struct, so this is a copy; only the channel that belongs to the sender is
            // changed before it is assigned back.
            lNewColor = SelectedColor;

            if (lTextbox == edtAValue)
            {
                lNewColor.A = (byte)lCurrentValue;
            }
            if (lTextbox == edtRValue)
            {
                lNewColor.R = (byte)lCurrentValue;
            }
            if (lTextbox == edtGValue)
            {
                lNewColor.G = (byte)lCurrentValue;
            }
            if (lTextbox == edtBValue)
            {
                lNewColor.B = (byte)lCurrentValue;
            }

            // The setter rewrites every box, so rejected text is reset. For example, typing 300
            // into R while R is 10 puts 10 back in the box.
            SelectedColor = lNewColor;
        }

        /// <summary>
        /// Hexadecimal value text has changed
        /// Operates on 1 single control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HexValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (updateLock_SetMaster)
            {
                return;
            }

            // On invalid text lNewColor stays the current color, and the hex lock stays off, so
            // the setter rewrites the hex box with the current value.
            bool lInvalidColor = true;
            Color lNewColor = this.SelectedColor;
            Color lTargetColor;
            // Only the RGB channels are copied, because the hex form carries no alpha and the
            // current alpha must be kept.
            if (this.StringToRGBColor(edtHexValue.Text, out lTargetColor))
            {
                lNewColor.R = lTargetColor.R;
                lNewColor.G = lTargetColor.G;
                lNewColor.B = lTargetColor.B;
                lInvalidColor = false;
            }

            updateLock_HexValueUpdating = !lInvalidColor;
            try
            {
                this.SelectedColor = lNewColor;
            }
            finally
            {
                updateLock_HexValueUpdating = false;
            }
        }

        /// <summary>
        /// Takes an hexadecimal string and translates it into a Color struct
        /// </summary>
        /// <param name="aValue">Must be of the form rrggbb where r, g and b are hexadecimal values for red, green and blue</param>
        /// <param name="aColor"></param>
        /// <returns></returns>
        public bool StringToRGBColor(string aValue, out Color aColor)
        {
            aColor = Colors.Transparent;

            int lIntValue;
            // AllowHexSpecifier takes bare hex digits only, with no leading # or 0x. Short input
            // is read as a number, so "FF" becomes 0x0000FF.
            if (!int.TryParse(aValue, System.Globalization.NumberStyles.AllowHexSpecifier, null, out lIntValue))
            {
                return false;
            }

            // Rejects anything above six hex digits. Eight digits such as FFFFFFFF parse to a
            // negative int, and the < 0 test rejects those too.
            if (lIntValue < 0 || lIntValue > 16777215)
            {
                return false;
            }

            byte lR;
            byte lG;
            byte lB;

            // Example: 1A2B3C gives B = 0x3C from the low byte, G = 0x2B from the masked middle
            // byte and R = 0x1A from the top byte.
            lB = (byte)(lIntValue & 255);
            lG = (byte)((lIntValue & 65280) >> 8);
            lR = (byte)(lIntValue >> 16);
            // FromRgb yields an opaque color; callers that need to keep alpha copy only R, G and B
            // from it.
            aColor = Color.FromRgb(lR, lG, lB);

            return true;
        }

        /// <summary>
        /// Takes a Color struct and translates it into an Hexadecimal notation rrggbb where r, g and b are hexadecimal values for red, green and blue
        /// </summary>
        /// <param name="aColor"></param>
        /// <returns></returns>
        public string RGBColorToString(Color aColor)
        {
            // Produces six lowercase hex digits with each channel padded to two and no alpha; for
            // example R 10, G 255, B 0 gives "0aff00".
            return Convert.ToString(aColor.R, 16).PadLeft(2, '0') + Convert.ToString(aColor.G, 16).PadLeft(2, '0') + Convert.ToString(aColor.B, 16).PadLeft(2, '0'); 
        }
        
        /// <summary>
        /// Set while a valid hex entry is being applied, so the setter skips rewriting the hex box.
        /// </summary>
        private bool updateLock_HexValueUpdating = false;
        /// <summary>
        /// Set while the slider is applying its own value, so the setter does not write the slider
        /// back.
        /// </summary>
        private bool updateLock_AlphaSliderUpdating = false;
        /// <summary>
        /// Records that the zero-alpha override in ucoColorPicker_ColorChanged has already been
        /// used once for this window.
        /// </summary>
        private bool fFirstTimeChanged = false;
        /// <summary>
        /// Alpha had changed on the side slider
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sliAlpha_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider's double value is truncated to a byte.
            byte lNewAlpha = (byte)(sliAlpha.Value);
            Color lNewColor = this.SelectedColor;
            // Skips the setter when the alpha already matches, which is the case when the setter
            // itself has just moved the slider.
            if (lNewColor.A != lNewAlpha)
            {
                lNewColor.A = lNewAlpha;

                this.updateLock_AlphaSliderUpdating = true;
                try
                {
                    this.SelectedColor = lNewColor;
                }
                finally
                {
                    this.updateLock_AlphaSliderUpdating = false;
                }
            }
        }

        private void ucoColorPicker_ColorChanged()
        {
            // The picker supplies only RGB; alpha always comes from the slider.
            Color lNewColor = ucoColorPicker.RGBColor;
            lNewColor.A = (byte)sliAlpha.Value;
            // On the first picker change with the slider at 0, alpha is forced to 255 so the
            // picked color is not invisible. Later zero alphas are kept.
            if (lNewColor.A == 0 && !fFirstTimeChanged)
            {
                fFirstTimeChanged = true;
                lNewColor.A = 255;
            }
            this.SelectedColor = lNewColor;
        }

        /// <summary>
        /// Expanded/Compacted widnow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExpand_Click(object sender, RoutedEventArgs e)
        {
            // The rotate transform is created once, centered on the image, and its angle then
            // switches between 0 and 180.
            RotateTransform rt = this.imgExpand.RenderTransform as RotateTransform;
            if (rt == null)
            {
                rt = new RotateTransform(0, this.imgExpand.ActualWidth / 2, this.imgExpand.ActualHeight / 2);
                this.imgExpand.RenderTransform = rt;
            }
            rt.Angle = (rt.Angle == 0) ? 180 : 0;

            // An angle of 180 means expanded, which shows the separator and the ARGB grid.
            Visibility lNewVisible = (rt.Angle == 180) ? Visibility.Visible : Visibility.Collapsed;

            pnlSeparator.Visibility = lNewVisible;
            grdARGB.Visibility = lNewVisible;
        }
        #endregion

        #region Swatch color part

        /// <summary>
        /// Generates the color line with the RadioButtons that represent the swatch colors
        /// </summary>
        /// <param name="aCanvas">Canvas on which to add the radiobuttons</param>
        /// <param name="aStartX">X on the canvas</param>
        /// <param name="aStartY">Y on the canvas</param>
        public void GenerateColorLine(Canvas aCanvas, int aStartX, int aStartY, SwatchColorInfo.ColorLineType aType)
        {
            // Ten 13 by 13 buttons are placed 17 pixels apart, leaving a 4 pixel gap. Index i
            // becomes the slot index used to read color collections.
            for (int i = 0; i < 10; i++)
            {
                int lNewX = aStartX + i * 17;

                RadioButton lRadio = new RadioButton();
                lRadio.Template = this.Resources["SwatchRadioButton"] as ControlTemplate;
                // The template must be applied before FindName can find the named MainRect part
                // inside it.
                lRadio.ApplyTemplate();
                Rectangle lMainRect = lRadio.Template.FindName("MainRect", lRadio) as Rectangle;
                lMainRect.Stroke = new SolidColorBrush(Color.FromRgb(198, 199, 198));
                // New brushes are given to each button so that FillRadioColor can change one
                // button's colors without affecting the others.
                lMainRect.Fill = new SolidColorBrush(Colors.Transparent);

                lRadio.Width = 13;
                lRadio.Height = 13;

                lRadio.Checked += new RoutedEventHandler(Swatch_RadioChecked);

                aCanvas.Children.Add(lRadio);
                Canvas.SetLeft(lRadio, lNewX);
                Canvas.SetTop(lRadio, aStartY);

                // The Tag carries the row type and slot index that FillColors, FillRadioColor,
                // Swatch_RadioChecked and btnAddColor_Click all read.
                SwatchColorInfo lInfo = new SwatchColorInfo(new Rect(lNewX, aStartY, 13, 13), aType, i);
                lRadio.Tag = lInfo;
            }
        }

        /// <summary>
        /// Fills the colors of the radiobuttons that represent the swatch colors
        /// </summary>
        public void FillColors(Color aCurrColor, Collection<Color?> aDesignColors, Collection<Color?> aUserColors)
        {
            Canvas lPanel = this.canSwatch;
            Collection<Color?> lSysColors = SwatchMenuItem.GetSystemColors();

            for (int i = lPanel.Children.Count - 1; i >= 0; i--)
            {
                RadioButton lRadio = lPanel.Children[i] as RadioButton;
                if (lRadio != null && lRadio.Tag != null)
                {
                    SwatchColorInfo lInfo = lRadio.Tag as SwatchColorInfo;
                    if (lInfo != null)
                    {
                        Collection<Color?> lColorSource = null;
                        switch (lInfo.Type)
                        {
                            case SwatchColorInfo.ColorLineType.User:
                                lColorSource = aUserColors;
                                break;
                            case SwatchColorInfo.ColorLineType.Standard:
                                lColorSource = lSysColors;
                                break;
                            case SwatchColorInfo.ColorLineType.Design:
                                lColorSource = aDesignColors;
                                break;
                        }
                        // A slot whose index is past the end of its collection, or whose entry is
                        // null, falls through and is drawn empty.
                        if (lColorSource != null && lColorSource.Count > lInfo.Index)
                        {
                            if (lColorSource[lInfo.Index].HasValue)
                            {
                                this.FillRadioColor(lRadio, lColorSource[lInfo.Index]);
                                // Setting IsChecked to true raises Swatch_RadioChecked, which
                                // assigns SelectedColor.
                                lRadio.IsChecked = (lColorSource[lInfo.Index].HasValue && (lColorSource[lInfo.Index].Value == aCurrColor));
                                continue;
                            }
                        }
                        this.FillRadioColor(lRadio, null);
                        // Empty standard and design slots are disabled. Empty user slots stay
                        // enabled so they can be checked as targets for btnAddColor_Click.
                        if (lInfo.Type != SwatchColorInfo.ColorLineType.User)
                        {
                            lRadio.IsEnabled = false;
                        }
                    }
                }
            }
        }

        private void FillRadioColor(RadioButton aRadio, Color? aColor)
        {
            Image lTransparentMarker = aRadio.Template.FindName("TransparentImage", aRadio) as Image;
            Rectangle lMainRect = aRadio.Template.FindName("MainRect", aRadio) as Rectangle;
            SolidColorBrush lRectBrush = lMainRect.Fill as SolidColorBrush;
            SolidColorBrush lRectStroke = lMainRect.Stroke as SolidColorBrush;

            SwatchColorInfo lInfo = (SwatchColorInfo)aRadio.Tag;

            if (aColor.HasValue)
            {
                lInfo.Empty = false;
                lRectStroke.Color = Color.FromRgb(198, 199, 198);
                Color lTargetColor = aColor.Value;

                // A fully transparent color is drawn as a transparent fill with the marker image
                // shown, while its full value, including RGB, is kept in the info.
                if (lTargetColor.A == 0)
                {
                    lTransparentMarker.Visibility = System.Windows.Visibility.Visible;
                    lInfo.Color = lTargetColor;
                    lRectBrush.Color = Colors.Transparent;
                }
                else
                {
                    lTransparentMarker.Visibility = System.Windows.Visibility.Hidden;
                    lInfo.Color = lTargetColor;
                    lRectBrush.Color = lTargetColor;
                }
            }
            else
            {
                // An empty slot stores Transparent, but Empty tells it apart from a real
                // transparent color.
                lInfo.Empty = true;
                lRectStroke.Color = Color.FromRgb(198, 199, 198);
                lTransparentMarker.Visibility = System.Windows.Visibility.Hidden;
                lInfo.Color = Colors.Transparent;
                lRectBrush.Color = Colors.Transparent;
            }
        }

        private void Swatch_RadioChecked(object sender, RoutedEventArgs e)
        {
            RadioButton lRadio = sender as RadioButton;
            if (lRadio != null && lRadio.Tag != null)
            {
                SwatchColorInfo lInfo = lRadio.Tag as SwatchColorInfo;
                // Checking an empty slot leaves the selection as it is, so an empty user slot can
                // be picked as an add target.
                if (lInfo != null && !lInfo.Empty)
                {
                    this.SelectedColor = lInfo.Color;
                }
            }
        }

        private void btnAddColor_Click(object sender, RoutedEventArgs e)
        {
            // The slots are gathered in canvas order, which matches each slot's Index because
            // GenerateColorLine adds them in order. The saved list is therefore read back by
            // FillColors into the same positions.
            Collection<RadioButton> lAvailableSlots = new Collection<RadioButton>();
            for (int i = 0; i < this.canSwatch.Children.Count; i++)
            {
                RadioButton lRadio = this.canSwatch.Children[i] as RadioButton;
                if (lRadio!=null && lRadio.Tag != null && ((SwatchColorInfo)lRadio.Tag).Type == SwatchColorInfo.ColorLineType.User)
                {
                    lAvailableSlots.Add(lRadio);
                }
            }

            RadioButton lTarget = null;
            //Do we have a selected one?
            for (int i = 0; i < lAvailableSlots.Count; i++)
            {
                if (lAvailableSlots[i].IsChecked == true)
                {
                    lTarget = lAvailableSlots[i];
                    break;
                }
            }
            //Do we have an empty one?
            if (lTarget == null)
            {
                for (int i = 0; i < lAvailableSlots.Count; i++)
                {
                    if (((SwatchColorInfo)lAvailableSlots[i].Tag).Empty)
                    {
                        lTarget = lAvailableSlots[i];
                        break;
                    }
                }
            }
            //If not, the first one
            if (lTarget == null)
            {
                lTarget = lAvailableSlots[0];
            }

            FillRadioColor(lTarget, SelectedColor);
            // Checking the target raises Swatch_RadioChecked, which assigns SelectedColor the same
            // value and so still fires live preview.
            lTarget.IsChecked = true;

            Collection<Color?> lNewColors = new Collection<Color?>();
            for (int i = 0; i < lAvailableSlots.Count; i++)
			{
                SwatchColorInfo lSwatch = (SwatchColorInfo)(lAvailableSlots[i].Tag);
                // Empty slots are saved as null so that FillColors shows them empty again.
                lNewColors.Add(lSwatch.Empty ? null : new Color?(lSwatch.Color));
			}
            fDefaults.SetColors(lNewColors);
            fDefaults.Save(fDefaults.PubID);
        }
        #endregion
    }
}
