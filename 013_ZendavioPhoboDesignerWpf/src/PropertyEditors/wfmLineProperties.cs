using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Markup;
using Zendavio.Common.WPF;
namespace Zendavio.Phobo.DesignerWpf.PropertyEditors
{
	public partial class wfmLineProperties : RWindow, IComponentConnector
	{
		private bool fLockChanged;

		private bool fLockLoaded = true;

		public ISpreadEditor SpreadEditor;

		public System.Windows.FrameworkElement RectangleParent;

		public Zendavio.BrimeRel.EdLine Line;

		public Zendavio.BrimeRel.IMultipageContext MultipageContext;

		public System.Collections.ObjectModel.Collection<System.Nullable<System.Windows.Media.Color>> DesignColorCollection;

		public Zendavio.BrimeRel.PublicationDefaults PublicationDefaulValues;

		private System.Nullable<System.Windows.Media.Color> LineColorDirect = default(System.Nullable<System.Windows.Media.Color>);

		private int fOriginalPenWidth;

		private System.Nullable<System.Windows.Media.Color> fOriginalPenColorDirect;

		private int fOriginalLeft;

		private int fOriginalTop;

		private int fOriginalWidth;

		private int fOriginalHeight;

		private Zendavio.SQL.Module.enEdLineDirection fOriginalDirection;

		private bool fOriginalSwap;

		private Zendavio.SQL.Module.enEdLineEndCap fOriginalEndCap;

		private int fLastPenWidth;

		private System.Nullable<System.Windows.Media.Color> fLastPenColorDirect;

		private int fLastLeft;

		private int fLastTop;

		private int fLastWidth;

		private int fLastHeight;

		private Zendavio.SQL.Module.enEdLineDirection fLastDirection;

		private bool fLastSwap;

		private Zendavio.SQL.Module.enEdLineEndCap fLastEndCap;

		public System.Windows.Media.Color LineColorValue;

		public wfmLineProperties()
		{
			this.InitializeComponent();
		}

		private void SetValue(System.Windows.Controls.TextBox aTextBox, double aValue)
		{
			double num;
			if (double.TryParse(aTextBox.Text, out num) && Zendavio.Common.NumericUtils.IsNearlyEqual(num, aValue))
			{
				return;
			}
			string text = aValue.ToString("0.00#");
			aTextBox.Text = text;
		}

