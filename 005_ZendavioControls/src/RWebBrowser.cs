/*
 * A WebBrowser with a single read-only switch, an enabled flag copied into Enabled, and an
 * HTMLText property that writes its content in place when read-only.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Zendavio.Common;
using System.Drawing.Design;

namespace Zendavio.Controls
{
    [DesignerCategory("code")]
    public class RWebBrowser : WebBrowser
    {
        private bool fReadonly;

        [DefaultValue(false), Category("Behavior"), Description("Set WebBrowser Readonly")]
        public bool Readonly
        {
            get { return fReadonly; }
            // Read-only turns off navigation, drops, the browser context menu and scroll bars, and
            // suppresses script error dialogs. Setting it to false turns all of these back on.
            set
            {
                fReadonly = value;
                base.AllowNavigation = !fReadonly;
                base.AllowWebBrowserDrop = !fReadonly;
                base.IsWebBrowserContextMenuEnabled = !fReadonly;
                base.ScriptErrorsSuppressed = fReadonly;
                base.ScrollBarsEnabled = !fReadonly;
            }
        }

        private bool fEnabled = true;

        [DefaultValue(true), Description("Set WebBrowser disabled"), Category("Behavior")]
        public bool IsEnabled
        {
            get { return fEnabled; }
            // The flag is stored and copied to Enabled, but the getter returns only the stored
            // flag, so a direct change to Enabled does not show here.
            set
            {
                fEnabled = value;
                base.Enabled = fEnabled;
            }
        }

        private string fHTMLText;

        [DefaultValue(""), Category("Apperiance"), Editor(@"System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(UITypeEditor)), Description("HTML Text")]
        public string HTMLText
        {
            get { return fHTMLText; }
            // When read-only with a loaded document, the text is written into a freshly opened
            // document, and null is written as empty text. Otherwise DocumentText is assigned.
            set
            {
                fHTMLText = value;
                if (fReadonly && Document != null)
                {
                    Document.OpenNew(true);
                    Document.Write(fHTMLText ?? string.Empty);
                }
                else
                {
                    DocumentText = fHTMLText;
                }
            }
        }
    }
}
