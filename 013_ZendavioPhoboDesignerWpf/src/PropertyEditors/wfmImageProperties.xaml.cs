/*
 * A WPF dialog that edits an image element's position, size, free rotation, frame width and
 * colour, background colour, flipping, rotation and fitting, and shows each change live on the
 * image. Setup takes integer values in thousandths and puts them into the controls divided by
 * 1000. Once the window has loaded, Setup also writes those values to Image and refreshes its
 * control and the spread editor's selection. Control event handlers call PreviewChanges, which
 * reads the controls back, keeps the last values for input that doesn't parse or is out of range,
 * and calls Setup again. Window_Loaded saves the last values as originals, which Cancel writes
 * back before closing.
 */
using Zendavio.BrimeRel;

using Zendavio.SQL.Module;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zendavio.Phobo.DesignerWpf.ColorPicker;
using Zendavio.Common;
using Zendavio.Common.WPF;
using System.Windows.Controls.Primitives;

namespace Zendavio.Phobo.DesignerWpf.PropertyEditors
{
  /// <summary>
  /// Interaction logic for wfmImageProperties.xaml
  /// </summary>
  public partial class wfmImageProperties : RWindow
  {
    /// <summary>
    /// Colours picked in this dialog. Null means no direct colour: the FrameColor and
    /// BackgroundColor properties then fall back to the *Value fields, and Setup writes an empty
    /// string to the image.
    /// </summary>
    private Nullable<Color> FrameColorDirect = null;
    private Nullable<Color> BackgroundColorDirect = null;
    /// <summary>
    /// Set while a preview or restore runs, so that Checked, TextChanged and SelectionChanged
    /// events raised by Setup's own control updates don't start another PreviewChanges.
    /// </summary>
    bool fLockChanged = false;
    /// <summary>
    /// True until Window_Loaded. While it is set, the change handlers do nothing and Setup only
    /// fills the controls, so the first Setup call fills the dialog without touching Image.
    /// </summary>
    bool fLockLoaded = true;

    /// <summary>
    /// Set by the caller before the dialog is shown. Image, ImageParent, MultipageContext and
    /// SpreadEditor are used by Setup once the window has loaded. DesignColorCollection and
    /// PublicationDefaultValues feed the colour menus and pickers.
    /// </summary>
    public ISpreadEditor SpreadEditor;
    public FrameworkElement ImageParent;
    public EdAbstractImage Image;
    public IMultipageContext MultipageContext;
    public Collection<Nullable<Color>> DesignColorCollection;
    public PublicationDefaults PublicationDefaultValues;

    /// <summary>
    /// Copied from the fLast* fields in Window_Loaded, so they hold whatever the first Setup call
    /// passed in; btnCancel_Click passes them back to Setup.
    /// </summary>
    private int fOriginalFrameWidth;
    private Color? fOriginalFrameColorDirect;
    private Color? fOriginalColorDirect;
    private int fOriginalFreeRotation;
    private int fOriginalLeft;
    private int fOriginalTop;
    private int fOriginalWidth;
    private int fOriginalHeight;
    private enEdFlipping fOriginalFlipping;
    private enEdRotation fOriginalRotation;
    private enEdImageFitting fOriginalFitting;

    /// <summary>
    /// The values most recently passed to Setup, in thousandths. PreviewChanges starts from these
    /// and keeps each one whose control holds unparsable or out-of-range input.
    /// </summary>
    private int fLastFrameWidth;
    private Color? fLastFrameColorDirect;
    private Color? fLastColorDirect;
    private int fLastFreeRotation;
    private int fLastLeft;
    private int fLastTop;
    private int fLastWidth;
    private int fLastHeight;
    private enEdFlipping fLastFlipping;
    private enEdRotation fLastRotation;
    private enEdImageFitting fLastFitting;

    /// <summary>
    /// Fallback colours that FrameColor and BackgroundColor return while the matching direct colour
    /// is null.
    /// </summary>
    public Color FrameColorValue;
    public Color BackgroundColorValue;