		public void Setup(int aLeft, int aTop, int aHeight, int aWidth, int aPenWidth, System.Nullable<System.Windows.Media.Color> aPenColorDirect, Zendavio.SQL.Module.enEdLineDirection aDirection, bool aSwap, Zendavio.SQL.Module.enEdLineEndCap aEndCap)
		{
			this.fLastPenWidth = aPenWidth;
			this.fLastPenColorDirect = aPenColorDirect;
			this.fLastLeft = aLeft;
			this.fLastTop = aTop;
			this.fLastWidth = aWidth;
			this.fLastHeight = aHeight;
			this.fLastDirection = aDirection;
			this.fLastSwap = aSwap;
			this.fLastEndCap = aEndCap;
			if (aDirection == Zendavio.SQL.Module.enEdLineDirection.ldLTRB)
			{
				if (!aSwap)
				{
					this.SetValue(this.edtLeft1, ((double)aLeft / 1000.0));
					this.SetValue(this.edtTop1, ((double)aTop / 1000.0));
					this.SetValue(this.edtLeft2, (double)(aLeft + aWidth) / 1000.0);
					this.SetValue(this.edtTop2, (double)(aTop + aHeight) / 1000.0);
				}
				else
				{
					this.SetValue(this.edtLeft1, (double)(aLeft + aWidth) / 1000.0);
					this.SetValue(this.edtTop1, (double)(aTop + aHeight) / 1000.0);
					this.SetValue(this.edtLeft2, ((double)aLeft / 1000.0));
					this.SetValue(this.edtTop2, ((double)aTop / 1000.0));
				}
			}
			else
			{
				if (!aSwap)
				{
					this.SetValue(this.edtLeft1, ((double)aLeft / 1000.0));
					this.SetValue(this.edtTop1, (double)(aTop + aHeight) / 1000.0);
					this.SetValue(this.edtLeft2, (double)(aLeft + aWidth) / 1000.0);
					this.SetValue(this.edtTop2, ((double)aTop / 1000.0));
				}
				else
				{
					this.SetValue(this.edtLeft1, (double)(aLeft + aWidth) / 1000.0);
					this.SetValue(this.edtTop1, ((double)aTop / 1000.0));
					this.SetValue(this.edtLeft2, ((double)aLeft / 1000.0));
					this.SetValue(this.edtTop2, (double)(aTop + aHeight) / 1000.0);
				}
			}
			this.edtLineWidth.Value = ((double)aPenWidth / 1000.0);
			this.LineColorDirect = aPenColorDirect;
			this.rctLineColor.Fill = new System.Windows.Media.SolidColorBrush(this.LineColor);
			Zendavio.SQL.Module.enEdLineEndCap enEdLineEndCap = aEndCap;
			switch (enEdLineEndCap)
			{
			case Zendavio.SQL.Module.enEdLineEndCap.lecButtEndCap:
				if (this.cbxEndCap.SelectedItem != this.cbxiEndCapFlat)
				{
					this.cbxEndCap.SelectedItem = this.cbxiEndCapFlat;
				}
				break;
			case Zendavio.SQL.Module.enEdLineEndCap.lecRoundEndCap:
				if (this.cbxEndCap.SelectedItem != this.cbxiEndCapRound)
				{
					this.cbxEndCap.SelectedItem = this.cbxiEndCapRound;
				}
				break;
			case Zendavio.SQL.Module.enEdLineEndCap.lecSquareEndCap:
				if (this.cbxEndCap.SelectedItem != this.cbxiEndCapSquare)
				{
					this.cbxEndCap.SelectedItem = this.cbxiEndCapSquare;
				}
				break;
			}
			if (!this.fLockLoaded)
			{
				this.Line.PenWidth = aPenWidth;
				this.Line.PenColor_Direct = (aPenColorDirect == null) ? "" : Zendavio.BrimeRel.DesignerWPFUtils.WPFColorToDirectColor(aPenColorDirect.Value);
				this.Line.Left = aLeft;
				this.Line.Top = aTop;
				this.Line.Width = aWidth;
				this.Line.Height = aHeight;
				this.Line.LineDirection = aDirection;
				this.Line.EndCaps = aEndCap;
				this.Line.UpdateWPFControl(this.MultipageContext, this.RectangleParent);
				this.SpreadEditor.ShowSelection(false, true);
			}
		}

