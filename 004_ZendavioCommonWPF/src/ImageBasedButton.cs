/*
 * A Button that carries three image-valued dependency properties, one each for the normal, pressed
 * and hover states. The static constructor sets the default style key to this type, so WPF looks
 * up a theme style keyed to ImageBasedButton instead of Button's. Nothing in the class itself
 * switches between the images.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;

namespace Zendavio.Common.WPF
{
    public class ImageBasedButton : Button
    {
        static ImageBasedButton()
        {
            // Without this override the control would keep Button's default style and ignore any
            // style defined for ImageBasedButton.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageBasedButton), new FrameworkPropertyMetadata(typeof(ImageBasedButton)));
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
        /// These are registered without metadata, so each defaults to null. The `as` casts in the
        /// getters therefore return null for an unset image.
        /// </summary>
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof (ImageSource), typeof (ImageBasedButton));
        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof (ImageSource), typeof (ImageBasedButton));
        public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof (ImageSource), typeof (ImageBasedButton));
    }
}
