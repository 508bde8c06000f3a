using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Rich text box that can be made unselectable: it then takes no focus by tab and drops any
    /// selection the mouse makes, so read-only rich text reads like a label.
    /// </summary>
    [DesignerCategory("code")]
    public class RRichTextBox : RichTextBox
    {
        private bool fSelectable = true;

        [DefaultValue(true)]
        public bool Selectable
        {
            get { return fSelectable; }
            set
            {
                fSelectable = value;
                TabStop = value;
                SetStyle(ControlStyles.Selectable, value);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!fSelectable && SelectionLength > 0)
                SelectionLength = 0;
            base.OnSelectionChanged(e);
        }
    }
}