		private void PreviewChanges()
		{
			int aPenWidth = (int)Math.Round(this.edtLineWidth.Value * 1000.0);
			int lLeft = this.fLastLeft;
			int lWidth = this.fLastWidth;
			int lTop = this.fLastTop;
			int lHeight = this.fLastHeight;
			Zendavio.SQL.Module.enEdLineDirection lDirection = this.fLastDirection;
			bool lSwap = this.fLastSwap;
			double x1mm;
			double x2mm;
			double y1mm;
			double y2mm;
			if (double.TryParse(this.edtLeft1.Text, out x1mm) && double.TryParse(this.edtLeft2.Text, out x2mm) && double.TryParse(this.edtTop1.Text, out y1mm) && double.TryParse(this.edtTop2.Text, out y2mm) && (((x1mm >= -1000.0) & (x1mm <= 10000.0)) && ((x2mm >= -1000.0) & (x2mm <= 10000.0))) && ((y1mm >= -1000.0) & (y1mm <= 10000.0)) && ((y2mm >= -1000.0) & (y2mm <= 10000.0)))
			{
				if (x1mm <= x2mm && y1mm <= y2mm)
				{
					lLeft = (int)Math.Round(x1mm * 1000.0);
					lWidth = (int)Math.Round((x2mm - x1mm) * 1000.0);
					lTop = (int)Math.Round(y1mm * 1000.0);
					lHeight = (int)Math.Round((y2mm - y1mm) * 1000.0);
					lDirection = Zendavio.SQL.Module.enEdLineDirection.ldLTRB;
					lSwap = false;
				}
				else if (x1mm <= x2mm && y1mm > y2mm)
				{
					lLeft = (int)Math.Round(x1mm * 1000.0);
					lWidth = (int)Math.Round((x2mm - x1mm) * 1000.0);
					lTop = (int)Math.Round(y2mm * 1000.0);
					lHeight = (int)Math.Round((y1mm - y2mm) * 1000.0);
					lDirection = Zendavio.SQL.Module.enEdLineDirection.ldLBRT;
					lSwap = false;
				}
				else if (x1mm > x2mm && y1mm <= y2mm)
				{
					lLeft = (int)Math.Round(x2mm * 1000.0);
					lWidth = (int)Math.Round((x1mm - x2mm) * 1000.0);
					lTop = (int)Math.Round(y1mm * 1000.0);
					lHeight = (int)Math.Round((y2mm - y1mm) * 1000.0);
					lDirection = Zendavio.SQL.Module.enEdLineDirection.ldLBRT;
					lSwap = true;
				}
				else
				{
					lLeft = (int)Math.Round(x2mm * 1000.0);
					lWidth = (int)Math.Round((x1mm - x2mm) * 1000.0);
					lTop = (int)Math.Round(y2mm * 1000.0);
					lHeight = (int)Math.Round((y1mm - y2mm) * 1000.0);
					lDirection = Zendavio.SQL.Module.enEdLineDirection.ldLTRB;
					lSwap = true;
				}
			}
			Zendavio.SQL.Module.enEdLineEndCap lEndCap = this.fLastEndCap;
			if (this.cbxEndCap.SelectedItem == this.cbxiEndCapFlat)
			{
				lEndCap = Zendavio.SQL.Module.enEdLineEndCap.lecButtEndCap;
			}
			else if (this.cbxEndCap.SelectedItem == this.cbxiEndCapRound)
			{
				lEndCap = Zendavio.SQL.Module.enEdLineEndCap.lecRoundEndCap;
			}
			else if (this.cbxEndCap.SelectedItem == this.cbxiEndCapSquare)
			{
				lEndCap = Zendavio.SQL.Module.enEdLineEndCap.lecSquareEndCap;
			}
			this.Setup(lLeft, lTop, lHeight, lWidth, aPenWidth, this.LineColorDirect, lDirection, lSwap, lEndCap);
		}

		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			this.fLockLoaded = false;
			this.fOriginalPenWidth = this.fLastPenWidth;
			this.fOriginalPenColorDirect = this.fLastPenColorDirect;
			this.fOriginalLeft = this.fLastLeft;
			this.fOriginalTop = this.fLastTop;
			this.fOriginalWidth = this.fLastWidth;
			this.fOriginalHeight = this.fLastHeight;
			this.fOriginalDirection = this.fLastDirection;
			this.fOriginalSwap = this.fLastSwap;
			this.fOriginalEndCap = this.fLastEndCap;
			if (Config.ApplicationConfig.Experimental)
			{
				this.grpLineEndCap.Visibility = System.Windows.Visibility.Visible;
			}
			this.btnLineColor.ContextMenu = SwatchMenuItem.CreateContextMenu(new System.Windows.RoutedEventHandler(this.LineSwatchClick), new System.Windows.RoutedEventHandler(this.LineSwatchColorPickerClick), new System.Windows.RoutedEventHandler(this.InitLineColors));
			this.btnLineColor.ContextMenu.Closed += new System.Windows.RoutedEventHandler(this.btnLineColor_ContextMenuClosed);
		}

