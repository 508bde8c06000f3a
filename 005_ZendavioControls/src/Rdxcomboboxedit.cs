/*
 * Lets a ComboBoxEdit's drop-down list draw its selected item in colors set on the editor.
 * Overriding CreatePopupForm starts a chain of factory overrides: the popup form creates an
 * RPopupListBox, which creates an RBaseListBoxViewInfo. That view info reads ListBoxHighlightColor
 * and ListBoxHighlightTextColor back from the owning editor each time a highlight color is
 * requested. Both colors start at the system highlight colors.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;

namespace Zendavio.Controls
{
    /// <summary>
    /// A ComboBoxEdit supporting a custom highlight color for the listbox popup.
    /// </summary>
    public class RDXComboBoxEdit : ComboBoxEdit
	{
        private Color fListBoxHighligthColor;
        private Color fListBoxHighligthTextColor;

        /// <summary>
        /// This follows the WinForms designer's Reset/ShouldSerialize naming pattern. The designer
        /// writes the color only when it differs from SystemColors.Highlight, and Reset restores
        /// that value.
        /// </summary>
        private void ResetListBoxHighlightColor()
        {
            ListBoxHighlightColor = SystemColors.Highlight;
        }

        private bool ShouldSerializeListBoxHighlightColor()
        {
            return ListBoxHighlightColor != SystemColors.Highlight;
        }

        /// <summary>
        /// Specifies the color used to highlight selected item of the listbox popup.
        /// </summary>
        [Category("ZendavioOptions")]
        public Color ListBoxHighlightColor
        {
            get { return fListBoxHighligthColor; }
            set { fListBoxHighligthColor = value; }
        }

        /// <summary>
        /// Uses the same designer pattern as above, compared against SystemColors.HighlightText.
        /// </summary>
        private void ResetListBoxHighlightTextColor()
        {
            ListBoxHighlightTextColor = SystemColors.HighlightText;
        }

        private bool ShouldSerializeListBoxHighlightTextColor()
        {
            return ListBoxHighlightTextColor != SystemColors.HighlightText;
        }

        /// <summary>
        /// Specifies the color used to highlight text of selected item of the listbox popup.
        /// </summary>
        [Category("ZendavioOptions")]
        public Color ListBoxHighlightTextColor
        {
        	get { return fListBoxHighligthTextColor; }
        	set { fListBoxHighligthTextColor = value; }
        }

		/// <summary>
		/// Both colors end up equal to the system colors, so a new editor serializes neither
		/// property.
		/// </summary>
		public RDXComboBoxEdit()
		{
            ResetListBoxHighlightColor();
            ResetListBoxHighlightTextColor();
            fListBoxHighligthColor = SystemColors.Highlight;
            fListBoxHighligthTextColor = SystemColors.HighlightText;
		}
		
	    protected override DevExpress.XtraEditors.Popup.PopupBaseForm CreatePopupForm() 
		{
            return new RPopupListBoxForm(this);
        }
	}

    internal class RPopupListBoxForm : PopupListBoxForm
    {
        public RPopupListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit)
        {
        }

        protected override PopupListBox CreateListBox()
        {
            return new RPopupListBox(this);
        }
    }

    internal class RPopupListBox : PopupListBox
    {
        public RPopupListBox(PopupListBoxForm ownerForm) : base(ownerForm)
        {
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new RBaseListBoxViewInfo(this);
        }
    }

    internal class RBaseListBoxViewInfo : BaseListBoxViewInfo
    {
        public RBaseListBoxViewInfo(DevExpress.XtraEditors.BaseStyleControl owner) : base(owner)
        {
        }

        /// <summary>
        /// The color is looked up on every call, so a change to the editor's property shows on the
        /// next draw without rebuilding the popup. The casts rely on the chain built above. With
        /// any other owner control or edit, an as-cast yields null and the member access throws
        /// NullReferenceException.
        /// </summary>
        public override Color GetHighlightColor()
        {
            return (((OwnerControl as RPopupListBox).OwnerEdit as RDXComboBoxEdit).ListBoxHighlightColor);
        }

        public override Color GetHighlightTextColor()
        {
            return (((OwnerControl as RPopupListBox).OwnerEdit as RDXComboBoxEdit).ListBoxHighlightTextColor);
        }
    }
}
