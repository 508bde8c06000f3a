/*
 * A ToggleButton that carries four image-valued dependency properties: normal, pressed, hover, and
 * hover combined with pressed. The static constructor makes WPF resolve a default theme style
 * keyed to ImageBasedToggleButton. Nothing in the class chooses among the images. Any style that
 * uses them reads these properties and the toggle state that ToggleButton itself keeps.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Zendavio.Common.WPF
{
    public class ImageBasedToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        static ImageBasedToggleButton()
        {
            // Registered once per type. Without it the control would fall back to ToggleButton's
            // default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageBasedToggleButton), new FrameworkPropertyMetadata(typeof(ImageBasedToggleButton)));
        }

        [Description("The image displayed as background in normal state.")]
        [Category("Zendavio Properties")]
        public ImageSource NormalBackground
        {
            get => GetValue(NormalBackgroundProperty) as ImageSource;
            set => SetValue(NormalBackgroundProperty, value);
        }

        [Description("The image displayed as background in pressed state.")]
        [Category("Zendavio Properties")]
        public ImageSource PressedBackground
        {
            get => GetValue(PressedBackgroundProperty) as ImageSource;
            set => SetValue(PressedBackgroundProperty, value);
        }

        [Description("The image displayed as background in hover state.")]
        [Category("Zendavio Properties")]
        public ImageSource HoverBackground
        {
            get => GetValue(HoverBackgroundProperty) as ImageSource;
            set => SetValue(HoverBackgroundProperty, value);
        }

        /// <summary>
        /// This is the fourth state, which ImageBasedButton does not have; it applies when hover
        /// and pressed hold at the same time.
        /// </summary>
        [Description("The image displayed as background in hover+pressed state.")]
        [Category("Zendavio Properties")]
        public ImageSource HoverPressedBackground
        {
            get => GetValue(HoverPressedBackgroundProperty) as ImageSource;
            set => SetValue(HoverPressedBackgroundProperty, value);
        }

        /// <summary>
        /// None of these has metadata, so each defaults to null and raises no change callback. Each
        /// is registered against this type, separately from the same-named properties on
        /// ImageBasedButton.
        /// </summary>
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof(ImageSource), typeof(ImageBasedToggleButton));
        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(ImageSource), typeof(ImageBasedToggleButton));
        public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof(ImageSource), typeof(ImageBasedToggleButton));
        public static readonly DependencyProperty HoverPressedBackgroundProperty = DependencyProperty.Register("HoverPressedBackground", typeof(ImageSource), typeof(ImageBasedToggleButton));
    }
}