		private void spinEdit_ValueChanged(SpinEdit aSpinEdit)
		{
			if (this.fLockChanged | this.fLockLoaded)
			{
				return;
			}
			this.fLockChanged = true;
			try
			{
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		private void common_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (this.fLockChanged | this.fLockLoaded)
			{
				return;
			}
			this.fLockChanged = true;
			try
			{
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		private void common_CheckedUnChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.fLockChanged | this.fLockLoaded)
			{
				return;
			}
			this.fLockChanged = true;
			try
			{
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		private void common_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this.fLockChanged | this.fLockLoaded)
			{
				return;
			}
			this.fLockChanged = true;
			try
			{
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.fLockChanged = true;
			try
			{
				this.Setup(this.fOriginalLeft, this.fOriginalTop, this.fOriginalHeight, this.fOriginalWidth, this.fOriginalPenWidth, this.fOriginalPenColorDirect, this.fOriginalDirection, this.fOriginalSwap, this.fOriginalEndCap);
			}
			finally
			{
				this.fLockChanged = false;
			}
			base.DialogResult = new System.Nullable<bool>(false);
		}

		private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			base.DialogResult = new System.Nullable<bool>(true);
		}

		public System.Windows.Media.Color LineColor
		{
			get
			{
				if (this.LineColorDirect.HasValue)
				{
					return this.LineColorDirect.Value;
				}
				return this.LineColorValue;
			}
		}

		private void LineColor_LivePreview(System.Windows.Media.Color aNewValue)
		{
			if (this.LineColorDirect.HasValue && aNewValue == this.LineColorDirect.GetValueOrDefault() && this.LineColorDirect.HasValue)
			{
				return;
			}
			this.LineColorDirect = new System.Nullable<System.Windows.Media.Color>(aNewValue);
			this.fLockChanged = true;
			try
			{
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		private void CorrectFrameWidth()
		{
			if (!this.LineColorDirect.HasValue)
			{
				return;
			}
			if (this.edtLineWidth.Value == 0.0)
			{
				if (this.LineColorDirect.Value.A != 0)
				{
					this.edtLineWidth.Value = 3.0;
				}
			}
		}

		public void LineSwatchClick(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.MenuItem item = sender as System.Windows.Controls.MenuItem;
			if (item != null && item.Tag != null && item.Tag is SwatchColorInfo)
			{
				SwatchColorInfo sci = (SwatchColorInfo)item.Tag;
				this.LineColorDirect = new System.Nullable<System.Windows.Media.Color>(sci.Color);
				this.fLockChanged = true;
				try
				{
					this.CorrectFrameWidth();
					this.PreviewChanges();
					return;
				}
				finally
				{
					this.fLockChanged = false;
				}
			}
		}

		public void LineSwatchColorPickerClick(object sender, System.Windows.RoutedEventArgs e)
		{
			Zendavio.Phobo.DesignerWpf.ColorPicker.wfmColorPicker frm = new Zendavio.Phobo.DesignerWpf.ColorPicker.wfmColorPicker(this.LineColor, this.DesignColorCollection, this.PublicationDefaulValues);
			frm.OnLivePreview = new Zendavio.Phobo.DesignerWpf.ColorPicker.wfmColorPicker.ColorChangedEventHandler(this.LineColor_LivePreview);
			frm.Owner = this;
			System.Nullable<System.Windows.Media.Color> lOLdValue = this.LineColorDirect;
			System.Nullable<bool> b = frm.ShowDialog();
			if (b != null && b.GetValueOrDefault() && b != null)
			{
				this.LineColorDirect = new System.Nullable<System.Windows.Media.Color>(frm.SelectedColor);
			}
			else
			{
				this.LineColorDirect = lOLdValue;
			}
			this.fLockChanged = true;
			try
			{
				this.CorrectFrameWidth();
				this.PreviewChanges();
			}
			finally
			{
				this.fLockChanged = false;
			}
		}

		public void InitLineColors(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null && sender is System.Windows.Controls.ContextMenu)
			{
				SwatchMenuItem.FillColors((System.Windows.Controls.ContextMenu)sender, this.LineColor, this.DesignColorCollection, this.PublicationDefaulValues.GetColors());
			}
		}

		private void btnLineColor_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.btnLineColor.ContextMenu != null)
			{
				this.btnLineColor.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				this.btnLineColor.ContextMenu.PlacementTarget = this.btnLineColor;
				this.btnLineColor.ContextMenu.IsOpen = true;
			}
		}

		private void btnLineColor_ContextMenuClosed(object sender, System.Windows.RoutedEventArgs e)
		{
			this.btnLineColor.IsChecked = new System.Nullable<bool>(false);
		}
	}
}
