/*
 * A UserControl base that widens design-mode detection to the parent chain and makes SetStyle and
 * DoubleBuffered public.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Zendavio.Controls
{
    public class RUserControl : UserControl
    {
        /// <summary>
        /// Also true when any ancestor's site is in design mode, so a control nested inside a
        /// designed form reports design mode too.
        /// </summary>
        protected new bool DesignMode
        {
            get
            {
                var l_designMode = base.DesignMode;
                for (Control c = Parent; c != null; c = c.Parent)
                {
                    l_designMode |= (c.Site != null && c.Site.DesignMode);
                }
                return l_designMode;
            }
        }

        public new void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        [DefaultValue(false), Category("ZendavioOptions")]
        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

    }
}
