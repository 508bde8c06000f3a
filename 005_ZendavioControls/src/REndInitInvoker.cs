using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Placed on a form by the designer, it hands the form the designer's BeginInit and EndInit
    /// calls, so a form implementing ISupportInitialize learns when its InitializeComponent ends.
    /// </summary>
    [DesignerCategory("code")]
    public class REndInitInvoker : Component, ISupportInitialize
    {
        private Form fForm;

        public Form Form
        {
            get { return fForm; }
            set { fForm = value; }
        }

        public void BeginInit()
        {
            ISupportInitialize lForm = fForm as ISupportInitialize;
            if (lForm != null)
                lForm.BeginInit();
        }

        public void EndInit()
        {
            ISupportInitialize lForm = fForm as ISupportInitialize;
            if (lForm != null)
                lForm.EndInit();
        }
    }
}
