// Stand-in for DevExpress (not served), written for this project from the calls its code makes:
// DevExpress.XtraEditors and its .Controls, .Repository, .ViewInfo and .Popup namespaces, each
// control built on the nearest WinForms control, with only the members used.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
            // Nothing here listens to LookAndFeel.Changed, so setting a style or skin on this
            // control changes nothing in this stub, whereas a DevExpress control repaints itself
            // in the chosen skin.
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            BackColor = Color.Transparent;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                Appearance.ApplyTo(this);
                TextAlign = Appearance.GetContentAlignment(TextAlign);
            };
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    /// <summary>
    /// A button whose skin "EmptyPhobo" gives a chrome-less image button and "BlackPhobo" a dark
    /// flat one; ViewInfo.State follows the mouse (hot, pressed) for owners that draw by state.
    /// </summary>
    public class SimpleButton : Button
    {
        private static ToolTip sToolTip;
        private string fToolTip;
        private bool fAllowFocus = true;
        private HorzAlignment fImageAlignment;
        private readonly BaseButtonViewInfo fViewInfo = new BaseButtonViewInfo();

        public SimpleButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                Appearance.ApplyTo(this);
                TextAlign = Appearance.GetContentAlignment(TextAlign);
            };
            LookAndFeel = new UserLookAndFeel();
            LookAndFeel.Changed += delegate { ApplyLookAndFeel(); };
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public string ToolTip
        {
            get { return fToolTip; }
            set
            {
                fToolTip = value;
                if (sToolTip == null)
                    sToolTip = new ToolTip();
                sToolTip.SetToolTip(this, value);
            }
        }

        public bool AllowFocus
        {
            get { return fAllowFocus; }
            set
            {
                fAllowFocus = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        public HorzAlignment ImageAlignment
        {
            get { return fImageAlignment; }
            set
            {
                fImageAlignment = value;
                ImageAlign = AppearanceObject.ToContentAlignment(value == HorzAlignment.Default ? HorzAlignment.Near : value, ImageAlign);
                TextImageRelation = value == HorzAlignment.Far ? TextImageRelation.TextBeforeImage
                    : value == HorzAlignment.Center ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }

        protected BaseButtonViewInfo ViewInfo { get { return fViewInfo; } }

        private void ApplyLookAndFeel()
        {
            bool lFlat = !LookAndFeel.UseDefaultLookAndFeel &&
                (LookAndFeel.Style != LookAndFeelStyle.Skin || LookAndFeel.SkinName != "");
            FlatStyle = lFlat ? FlatStyle.Flat : FlatStyle.Standard;
            if (LookAndFeel.SkinName == "EmptyPhobo")
            {
                FlatAppearance.BorderSize = 0;
                BackColor = Color.Transparent;
                FlatAppearance.MouseOverBackColor = Color.Transparent;
                FlatAppearance.MouseDownBackColor = Color.Transparent;
            }
            else if (LookAndFeel.SkinName == "BlackPhobo")
            {
                FlatAppearance.BorderSize = 0;
                BackColor = Color.FromArgb(39, 39, 39);
                FlatAppearance.MouseOverBackColor = Color.FromArgb(53, 53, 53);
                FlatAppearance.MouseDownBackColor = Color.Black;
            }
        }

        private void SetState(ObjectState aState, bool aOn)
        {
            fViewInfo.State = aOn ? fViewInfo.State | aState : fViewInfo.State & ~aState;
            Invalidate();
        }

        /// <summary>
        /// The chrome-less "EmptyPhobo" skin draws the image and the text side by side without the
        /// button's margins, so a button sized to its text (RDXButton.AutoSize) shows all of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (LookAndFeel.SkinName != "EmptyPhobo")
            {
                base.OnPaint(e);
                return;
            }
            OnPaintBackground(e);
            Rectangle lText = ClientRectangle;
            if (Image != null)
            {
                bool lRight = TextImageRelation == TextImageRelation.TextBeforeImage;
                int lX = lRight ? Width - Image.Width : 0;
                e.Graphics.DrawImage(Image, lX, (Height - Image.Height) / 2, Image.Width, Image.Height);
                lText = new Rectangle(lRight ? 0 : Image.Width, 0, Width - Image.Width, Height);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, lText, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
        }

        protected override void OnMouseEnter(EventArgs e) { SetState(ObjectState.Hot, true); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { SetState(ObjectState.Hot, false); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { SetState(ObjectState.Pressed, e.Button == MouseButtons.Left); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { SetState(ObjectState.Pressed, false); base.OnMouseUp(e); }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles fBorderStyle = BorderStyles.Default;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
            // As in XtraUserControl, this LookAndFeel is only stored and has no effect on how the
            // panel is drawn in this stub, unlike DevExpress, where the skin draws the panel and
            // its border.
            LookAndFeel = new UserLookAndFeel();
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return fBorderStyle; }
            set
            {
                fBorderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// A text box whose EditValue is its text; a value rejected in Validating raises InvalidValue.
    /// </summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public bool EnterMoveNextControl { get; set; }

        public event InvalidValueExceptionEventHandler InvalidValue;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && !e.Handled)
            {
                e.Handled = e.SuppressKeyPress = true;
                Parent.SelectNextControl(this, true, true, true, true);
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel)
                return;
            InvalidValueExceptionEventArgs lArgs = new InvalidValueExceptionEventArgs("Invalid Value");
            if (InvalidValue != null)
                InvalidValue(this, lArgs);
            if (lArgs.ExceptionMode == ExceptionMode.DisplayError)
                MessageBox.Show(this, lArgs.ErrorText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (lArgs.ExceptionMode == ExceptionMode.ThrowException)
                throw new Exception(lArgs.ErrorText);
        }
    }

    /// <summary>
    /// A combo box that draws its list itself: the selected item in the colours of the view info
    /// its popup form's list box creates (CreatePopupForm), the others in AppearanceDropDown.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        /// <summary>
        /// The popup form is never shown in this stub; it is created on the first item draw only so
        /// that its list box's view info can give the highlight colours, and the drop-down itself
        /// is the native ComboBox list, whereas in DevExpress the popup form is the drop-down.
        /// </summary>
        private PopupBaseForm fPopupForm;

        public ComboBoxEdit()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }

        protected virtual PopupBaseForm CreatePopupForm()
        {
            return new PopupListBoxForm(this);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            if (fPopupForm == null)
                fPopupForm = CreatePopupForm();
            PopupListBoxForm lForm = fPopupForm as PopupListBoxForm;
            BaseListBoxViewInfo lViewInfo = lForm == null ? null : lForm.ListBox.ViewInfo as BaseListBoxViewInfo;
            bool lSelected = (e.State & DrawItemState.Selected) != 0 && lViewInfo != null;
            AppearanceObject lDropDown = Properties.AppearanceDropDown;
            Color lBack = lSelected ? lViewInfo.GetHighlightColor() : lDropDown.BackColor.IsEmpty ? BackColor : lDropDown.BackColor;
            Color lFore = lSelected ? lViewInfo.GetHighlightTextColor() : lDropDown.ForeColor.IsEmpty ? ForeColor : lDropDown.ForeColor;
            using (SolidBrush lBrush = new SolidBrush(lBack))
                e.Graphics.FillRectangle(lBrush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, lFore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && fPopupForm != null)
                fPopupForm.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A link showing Properties.Caption; a double click opens EditValue, as the editor does by
    /// default (SingleClick off).
    /// </summary>
    public class HyperLinkEdit : LinkLabel
    {
        public HyperLinkEdit()
        {
            Properties = new RepositoryItemHyperLinkEdit(this);
        }

        public RepositoryItemHyperLinkEdit Properties { get; private set; }

        public object EditValue { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (EditValue == null || EditValue.ToString() == "")
                return;
            try
            {
                Process.Start(EditValue.ToString());
            }
            catch (Win32Exception)
            {
            }
        }
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
    }

    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
    }

    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    public class XtraScrollEventArgs : EventArgs
    {
        public XtraScrollEventArgs(ScrollEventType aType, int aOldValue, int aNewValue)
        {
            Type = aType;
            OldValue = aOldValue;
            NewValue = aNewValue;
        }

        public ScrollEventType Type { get; private set; }
        public int OldValue { get; private set; }
        public int NewValue { get; private set; }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
            // This LookAndFeel is only stored and does not restyle the scroll bars or the
            // background in this stub, unlike DevExpress, where the skin draws them.
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public int ScrollBarSmallChange
        {
            get { return VerticalScroll.SmallChange; }
            set { VerticalScroll.SmallChange = HorizontalScroll.SmallChange = value; }
        }

        public new event XtraScrollEventHandler Scroll;

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            if (Scroll != null)
                Scroll(this, new XtraScrollEventArgs(se.Type, se.OldValue, se.NewValue));
        }

        protected bool HScrollVisible { get { return HorizontalScroll.Visible; } }
        protected bool VScrollVisible { get { return VerticalScroll.Visible; } }
        protected int DefaultHScrollBarHeight { get { return SystemInformation.HorizontalScrollBarHeight; } }
        protected int DefaultVScrollBarWidth { get { return SystemInformation.VerticalScrollBarWidth; } }

        /// <summary>
        /// Scrolls vertically to e.NewValue, as the vertical scroll bar does.
        /// </summary>
        protected void OnVScroll(object sender, ScrollEventArgs e)
        {
            AutoScrollPosition = new Point(-AutoScrollPosition.X, e.NewValue);
            OnScroll(e);
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar(this);
        }

        public RepositoryItemProgressBar Properties { get; private set; }

        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            Properties = new RepositoryItemMarqueeProgressBar(this);
        }

        public RepositoryItemMarqueeProgressBar Properties { get; private set; }
    }

    public class BaseStyleControl : Control
    {
        private BaseStyleControlViewInfo fViewInfo;

        public BaseStyleControlViewInfo ViewInfo
        {
            get
            {
                if (fViewInfo == null)
                    fViewInfo = CreateViewInfo();
                return fViewInfo;
            }
        }

        protected virtual BaseStyleControlViewInfo CreateViewInfo()
        {
            return new BaseStyleControlViewInfo(this);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }

    public enum ButtonPredefines { Combo, Glyph, Ellipsis }

    public enum PopupBorderStyles { Default, NoBorder, Simple }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines aKind, string aCaption, int aWidth, bool aEnabled, bool aVisible,
            bool aIsLeft, HorzAlignment aImageAlignment, Image aImage)
        {
            // Only Kind, Caption and Image are kept in this stub; width, enabled, visible, left
            // placement and image alignment are dropped, whereas the DevExpress EditorButton keeps
            // each of them as a property that changes how the button shows.
            Kind = aKind;
            Caption = aCaption;
            Image = aImage;
        }

        public ButtonPredefines Kind { get; private set; }
        public string Caption { get; private set; }
        public Image Image { get; private set; }
    }

    public class EditorButtonCollection : System.Collections.Generic.List<EditorButton>
    {
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string aErrorText)
        {
            ErrorText = aErrorText;
            ExceptionMode = ExceptionMode.DisplayError;
        }

        public string ErrorText { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Settings of an editor, passed on to the control that owns them.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private BorderStyles fBorderStyle;
        private bool fReadOnly;

        public RepositoryItem(Control aOwner)
        {
            OwnerEdit = aOwner;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { Appearance.ApplyTo(OwnerEdit); };
            LookAndFeel = new UserLookAndFeel();
        }

        public Control OwnerEdit { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public BorderStyles BorderStyle
        {
            get { return fBorderStyle; }
            set
            {
                fBorderStyle = value;
                System.Windows.Forms.BorderStyle lStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
                if (OwnerEdit is TextBoxBase)
                    ((TextBoxBase)OwnerEdit).BorderStyle = lStyle;
                else if (OwnerEdit is Label)
                    ((Label)OwnerEdit).BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : lStyle;
                else if (OwnerEdit is ComboBox)
                    ((ComboBox)OwnerEdit).FlatStyle = value == BorderStyles.NoBorder ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        public bool ReadOnly
        {
            get { return fReadOnly; }
            set
            {
                fReadOnly = value;
                // On a control that is not a text box, ReadOnly disables the owner in this stub,
                // which greys it and takes it out of the tab order, whereas a read-only DevExpress
                // editor stays enabled and can still take focus.
                if (OwnerEdit is TextBoxBase)
                    ((TextBoxBase)OwnerEdit).ReadOnly = value;
                else
                    OwnerEdit.Enabled = !value;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit(TextEdit aOwner) : base(aOwner) { }

        private TextBox Edit { get { return (TextBox)OwnerEdit; } }

        public char PasswordChar { get { return Edit.PasswordChar; } set { Edit.PasswordChar = value; } }
        public CharacterCasing CharacterCasing { get { return Edit.CharacterCasing; } set { Edit.CharacterCasing = value; } }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private TextEditStyles fTextEditStyle;

        public RepositoryItemComboBox(ComboBoxEdit aOwner) : base(aOwner)
        {
            AppearanceDropDown = new AppearanceObject();
            Buttons = new EditorButtonCollection();
        }

        private ComboBox Edit { get { return (ComboBox)OwnerEdit; } }

        public AppearanceObject AppearanceDropDown { get; private set; }
        public ComboBox.ObjectCollection Items { get { return Edit.Items; } }
        /// <summary>
        /// Buttons, ShowPopupShadow and PopupBorderStyle are only stored in this stub: no editor
        /// button is drawn and the native drop-down list keeps its own shadow and border, unlike
        /// DevExpress, where these settings change the editor and its popup.
        /// </summary>
        public EditorButtonCollection Buttons { get; private set; }
        public bool ShowPopupShadow { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }

        /// <summary>
        /// Without a text editor only list items can be chosen.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get { return fTextEditStyle; }
            set
            {
                fTextEditStyle = value;
                Edit.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItem
    {
        public RepositoryItemHyperLinkEdit(HyperLinkEdit aOwner) : base(aOwner) { }

        public string Caption { get { return OwnerEdit.Text; } set { OwnerEdit.Text = value; } }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public RepositoryItemProgressBar(ProgressBar aOwner) : base(aOwner) { }

        private ProgressBar Bar { get { return (ProgressBar)OwnerEdit; } }

        public int Minimum { get { return Bar.Minimum; } set { Bar.Minimum = value; } }
        public int Maximum { get { return Bar.Maximum; } set { Bar.Maximum = value; } }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public RepositoryItemMarqueeProgressBar(ProgressBar aOwner) : base(aOwner) { }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseStyleControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl aOwner)
        {
            OwnerControl = aOwner;
        }

        public BaseStyleControl OwnerControl { get; private set; }
    }

    public class BaseListBoxViewInfo : BaseStyleControlViewInfo
    {
        public BaseListBoxViewInfo(BaseStyleControl aOwner) : base(aOwner) { }

        /// <summary>
        /// These are fixed system colours whatever skin is set in this stub, whereas DevExpress
        /// takes the highlight colours from the current skin.
        /// </summary>
        public virtual Color GetHighlightColor() { return SystemColors.Highlight; }
        public virtual Color GetHighlightTextColor() { return SystemColors.HighlightText; }
    }

    public class BaseButtonViewInfo
    {
        public ObjectState State { get; set; }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form
    {
    }

    public class PopupListBoxForm : PopupBaseForm
    {
        private PopupListBox fListBox;

        public PopupListBoxForm(ComboBoxEdit aOwnerEdit)
        {
            OwnerEdit = aOwnerEdit;
        }

        public ComboBoxEdit OwnerEdit { get; private set; }

        public PopupListBox ListBox
        {
            get
            {
                if (fListBox == null)
                    fListBox = CreateListBox();
                return fListBox;
            }
        }

        protected virtual PopupListBox CreateListBox()
        {
            return new PopupListBox(this);
        }
    }

    public class PopupListBox : BaseStyleControl
    {
        private readonly PopupListBoxForm fOwnerForm;

        public PopupListBox(PopupListBoxForm aOwnerForm)
        {
            fOwnerForm = aOwnerForm;
        }

        public ComboBoxEdit OwnerEdit { get { return fOwnerForm.OwnerEdit; } }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new BaseListBoxViewInfo(this);
        }
    }
}