    public wfmImageProperties()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Rewrites the text only when it does not already parse to nearly the same number. Typing an
    /// equivalent form such as "2.500" for 2.5 is therefore left alone, instead of being reset to
    /// "2.50" in the middle of an edit.
    /// </summary>
    private void SetValue(TextBox aTextBox, double aValue)
    {
      double ex;
      if ((double.TryParse(aTextBox.Text, out ex)) && (NumericUtils.IsNearlyEqual(ex, aValue)))
        return;
      aTextBox.Text = aValue.ToString("0.00#");
    }

    /// <summary>
    /// All integer arguments are in thousandths: aLeft 12500 shows as "12.50", and aFrameWidth 3000
    /// sets the spin edit to 3. It is called by the caller for the first fill, by PreviewChanges
    /// for each edit, and by Cancel to restore the originals.
    /// </summary>
    public void Setup(
      int aLeft,
      int aTop,
      int aHeight,
      int aWidth,
      int aFreeRotation,
      int aFrameWidth,
      Color? aFrameColorDirect,
      Color? aColorDirect,
      enEdFlipping aFlipping,
      enEdRotation aRotation,
      enEdImageFitting aFitting)
    {
      this.fLastFreeRotation = aFreeRotation;
      this.fLastFrameWidth = aFrameWidth;
      this.fLastFrameColorDirect = aFrameColorDirect;
      this.fLastColorDirect = aColorDirect;
      this.fLastLeft = aLeft;
      this.fLastTop = aTop;
      this.fLastWidth = aWidth;
      this.fLastHeight = aHeight;
      this.fLastFlipping = aFlipping;
      this.fLastRotation = aRotation;
      this.fLastFitting = aFitting;

      this.SetValue(this.edtLeft, (double)aLeft / 1000.0);
      this.SetValue(this.edtTop, (double)aTop / 1000.0);
      this.SetValue(this.edtWidth, (double)aWidth / 1000.0);
      this.SetValue(this.edtHeight, (double)aHeight / 1000.0);
      this.edtFrameWidth.Value = aFrameWidth / 1000d;

      // The swatch rectangles are painted from the FrameColor and BackgroundColor properties, so a
      // null direct colour shows the fallback Value colour.
      this.FrameColorDirect = aFrameColorDirect;
      this.rctFrameColor.Fill = (Brush)new SolidColorBrush(this.FrameColor);
      this.BackgroundColorDirect = aColorDirect;
      this.rctBackColor.Fill = (Brush)new SolidColorBrush(this.BackgroundColor);

      this.SetValue(this.edtFreeRotation, (double)aFreeRotation / 1000.0);

      // A radio button is set only when it is not already checked, which avoids needless Checked
      // events. An enum value with no case leaves the buttons as they are.
      switch (aFlipping)
      {
        case enEdFlipping.iflNone:
          bool? isChecked1 = this.rbtFlippingNone.IsChecked;
          if ((!(isChecked1.GetValueOrDefault()) || !isChecked1.HasValue))
          {
            this.rbtFlippingNone.IsChecked = true;
            break;
          }
          break;
        case enEdFlipping.iflHorizontal:
          bool? isChecked2 = this.rbtFlippingHorizontal.IsChecked;
          if ((!(isChecked2.GetValueOrDefault()) || !isChecked2.HasValue))
          {
            this.rbtFlippingHorizontal.IsChecked = true;
            break;
          }
          break;
        case enEdFlipping.iflVertical:
          bool? isChecked3 = this.rbtFlippingVertical.IsChecked;
          if ((!(isChecked3.GetValueOrDefault()) || !isChecked3.HasValue))
          {
            this.rbtFlippingVertical.IsChecked = true;
            break;
          }
          break;
        case enEdFlipping.iflBoth:
          bool? isChecked4 = this.rbtFlippingBoth.IsChecked;
          if ((!(isChecked4.GetValueOrDefault()) || !isChecked4.HasValue))
          {
            this.rbtFlippingBoth.IsChecked = true;
            break;
          }
          break;
      }
      switch (aRotation)
      {
        case enEdRotation.irNone:
          bool? isChecked5 = this.rbtRotateNone.IsChecked;
          if ((!(isChecked5.GetValueOrDefault()) || !isChecked5.HasValue))
          {
            this.rbtRotateNone.IsChecked = true;
            break;
          }
          break;
        case enEdRotation.ir90:
          bool? isChecked6 = this.rbtRotate90.IsChecked;
          if ((!(isChecked6.GetValueOrDefault()) || !isChecked6.HasValue))
          {
            this.rbtRotate90.IsChecked = true;
            break;
          }
          break;
        case enEdRotation.ir180:
          bool? isChecked7 = this.rbtRotate180.IsChecked;
          if ((!(isChecked7.GetValueOrDefault()) || !isChecked7.HasValue))
          {
            this.rbtRotate180.IsChecked = true;
            break;
          }
          break;
        case enEdRotation.ir270:
          bool? isChecked8 = this.rbtRotate270.IsChecked;
          if ((!(isChecked8.GetValueOrDefault()) || !isChecked8.HasValue))
          {
            this.rbtRotate270.IsChecked = true;
            break;
          }
          break;
      }
      // The default case clears the selection. PreviewChanges then matches no item and keeps
      // fLastFitting.
      switch (aFitting)
      {
        case enEdImageFitting.ifContentAsFrame:
          if (this.cbxFitting.SelectedItem != this.cbxiContentAsFrame)
          {
            this.cbxFitting.SelectedItem = this.cbxiContentAsFrame;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalCrop:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalCrop)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalCrop;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalContent:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalContent)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalContent;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalLeftAligned:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalLeftAligned)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalLeftAligned;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalTopAligned:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalTopAligned)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalTopAligned;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalRightAligned:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalRightAligned)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalRightAligned;
            break;
          }
          break;
        case enEdImageFitting.ifProportionalBottomAligned:
          if (this.cbxFitting.SelectedItem != this.cbxiProportionalBottomAligned)
          {
            this.cbxFitting.SelectedItem = this.cbxiProportionalBottomAligned;
            break;
          }
          break;
        case enEdImageFitting.ifFree:
          if (this.cbxFitting.SelectedItem != this.cbxiFree)
          {
            this.cbxFitting.SelectedItem = this.cbxiFree;
            break;
          }
          break;
        case enEdImageFitting.ifFitContentAndFrame:
          if (this.cbxFitting.SelectedItem != this.cbxiFitContentAndFrame)
          {
            this.cbxFitting.SelectedItem = this.cbxiFitContentAndFrame;
            break;
          }
          break;
        default:
          if (this.cbxFitting.SelectedItem != null)
          {
            this.cbxFitting.SelectedItem = null;
            break;
          }
          break;
      }

      // Before Window_Loaded, Setup stops here, so the image itself is left unchanged.
      if (fLockLoaded) return;

      this.Image.FreeRotation = aFreeRotation;
      this.Image.FrameWidth = aFrameWidth;
      // A null colour is stored as an empty string; otherwise the WPF colour is converted to the
      // image's direct colour format.
      this.Image.FrameColor_Direct = !aFrameColorDirect.HasValue ? "" : DesignerWPFUtils.WPFColorToDirectColor(aFrameColorDirect.Value);
      this.Image.Color_Direct = !aColorDirect.HasValue ? "" : DesignerWPFUtils.WPFColorToDirectColor(aColorDirect.Value);
      this.Image.Left = aLeft;
      this.Image.Top = aTop;
      this.Image.Width = aWidth;
      this.Image.Height = aHeight;
      this.Image.Flipping = aFlipping;
      this.Image.Rotation = aRotation;
      // Fitting is recomputed only when the fitting mode actually changes, not on every preview.
      if (this.Image.Fitting != aFitting)
      {
        this.Image.Fitting = aFitting;
        int? imageDataId = this.Image.ImageDataID;
        if (imageDataId.HasValue)
        {
          int? nullable = imageDataId;
          int num = 0;
          // The expression yields 1 only when the ID has a value below 0. So an ID of -3 fetches
          // the cached picture and refits it, while 0 or 5 skips the refit.
          if ((nullable.GetValueOrDefault() >= num ? 0 : (nullable.HasValue ? 1 : 0)) != 0)
          {
            EdPicture picture = EdPictures.PicturesCache.GetPicture(imageDataId.Value);
            this.Image.PerformFitting(picture, this.Image.SourceRotation);
          }
        }
      }
      // Redraws the image's WPF control and the selection so the preview shows in the spread at
      // once.
      this.Image.UpdateWPFControl(this.MultipageContext, this.ImageParent);
      this.SpreadEditor.ShowSelection(false, true);
    }


    /// <summary>
    /// Reads every control back into thousandths and passes the result to Setup. Each value starts
    /// from its fLast* counterpart, so a control with unparsable or out-of-range text leaves that
    /// property unchanged.
    /// </summary>
    private void PreviewChanges()
    {
      enEdFlipping enEdFlipping = this.fLastFlipping;
      if (this.rbtFlippingNone.IsChecked.Value)
      {
        enEdFlipping = enEdFlipping.iflNone;
      }
      else if (this.rbtFlippingHorizontal.IsChecked.Value)
      {
        enEdFlipping = enEdFlipping.iflHorizontal;
      }
      else if (this.rbtFlippingVertical.IsChecked.Value)
      {
        enEdFlipping = enEdFlipping.iflVertical;
      }
      else if (this.rbtFlippingBoth.IsChecked.Value)
      {
        enEdFlipping = enEdFlipping.iflBoth;
      }
      // As with flipping, the last rotation is kept when no rotation radio button is checked.
      enEdRotation aRotation = fLastRotation;
      if (this.rbtRotateNone.IsChecked.Value)
      {
        aRotation = enEdRotation.irNone;
      }
      else if (this.rbtRotate90.IsChecked.Value)
      {
        aRotation = enEdRotation.ir90;
      }
      else if (this.rbtRotate180.IsChecked.Value)
      {
        aRotation = enEdRotation.ir180;
      }
      else if (this.rbtRotate270.IsChecked.Value)
      {
        aRotation = enEdRotation.ir270;
      }
      enEdImageFitting aFitting = fLastFitting;
      if (cbxFitting.SelectedItem == cbxiContentAsFrame)
        aFitting = enEdImageFitting.ifContentAsFrame;
      else if (cbxFitting.SelectedItem == cbxiProportionalCrop)
        aFitting = enEdImageFitting.ifProportionalCrop;
      else if (cbxFitting.SelectedItem == cbxiProportionalContent)
        aFitting = enEdImageFitting.ifProportionalContent;
      else if (cbxFitting.SelectedItem == cbxiProportionalLeftAligned)
        aFitting = enEdImageFitting.ifProportionalLeftAligned;
      else if (cbxFitting.SelectedItem == cbxiProportionalTopAligned)
        aFitting = enEdImageFitting.ifProportionalTopAligned;
      else if (cbxFitting.SelectedItem == cbxiProportionalRightAligned)
        aFitting = enEdImageFitting.ifProportionalRightAligned;
      else if (cbxFitting.SelectedItem == cbxiProportionalBottomAligned)
        aFitting = enEdImageFitting.ifProportionalBottomAligned;
      else if (cbxFitting.SelectedItem == cbxiFree)
        aFitting = enEdImageFitting.ifFree;
      else if (cbxFitting.SelectedItem == cbxiFitContentAndFrame)
        aFitting = enEdImageFitting.ifFitContentAndFrame;


      // Only 0 to 360 degrees is accepted. For example, "45.5" becomes 45500, while "400" keeps
      // fLastFreeRotation.
      int aFreeRotation = this.fLastFreeRotation;
      Double lDouble;
      if (double.TryParse(this.edtFreeRotation.Text, out lDouble))
      {
        if ((lDouble >= 0.0) && (lDouble <= 360.0))
          aFreeRotation = (int)System.Math.Round(lDouble * 1000.0);
      }
      // Frame width has no range check here; the spin edit's own value is rounded to thousandths,
      // so 2.5 becomes 2500.
      int aFrameWidth = (int)System.Math.Round(this.edtFrameWidth.Value * 1000);
      int aLeft = this.fLastLeft;
      double ex1;
      // Left and Top accept -1000 to 10000, while Width and Height below accept 0 to 10000. For
      // example, "12.3456" rounds to 12346.
      if ((double.TryParse(this.edtLeft.Text, out ex1)) && (ex1 >= -1000.0) && (ex1 <= 10000.0))
        aLeft = (int)System.Math.Round(ex1 * 1000.0);
      int aTop = this.fLastTop;
      double ex2;
      if ((double.TryParse(this.edtTop.Text, out ex2)) && (ex2 >= -1000.0) && (ex2 <= 10000.0))
        aTop = (int)System.Math.Round(ex2 * 1000.0);
      int aWidth = this.fLastWidth;
      double ex3;
      if ((double.TryParse(this.edtWidth.Text, out ex3)) && (ex3 >= 0.0) && (ex3 <= 10000.0))
        aWidth = (int)System.Math.Round(ex3 * 1000.0);
      int aHeight = this.fLastHeight;
      double ex4;
      if ((double.TryParse(this.edtHeight.Text, out ex4)) && (ex4 >= 0.0) && (ex4 <= 10000.0))
        aHeight = (int)System.Math.Round(ex4 * 1000.0);

      // The colours come from the direct fields set by the swatch and picker handlers, not from
      // any text control.
      Setup(aLeft, aTop, aHeight, aWidth, aFreeRotation, aFrameWidth, this.FrameColorDirect, this.BackgroundColorDirect, enEdFlipping, aRotation, aFitting);
    }

    /// <summary>
    /// The fitting group is shown only when the experimental setting is on.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      if (Config.ApplicationConfig.Experimental)
        grpFitting.Visibility = Visibility.Visible;

      // Clears the load lock so that later Setup calls write to the image, then saves the values
      // from the first Setup call as the originals that Cancel restores.
      fLockLoaded = false;
      this.fOriginalFreeRotation = this.fLastFreeRotation;
      this.fOriginalFrameWidth = this.fLastFrameWidth;
      this.fOriginalFrameColorDirect = this.fLastFrameColorDirect;
      this.fOriginalColorDirect = this.fLastColorDirect;
      this.fOriginalLeft = this.fLastLeft;
      this.fOriginalTop = this.fLastTop;
      this.fOriginalWidth = this.fLastWidth;
      this.fOriginalHeight = this.fLastHeight;
      this.fOriginalFlipping = this.fLastFlipping;
      this.fOriginalRotation = this.fLastRotation;
      this.fOriginalFitting = this.fLastFitting;

      // Each colour button gets a context menu with three handlers: one for a swatch pick, one
      // that opens the colour picker, and one that fills the colours in. Closing the menu unchecks
      // the toggle button.
      this.btnBackColor.ContextMenu = SwatchMenuItem.CreateContextMenu(
        new RoutedEventHandler(this.BackSwatchClick),
        new RoutedEventHandler(this.BackSwatchColorPickerClick),
        new RoutedEventHandler(this.InitBackColors));

      this.btnBackColor.ContextMenu.Closed += new RoutedEventHandler(this.btnBackColor_ContextMenuClosed);

      this.btnFrameColor.ContextMenu = SwatchMenuItem.CreateContextMenu(
        new RoutedEventHandler(this.FrameSwatchClick),
        new RoutedEventHandler(this.FrameSwatchColorPickerClick),
        new RoutedEventHandler(this.InitFrameColors));
      this.btnFrameColor.ContextMenu.Closed += new RoutedEventHandler(this.btnFrameColor_ContextMenuClosed);
    }

    /// <summary>
    /// Each change handler below follows the same guard. It does nothing before load or while a
    /// preview is running. Otherwise it sets fLockChanged around PreviewChanges, so the control
    /// updates Setup makes cannot re-enter, and the finally block clears the lock even if the
    /// preview throws.
    /// </summary>
    private void spinEdit_ValueChanged(SpinEdit aSpinEdit)
    {
      if (fLockChanged || fLockLoaded) return;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    private void common_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (fLockChanged || fLockLoaded) return;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    /// <summary>
    /// Shared by the flipping and rotation radio buttons, so a newly checked button previews at
    /// once.
    /// </summary>
    private void common_CheckedUnChecked(object sender, RoutedEventArgs e)
    {
      if (fLockChanged || fLockLoaded) return;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }

    }

    private void common_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (fLockChanged || fLockLoaded) return;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    /// <summary>
    /// The lock stops Setup's restoring of the controls from triggering previews in between.
    /// Because the window has loaded, Setup writes the original values back to the image before the
    /// dialog closes with false.
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      fLockChanged = true;
      try
      {
        Setup(
          this.fOriginalLeft,
          this.fOriginalTop,
          this.fOriginalHeight,
          this.fOriginalWidth,
          this.fOriginalFreeRotation,
          this.fOriginalFrameWidth,
          this.fOriginalFrameColorDirect,
          this.fOriginalColorDirect,
          this.fOriginalFlipping,
          this.fOriginalRotation,
          this.fOriginalFitting);
      }
      finally
      {
        fLockChanged = false;
      }
      this.DialogResult = new bool?(false);
    }

    /// <summary>
    /// The previews have already applied every edit to the image, so closing with true is all that
    /// is needed to keep them.
    /// </summary>
    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }
    #region Frame
    /// <summary>
    /// Returns the direct frame colour when one is set, otherwise FrameColorValue.
    /// </summary>
    public Color FrameColor
    {
      get
      {
        if (FrameColorDirect.HasValue) return FrameColorDirect.Value;
        return this.FrameColorValue;
      }
    }
    /// <summary>
    /// Called repeatedly by the open colour picker. It is skipped when the colour equals the
    /// current direct colour, and unlike the swatch path it does not adjust the frame width.
    /// </summary>
    private void FrameColor_LivePreview(Color aNewValue)
    {
      if (FrameColorDirect.HasValue)
      {
        if (aNewValue == FrameColorDirect) return;
      }
      this.FrameColorDirect = aNewValue;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }
    /// <summary>
    /// Gives a visible frame when a colour is picked while the width is 0. A colour with alpha
    /// above 0 sets the width to 3, while a fully transparent colour leaves it at 0. Callers set
    /// fLockChanged first, so this spin edit change does not start its own preview.
    /// </summary>
    private void CorrectFrameWidth()
    {
      if (!FrameColorDirect.HasValue) return;
      if (this.edtFrameWidth.Value == 0d)
      {
        if (FrameColorDirect.Value.A != 0)
        {
          this.edtFrameWidth.Value = 3d;
        }
      }
    }
    /// <summary>
    /// Only a menu item whose Tag is a SwatchColorInfo is handled; other senders are ignored.
    /// </summary>
    public void FrameSwatchClick(object sender, RoutedEventArgs e)
    {
      MenuItem selItem = sender as MenuItem;
      if (selItem != null && selItem.Tag != null && selItem.Tag is SwatchColorInfo)
      {
        SwatchColorInfo info = (SwatchColorInfo)selItem.Tag;
        this.FrameColorDirect = info.Color;
        fLockChanged = true;
        try
        {
          CorrectFrameWidth();
          this.PreviewChanges();
        }
        finally
        {
          fLockChanged = false;
        }
      }
    }

    /// <summary>
    /// The direct colour is saved before the picker opens because live preview overwrites
    /// FrameColorDirect. On cancel or close the saved colour is put back, and a preview then runs
    /// in either case so the image matches.
    /// </summary>
    public void FrameSwatchColorPickerClick(object sender, RoutedEventArgs e)
    {
      wfmColorPicker lPicker = new wfmColorPicker(this.FrameColor, this.DesignColorCollection, PublicationDefaultValues);
      lPicker.OnLivePreview = new wfmColorPicker.ColorChangedEventHandler(this.FrameColor_LivePreview);
      lPicker.Owner = this;
      var lOriginalCol = this.FrameColorDirect;
      bool? lResult = lPicker.ShowDialog();
      if (lResult.HasValue && lResult.Value)
      {
        this.FrameColorDirect = lPicker.SelectedColor;
      }
      else
      {
        this.FrameColorDirect = lOriginalCol;
      }
      fLockChanged = true;
      try
      {
        CorrectFrameWidth();
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    /// <summary>
    /// Filled when the menu opens, so it shows the current frame colour with the design and
    /// publication colours.
    /// </summary>
    public void InitFrameColors(object sender, RoutedEventArgs e)
    {
      if (sender != null && sender is ContextMenu)
      {
        SwatchMenuItem.FillColors((ContextMenu)sender, this.FrameColor, this.DesignColorCollection, this.PublicationDefaultValues.GetColors());
      }
    }

    #endregion
    /// <summary>
    /// The toggle button opens its context menu below itself.
    /// </summary>
    private void btnFrameColor_Checked(object sender, RoutedEventArgs e)
    {
      if (btnFrameColor.ContextMenu != null)
      {
        btnFrameColor.ContextMenu.Placement = PlacementMode.Bottom;
        btnFrameColor.ContextMenu.PlacementTarget = this.btnFrameColor;
        btnFrameColor.ContextMenu.IsOpen = true;
      }
    }

    /// <summary>
    /// Unchecking the button on close lets the next click raise Checked and open the menu again.
    /// </summary>
    private void btnFrameColor_ContextMenuClosed(object sender, RoutedEventArgs e)
    {
      btnFrameColor.IsChecked = false;
    }
    #region Background
    /// <summary>
    /// Returns the direct background colour when one is set, otherwise BackgroundColorValue.
    /// </summary>
    public Color BackgroundColor
    {
      get
      {
        if (BackgroundColorDirect.HasValue) return BackgroundColorDirect.Value;
        return this.BackgroundColorValue;
      }
    }
    /// <summary>
    /// Same as the frame live preview, but for the background colour.
    /// </summary>
    private void BackgroundColor_LivePreview(Color aNewValue)
    {
      if (BackgroundColorDirect.HasValue)
      {
        if (aNewValue == BackgroundColorDirect) return;
      }
      this.BackgroundColorDirect = aNewValue;
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    /// <summary>
    /// Unlike FrameSwatchClick, a background swatch does not touch the frame width.
    /// </summary>
    public void BackSwatchClick(object sender, RoutedEventArgs e)
    {
      MenuItem selItem = sender as MenuItem;
      if (selItem != null && selItem.Tag != null && selItem.Tag is SwatchColorInfo)
      {
        SwatchColorInfo info = (SwatchColorInfo)selItem.Tag;
        this.BackgroundColorDirect = info.Color;
        fLockChanged = true;
        try
        {
          this.PreviewChanges();
        }
        finally
        {
          fLockChanged = false;
        }
      }
    }

    /// <summary>
    /// Saves and restores the background colour around the picker the same way as the frame picker,
    /// without any frame width correction.
    /// </summary>
    public void BackSwatchColorPickerClick(object sender, RoutedEventArgs e)
    {
      wfmColorPicker lPicker = new wfmColorPicker(this.BackgroundColor, this.DesignColorCollection, PublicationDefaultValues);
      lPicker.OnLivePreview = new wfmColorPicker.ColorChangedEventHandler(this.BackgroundColor_LivePreview);
      lPicker.Owner = this;
      var lOriginalCol = this.BackgroundColorDirect;
      bool? lResult = lPicker.ShowDialog();
      if (lResult.HasValue && lResult.Value)
      {
        this.BackgroundColorDirect = lPicker.SelectedColor;
      }
      else
      {
        this.BackgroundColorDirect = lOriginalCol;
      }
      fLockChanged = true;
      try
      {
        this.PreviewChanges();
      }
      finally
      {
        fLockChanged = false;
      }
    }

    /// <summary>
    /// Fills the background menu the same way as InitFrameColors, but with the current background
    /// colour.
    /// </summary>
    public void InitBackColors(object sender, RoutedEventArgs e)
    {
      if (sender != null && sender is ContextMenu)
      {
        SwatchMenuItem.FillColors((ContextMenu)sender, this.BackgroundColor, this.DesignColorCollection, this.PublicationDefaultValues.GetColors());
      }
    }

    #endregion
    /// <summary>
    /// Opens the background colour menu below its toggle button.
    /// </summary>
    private void btnBackColor_Checked(object sender, RoutedEventArgs e)
    {
      if (btnBackColor.ContextMenu != null)
      {
        btnBackColor.ContextMenu.Placement = PlacementMode.Bottom;
        btnBackColor.ContextMenu.PlacementTarget = this.btnBackColor;
        btnBackColor.ContextMenu.IsOpen = true;
      }
    }

    /// <summary>
    /// Unchecks the background button on close so that the next click reopens the menu.
    /// </summary>
    private void btnBackColor_ContextMenuClosed(object sender, RoutedEventArgs e)
    {
      btnBackColor.IsChecked = new bool?(false);
    }
  }
}
