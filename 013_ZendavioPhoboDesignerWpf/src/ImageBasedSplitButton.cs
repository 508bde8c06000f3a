/*
 * A user control pairs a main button, btnSplit, with a drop-down toggle, btnToggle, and swaps
 * their background images so that hovering one button highlights its partner. Changes to
 * IsMouseOver on both buttons arrive through property-descriptor hooks at IsMouseOverChanged, and
 * two flags make it react only to changes in hover state. Checking the toggle opens the control's
 * ContextMenu below the main button. The menu's Opened handler shows pressed images, and its
 * Closed handler resets the flags and images from the current hover state. Clicks on the main
 * button are passed on through SplitButtonClick.
 */
namespace Zendavio.Phobo.DesignerWpf
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interaction logic for ImageBasedSplitButton.xaml
    /// </summary>
    public partial class ImageBasedSplitButton : UserControl
    {
        #region DependencyProperty
        /// <summary>
        /// Identifies the SplitButtonContent dependency property.
        /// </summary>
        public static readonly DependencyProperty SplitButtonContentProperty =
            DependencyProperty.Register("SplitButtonContent", typeof(object), typeof(ImageBasedSplitButton));

        /// <summary>
        /// Identifies the SplitButtonCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty SplitButtonCommandProperty =
            DependencyProperty.Register("SplitButtonCommand", typeof(ICommand), typeof(ImageBasedSplitButton));
        #endregion DependencyProperty

        #region Variables

        // SplitButton的主按钮是否处于 IsMouseOver 状态
        private bool fSplitOver = false;
        // SplitButton的下拉按钮是否处于 IsMouseOver 状态
        private bool fToggleOver = false;
        // 鼠标悬停在主按钮上时，下拉按钮使用的图片资源
        private BitmapSource fSplitOverBackground2 = null;
        // 鼠标悬停在下拉按钮上时，主按钮使用的图片资源
        private BitmapSource fToggleOverBackground2 = null;

        #endregion Variables


        #region Property
        /// <summary>
        /// The content of SplitButton.
        /// </summary>
        [Category("Zendavio Properties"), Description("The content of SplitButton.")]
        public object SplitButtonContent
        {
            get
            {
                // With no metadata given at registration, the value is null until it is set.
                return GetValue(SplitButtonContentProperty);
            }
            set
            {
                SetValue(SplitButtonContentProperty, value);
            }
        }

        /// <summary>
        /// The command of SplitButton.
        /// </summary>
        [Category("Zendavio Properties"), Description("The command of SplitButton.")]
        public object SplitButtonCommand
        {
            get
            {
                // The property was registered as ICommand, so SetValue rejects other values and
                // the cast only turns an unset value into null.
                return GetValue(SplitButtonCommandProperty) as ICommand;
            }
            set
            {
                SetValue(SplitButtonCommandProperty, value);
            }
        }
        #endregion Property

        public ImageBasedSplitButton()
        {
            // InitializeComponent creates btnSplit and btnToggle, so it must run before the hooks
            // below reference them.
            InitializeComponent();

            // One descriptor for IsMouseOver, resolved on ButtonBase, serves both buttons and
            // routes their changes to the same handler.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(ButtonBase));
            dpd.AddValueChanged(this.btnSplit, new EventHandler(this.IsMouseOverChanged));
            dpd.AddValueChanged(this.btnToggle, new EventHandler(this.IsMouseOverChanged));

            DependencyPropertyDescriptor DPDContextMenu =
                DependencyPropertyDescriptor.FromProperty(UserControl.ContextMenuProperty, typeof(UserControl));
            // Watching ContextMenu on the control itself means that a menu assigned after
            // construction still gets its Opened and Closed handlers.
            DPDContextMenu.AddValueChanged(this, new EventHandler(this.IsContextMenuChanged));
            // The descriptor keeps strong references to the hooked elements, so the hooks are
            // removed while the control is unloaded and attached again when it is loaded.
            this.Loaded += (s, e) => this.SetValueChangedHooks(true);
            this.Unloaded += (s, e) => this.SetValueChangedHooks(false);

            // Both images are built once and reused. This one goes on the toggle while the main
            // button is hovered, and the next one goes on the main button while the toggle is
            // hovered.
            fSplitOverBackground2 = new BitmapImage(new Uri("/BrimeRelWpf;component/Themes/splitButton-DropDown_focus.png", UriKind.Relative));
            fToggleOverBackground2 = new BitmapImage(new Uri("/BrimeRelWpf;component/Themes/splitButton-Main_focus.png", UriKind.Relative));
        }

        /// <summary>
        /// Every hook is removed first and re-added only when attach is true. Delegates with the
        /// same target and method compare equal, so a fresh delegate removes the earlier one. This
        /// keeps at most one hook of each kind, even though the constructor already attached them
        /// before the first Loaded.
        /// </summary>
        private void SetValueChangedHooks(bool attach)
        {
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(ButtonBase));
            DependencyPropertyDescriptor DPDContextMenu =
                DependencyPropertyDescriptor.FromProperty(UserControl.ContextMenuProperty, typeof(UserControl));
            dpd.RemoveValueChanged(this.btnSplit, new EventHandler(this.IsMouseOverChanged));
            dpd.RemoveValueChanged(this.btnToggle, new EventHandler(this.IsMouseOverChanged));
            DPDContextMenu.RemoveValueChanged(this, new EventHandler(this.IsContextMenuChanged));
            if (attach)
            {
                dpd.AddValueChanged(this.btnSplit, new EventHandler(this.IsMouseOverChanged));
                dpd.AddValueChanged(this.btnToggle, new EventHandler(this.IsMouseOverChanged));
                DPDContextMenu.AddValueChanged(this, new EventHandler(this.IsContextMenuChanged));
            }
        }

        /// <summary>
        /// Both buttons are checked on every call, whatever the sender. For example, if the pointer
        /// enters btnSplit, IsMouseOver is true and fSplitOver is false, so the flag becomes true
        /// and the toggle gets its partner image. A later change from btnToggle while btnSplit is
        /// still hovered skips that branch because the flag is already true.
        /// </summary>
        private void IsMouseOverChanged(object sender, EventArgs e)
        {
            if (btnSplit.IsMouseOver && (fSplitOver == false))
            {
                fSplitOver = true;
                this.btnToggle.NormalBackground = fSplitOverBackground2;
            }
            else if (!btnSplit.IsMouseOver && fSplitOver)
            {
                fSplitOver = false;
                // Leaving the main button clears the partner image from the toggle.
                this.btnToggle.NormalBackground = null;
            }

            if (btnToggle.IsMouseOver && fToggleOver == false)
            {
                fToggleOver = true;
                this.btnSplit.NormalBackground = fToggleOverBackground2;
            }
            else if (!btnToggle.IsMouseOver && fToggleOver)
            {
                fToggleOver = false;
                this.btnSplit.NormalBackground = null;
            }
        }

        private void IsContextMenuChanged(object sender, EventArgs e)
        {
            // Only a non-null menu is wired. Assigning null leaves nothing to attach.
            if (this.ContextMenu != null)
            {
                this.ContextMenu.Opened += new RoutedEventHandler(ContexMenuOpened);
                this.ContextMenu.Closed += new RoutedEventHandler(ContexMenuClosed);
            }
        }

        /// <summary>
        /// The toggle stays checked while the menu is open. ContexMenuClosed unchecks it so that
        /// the next check can open the menu again.
        /// </summary>
        private void btnToggle_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ContextMenu != null)
            {
                // If system doesn't have the following code, context menu will display on the left position of the btnSplit
                this.ContextMenu.Placement = PlacementMode.Bottom;
                this.ContextMenu.PlacementTarget = this.btnSplit;
                this.ContextMenu.IsOpen = true;

            }
        }

        public void ContexMenuOpened(object sender, RoutedEventArgs e)
        {
            // While the menu is open, both halves show their pressed images instead of the hover
            // images.
            btnToggle.NormalBackground = btnToggle.PressedBackground;
            btnSplit.NormalBackground = btnSplit.PressedBackground;
        }

        private void ContexMenuClosed(object sender, RoutedEventArgs e)
        {
            // Unchecking here is what lets btnToggle_Checked fire again on the next press.
            this.btnToggle.IsChecked = false;
            // The flags are cleared and then rebuilt from the real hover state, so the next
            // IsMouseOverChanged compares against what is actually under the pointer.
            this.fSplitOver = false;
            this.fToggleOver = false;
            this.btnToggle.NormalBackground = null;
            this.btnSplit.NormalBackground = null;

            // If mouse is over splitbutton, then splitbutton show its mouse over image
            // while toggle button displaying the image of the splitbutton status
            if (btnSplit.IsMouseOver)
            {
                fSplitOver = true;
                this.btnToggle.NormalBackground = fSplitOverBackground2;
            }

            // If mouse is over toggle button, then toggle button show its mouse over image
            // while splitbutton displaying the image of the toggle button status
            if (btnToggle.IsMouseOver)
            {
                fToggleOver = true;
                this.btnSplit.NormalBackground = fToggleOverBackground2;
            }
        }
        
        /// <summary>
        /// The signature matches RoutedEventHandler, so the inner button's click arguments pass
        /// through unchanged.
        /// </summary>
        public delegate void SplitClick(object sender, RoutedEventArgs e);
    
        [Category("Zendavio added")]
        public event SplitClick SplitButtonClick;
    
        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            // The inner button is passed as sender, not this control. Nothing happens when there
            // are no subscribers.
            if (SplitButtonClick != null)
                SplitButtonClick(sender, e);
        }

    }
}
