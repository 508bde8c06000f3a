/*
 * Turns a set of page warning values from a WPF multi-binding into one icon image for display. The
 * five icons are loaded once into static fields, and Convert folds all bound values into a single
 * warning before mapping it to one of them. The converter only works one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Zendavio.Phobo.PublicationEditorControls
{
    /// <summary>
    /// Konvertiert mehrere enPageWarning-Werte (als Object-Array)
    /// zum passenden WarningIcon als ImageSource
    /// </summary>
    public class MultiPageWarningIconConverter : IMultiValueConverter
    {
        /// <summary>
        /// Loaded once when the class is first used and shared by every converter instance, so each
        /// conversion only hands back an existing image.
        /// </summary>
        private static ImageSource ICO_TxtOverflow =
            Common.WPF.WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_textoverflow-smallGlow.png");
        private static ImageSource ICO_DpiYellow =
            Common.WPF.WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_dpi-yellow-smallGlow.png");
        private static ImageSource ICO_DpiRed =
            Common.WPF.WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_dpi-red-smallGlow.png");
        private static ImageSource ICO_Changed =
            Common.WPF.WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/thumbstates_changedGlow.png");
        private static ImageSource ICO_Missing =
            Common.WPF.WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/thumbstates_missingGlow.png");

        //- Es wird immer die höchste Warnstufe angezeigt, die in der Seite vorkommt
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Starting at None means an empty array, or one with no usable warning, ends in None
            // and so returns no icon.
            DataPublicationPage.enPageWarning iWarning = DataPublicationPage.enPageWarning.None;
            for (int iCount = 0; iCount < values.Length; iCount++)
            {
                // Values that are null or of another type, such as an unset binding value, are
                // skipped rather than cast.
                if (values[iCount] != null  &&  values[iCount] is DataPublicationPage.enPageWarning)
                {
                    // The running result is combined with each value through GetMaxWarning, so the
                    // order of the bound values does not change the outcome.
                    iWarning = DataPublicationPage.GetMaxWarning(iWarning, (DataPublicationPage.enPageWarning)values[iCount]);
                }
            }
            switch (iWarning)
            {
                case DataPublicationPage.enPageWarning.TextOverflow:
                    return ICO_TxtOverflow;
                case DataPublicationPage.enPageWarning.DpiThumbnail:
                    return ICO_DpiYellow;
                case DataPublicationPage.enPageWarning.DpiPublication:
                    return ICO_DpiRed;
                case DataPublicationPage.enPageWarning.Changed:
                    return ICO_Changed;
                case DataPublicationPage.enPageWarning.Missing:
                    return ICO_Missing;
                // None and any warning not listed here give null, which leaves the image empty.
                default:
                    return null;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Throws because a single icon cannot be split back into the separate page warnings.
            throw new NotSupportedException();
        }

    }
}
