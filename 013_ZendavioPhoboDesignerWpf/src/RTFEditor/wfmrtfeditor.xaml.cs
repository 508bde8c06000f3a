/*
 * A dialog window that hosts the wcoRTFEditor control, forwarding page layout, document text and
 * toolbar data to it and exposing its document, XML and plain text to the caller. The window
 * restores its position and size from application configuration when it becomes visible and saves
 * them when it closes. OK, Cancel and the editor's settings callback each set DialogResult, and
 * Settings tells the caller whether the settings route was taken.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Zendavio.BrimeRel;


namespace Zendavio.Phobo.DesignerWpf.RTFEditor
{
    /// <summary>
    /// Interaction logic for wfmRTFEditor.xaml
    /// </summary>
    public partial class wfmRTFEditor : Zendavio.Common.WPF.RWindow
    {
        /// <summary>
        /// Set only by SettingsClick, so the caller can tell a settings request apart from OK,
        /// since both set DialogResult to true.
        /// </summary>
        private bool fSettings;
        
        public wfmRTFEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These write-only properties forward their value straight to the hosted editor, which
        /// InitializeComponent has already created, so they can be set before the dialog is shown.
        /// </summary>
        public Thickness PagePadding
        {
            set { wcoRTFEditor.PagePadding = value; }
        }

        public double PageHeight
        {
            set { wcoRTFEditor.PageHeight = value; }
        }

        public Color? PageBackground
        {
            set { wcoRTFEditor.PageBackground = value; }
        }

        public double VerticalOffset
        {
            set { wcoRTFEditor.VerticalOffset = value; }
        }

        public string FlowDocumentXML
        {
            get{return wcoRTFEditor.FlowDocumentXML;}
            set{wcoRTFEditor.FlowDocumentXML = value;}
        }

        /// <summary>
        /// Readonly access to the converted FlowDocument
        /// </summary>
        public FlowDocument Document
        {
            get { return wcoRTFEditor.Document; }
        }

        public bool LoremIpsumHidden
        { set { wcoRTFEditor.LoremIpsumHidden = value; } }

        public FlowDocument LoremIpsumDocument
        {
            get { return wcoRTFEditor.LoremIpsumDocument; }
        }

        public string PlainText
        { get { return wcoRTFEditor.PlainText; } }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public void InitToolbarData(DesignColors aDesignColors, DesignTextStyles aDesignTextStyles, int? aDstID, PublicationDefaults aPublicationDefaults)
        { 
            wcoRTFEditor.InitToolbarData(aDesignColors,  aDesignTextStyles,  aDstID, aPublicationDefaults);
        }

        private void wfrmRTFEditor_Closed(object sender, EventArgs e)
        {
            // Stores the window bounds under per-form keys; LocalUpdate runs after all four
            // writes.
            Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.SetFormConfig(this, "window_left", this.Left);
            Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.SetFormConfig(this, "window_top", this.Top);
            Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.SetFormConfig(this, "window_width", this.Width);
            Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.SetFormConfig(this, "window_height", this.Height);
            Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.LocalUpdate();
           
 
        }

        private void wfrmRTFEditor_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the window turns visible. Switching to Manual startup placement lets
            // the restored Left and Top take effect. Each GetFormConfig call also receives the
            // current value, such as the Width set in XAML.
            if ((bool)e.NewValue)
            {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Left = Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.GetFormConfig(this, "window_left", this.Left);
            this.Top = Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.GetFormConfig(this, "window_top", this.Top);
            this.Width = Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.GetFormConfig(this, "window_width", this.Width);
            this.Height = Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig.GetFormConfig(this, "window_height", this.Height);
            }
        }

        private void btnWhiteOnWhite_Checked(object sender, RoutedEventArgs e)
        {
            this.wcoRTFEditor.WhiteOnWhite = true;
        }

        private void btnWhiteOnWhite_Unchecked(object sender, RoutedEventArgs e)
        {
            this.wcoRTFEditor.WhiteOnWhite = false;
        }

        /// <summary>
        /// Copies the editor's WhiteOnWhite state to the toggle button. Setting IsChecked can raise
        /// the Checked or Unchecked handler, which writes the same value back. It then registers
        /// SettingsClick as the editor's settings callback.
        /// </summary>
        private void wcoRTFEditor_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnWhiteOnWhite.IsChecked = this.wcoRTFEditor.WhiteOnWhite;
            this.wcoRTFEditor.SettingsClick = new wcRTFEditor.SettingsClickEvent(SettingsClick);
        }

        public bool Settings
        {
            get { return fSettings; }
        }

        /// <summary>
        /// The flag is set before DialogResult, so a caller that reads Settings after the dialog
        /// returns sees true.
        /// </summary>
        private void SettingsClick()
        {
            fSettings = true;
            this.DialogResult = true;
        }
    }
}
