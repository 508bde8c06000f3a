/*
 * Defines a RepeatButton subclass that takes its default style from a theme style keyed to its own
 * type, and exposes three image properties for the normal, pressed and hover states. The
 * properties are plain dependency properties registered with no default value or change callback,
 * so setting them draws nothing by itself. A style or template has to bind to them to show the
 * images.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.ComponentModel;

namespace Zendavio.Phobo.DesignerWpf
{
    public class ImageBasedRepeatButton : RepeatButton
    {
        #region Static members

        public static readonly DependencyProperty NormalBackgroundProperty;
        public static readonly DependencyProperty PressedBackgroundProperty;
        public static readonly DependencyProperty HoverBackgroundProperty;

        static ImageBasedRepeatButton()
        {
            // Overriding DefaultStyleKey makes WPF look for a style keyed to this type instead of
            // RepeatButton, so a matching style must exist for the button to get its template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ImageBasedRepeatButton),
                new FrameworkPropertyMetadata(typeof(ImageBasedRepeatButton)));

            // Registered without metadata, so each property defaults to null until a style or
            // caller sets it.
            NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof(ImageSource), typeof(ImageBasedRepeatButton));
            PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(ImageSource), typeof(ImageBasedRepeatButton));
            HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof(ImageSource), typeof(ImageBasedRepeatButton));
        }

        #endregion

        #region Properties

        /// <summary>
        /// These attributes only change how the property is grouped and described in a designer's
        /// property grid.
        /// </summary>
        [Category("Zendavio Properties"), Description("The image displayed as background in normal state.")]
        public ImageSource NormalBackground
        {
            get
            {
                return GetValue(NormalBackgroundProperty) as ImageSource;
            }
            set
            {
                this.SetValue(NormalBackgroundProperty, value);
            }
        }

        [Category("Zendavio Properties"), Description("The image displayed as background in pressed state.")]
        public ImageSource PressedBackground
        {
            get
            {
                return GetValue(PressedBackgroundProperty) as ImageSource;
            }
            set
            {
                this.SetValue(PressedBackgroundProperty, value);
            }
        }

        [Category("Zendavio Properties"), Description("The image displayed as background in hover state.")]
        public ImageSource HoverBackground
        {
            get
            {
                return GetValue(HoverBackgroundProperty) as ImageSource;
            }
            set
            {
                this.SetValue(HoverBackgroundProperty, value);
            }
        }

        #endregion
    }
}
