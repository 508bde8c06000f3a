/*
 * A numeric entry box with up and down buttons that keeps a Double Value between MinValue and
 * MaxValue, rounded to Precision decimals. Buttons and the Up and Down arrow keys step Value by
 * Step, and typed text becomes Value when it parses, is in range and differs. Changes made through
 * the control go through SetValueProperty, which raises ValueChanged. Any change to Value,
 * including one from outside, rewrites the text through OnValueChanged, unless the text itself was
 * the source.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Zendavio.Common;

namespace Zendavio.Phobo.DesignerWpf {
  /// <summary>
  /// Interaction logic for SpinEdit.xaml
  /// </summary>
  public partial class SpinEdit {

    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value",
            typeof(Double),
            typeof(SpinEdit),
            new FrameworkPropertyMetadata(OnValueChanged));

    public static readonly DependencyProperty MinValueProperty =
        DependencyProperty.Register("MinValue",
            typeof(Double),
            typeof(SpinEdit));

    public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register("MaxValue",
            typeof(Double),
            typeof(SpinEdit));

    public static readonly DependencyProperty StepProperty =
        DependencyProperty.Register("Step",
            typeof(Double),
            typeof(SpinEdit));

    public static readonly DependencyProperty PrecisionProperty =
        DependencyProperty.Register("Precision",
            typeof(Int32),
            typeof(SpinEdit));

    public delegate void SpinValueChanged(SpinEdit aSender);
    [Category("Zendavio added")]
    public event SpinValueChanged ValueChanged;

    private ImageSource fNormalUp;
    private ImageSource fNormalDown;
    private Boolean fVisualChanged = false;
    private Boolean fNoTextUpdate;

    public SpinEdit() {
      InitializeComponent();
      // The buttons' starting backgrounds are kept so ResetVisual can restore them after an arrow
      // key shows a button as pressed.
      fNormalUp = btnUp.NormalBackground;
      fNormalDown = btnDown.NormalBackground;
      Value = 0;
      MinValue = 0;
      MaxValue = 100;
      Step = 1;
      Precision = 0;
    }

    private void ResetVisual() {
      if (fVisualChanged) {
        fVisualChanged = false;
        btnUp.NormalBackground = fNormalUp;
        btnDown.NormalBackground = fNormalDown;
      }
    }

    private void btnUp_Click(object sender, RoutedEventArgs e) {
      IncValue();
    }

    private void btnDown_Click(object sender, RoutedEventArgs e) {
      DecValue();
    }

    private void IncValue() {
      // A step that would pass a bound is dropped, not clamped: Value 99, Step 2 and MaxValue 100
      // give 101, so Value stays 99. A step lost to rounding, such as Step 0.1 at Precision 0,
      // also changes nothing.
      double lNewValue = Math.Round(Value + Step, Precision);
      if (!NumericUtils.IsNearlyEqual(lNewValue, Value) && lNewValue <= MaxValue) {
        SetValueProperty(lNewValue);
      }
    }

    private void DecValue() {
      double lNewValue = Math.Round(Value - Step, Precision);
      if (!NumericUtils.IsNearlyEqual(lNewValue, Value) && lNewValue >= MinValue) {
        SetValueProperty(lNewValue);
      }
    }

    private void SpinTextChanged(object sender, TextChangedEventArgs e) {
      Double lNewValue;
      // Text that does not parse or is out of range leaves Value as it is; LostFocus later
      // replaces such text with the formatted Value.
      if (Double.TryParse(txtValue.Text, out lNewValue)) {
        lNewValue = Math.Round(lNewValue, Precision);
        if (lNewValue <= MaxValue && lNewValue >= MinValue && !NumericUtils.IsNearlyEqual(lNewValue, Value)) {
          try {
            // Stops OnValueChanged from rewriting the text the user is typing; the finally clears
            // the flag even if a ValueChanged handler throws.
            fNoTextUpdate = true;
            SetValueProperty(lNewValue);
          } finally {
            fNoTextUpdate = false;
          }
        }
      }
    }

    private void SetValueProperty(Double aNewValue) {
      // ValueChanged is raised only here, so assigning Value directly does not raise it.
      Value = aNewValue;
      if (ValueChanged != null) ValueChanged(this);
    }

    private void SetTextValue(Double aNewValue) {
      // The "N" format uses Precision decimals: for example, 1234.5 at Precision 2 shows as
      // 1,234.50 in a culture with comma grouping.
      String lTextValue = aNewValue.ToString("N" + Precision.ToString());
      txtValue.Text = lTextValue;
    }

    private void txtValue_LostFocus(object sender, RoutedEventArgs e) {
      SetTextValue(Value);
      ResetVisual();
    }

    private void txtValue_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Up) {
        IncValue();
        fVisualChanged = true;
        btnUp.NormalBackground = btnUp.PressedBackground;
        // Marking the key handled keeps the text box from acting on the arrow itself. The button
        // keeps its pressed look until key up, another key or lost focus calls ResetVisual.
        e.Handled = true;
      } else if (e.Key == Key.Down) {
        DecValue();
        fVisualChanged = true;
        btnDown.NormalBackground = btnDown.PressedBackground;
        e.Handled = true;
      } else {
        ResetVisual();
      }
    }

    private void txtValue_PreviewKeyUp(object sender, KeyEventArgs e) {
      ResetVisual();
    }

    private static void OnValueChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
      var lSpinEdit = source as SpinEdit;
      if (lSpinEdit != null && !lSpinEdit.fNoTextUpdate) {
        lSpinEdit.SetTextValue((Double)e.NewValue);
      }
    }

    #region Properties

    [Category("Zendavio Properties")]
    [Description("Current value")]
    public Double Value {
      get { return (Double)GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
    }

    [Category("Zendavio Properties")]
    [Description("Min value")]
    public Double MinValue {
      get { return (Double)GetValue(MinValueProperty); }
      set { SetValue(MinValueProperty, value); }
    }

    [Category("Zendavio Properties")]
    [Description("Max value")]
    public Double MaxValue {
      get { return (Double)GetValue(MaxValueProperty); }
      set { SetValue(MaxValueProperty, value); }
    }

    [Category("Zendavio Properties")]
    [Description("Step")]
    public Double Step {
      get { return (Double)GetValue(StepProperty); }
      set { SetValue(StepProperty, value); }
    }

    [Category("Zendavio Properties")]
    [Description("Precision")]
    public Int32 Precision {
      get { return (Int32)GetValue(PrecisionProperty); }
      set { SetValue(PrecisionProperty, value); }
    }

    #endregion

  }
}
