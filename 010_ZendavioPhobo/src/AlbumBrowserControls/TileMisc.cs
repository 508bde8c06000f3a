/*
 * Value converters and shared icons for showing an image's state on a tile, all built on
 * StateHelper.State2Type. HintVisibleConverter decides whether a hint is shown, ErrorICOConverter
 * picks a state icon, and ErrorHintTextConverter picks a header or description text for it. The
 * icons live in IconSources static fields that stay null until InitIconSources has run, so it must
 * be called before any converter or the panel's renderer reads them.
 */
using System;
using System.Windows.Data;
using System.Windows;

using System.Windows.Media;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;
using Zendavio.Phobo.Properties;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    public class HintVisibleConverter : IValueConverter
    {
        #region Public methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null || !(value is enOfflineImageState))
            {
                return Visibility.Collapsed;
            }

            StateHelper.enVisualType myType = StateHelper.State2Type((enOfflineImageState)value);

            // Pending, Differs, Missing and Error all make the hint visible; only Normal and
            // non-state input hide it.
            if (myType == StateHelper.enVisualType.Normal)
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack not supported");
        }

        #endregion
    }

    class ErrorICOConverter : IValueConverter
    {
        #region Public methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null || !(value is enOfflineImageState))
                return null;

            // GetErrorIco is also called directly by AlbumPicturePanel.OnRender, which draws the
            // returned icon centered on the thumbnail and skips it when null.
            return GetErrorIco((enOfflineImageState)value);
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack not supported");
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// returns an icon indicating the image state
        /// </summary>
        /// <param name="aState"></param>
        /// <returns></returns>
        public static ImageSource GetErrorIco(enOfflineImageState aState)
        {
            switch (StateHelper.State2Type(aState))
            {
                case StateHelper.enVisualType.Normal:
                    return null;
                case StateHelper.enVisualType.Pending:
                    return IconSources.ICO_Pending;
                case StateHelper.enVisualType.Differs:
                    return IconSources.ICO_Differs;
                // Missing and Error share the missing icon.
                default:
                    return IconSources.ICO_Missing;
            }
        }
        #endregion

    }

    class ErrorHintTextConverter : IValueConverter
    {
        #region Public methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null || !(value is enOfflineImageState))
                return null;

            // The binding's ConverterParameter must be the string Header or Description;
            // Enum.Parse throws for null or any other string, while non-state values have already
            // returned null before this parse.
            HintTextPart myPart = (HintTextPart) Enum.Parse(typeof(HintTextPart),(string)parameter);

            switch(StateHelper.State2Type((enOfflineImageState)value))
            {
                case StateHelper.enVisualType.Differs:
                    if(myPart == HintTextPart.Header)
                        return Resources.RendererAlbumPictureTooltip_SrcDiffers;

                    // The description for Differs, Missing and Error is looked up per exact state,
                    // so it can be more specific than the category header.
                    return ModuleResources.ResourceString((enOfflineImageState)value);

                case StateHelper.enVisualType.Missing:
                    if(myPart == HintTextPart.Header)
                        return Resources.RendererAlbumPictureTooltip_Missing;

                    return ModuleResources.ResourceString((enOfflineImageState)value);

                case StateHelper.enVisualType.Pending:
                    if(myPart == HintTextPart.Header)
                        return Resources.RendererAlbumPictureTooltip_CacheReady;
                    // Pending has a header but no description.
                    return null;

                case StateHelper.enVisualType.Error:
                    if(myPart == HintTextPart.Header)
                        return Resources.RendererAlbumPictureTooltip_GeneralError;

                    return ModuleResources.ResourceString((enOfflineImageState)value);
            }


            // Reached only for Normal, which has neither header nor description.
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack not supported");
        }

        #endregion

        #region Private enums

        /// <summary>
        /// Names match the ConverterParameter strings parsed in Convert.
        /// </summary>
        enum HintTextPart
        {
            Header,
            Description
        }

        #endregion
    }

    public class IconSources
    {
        #region Public static fields

        // tile state icons
        public static ImageSource ICO_Differs;
        public static ImageSource ICO_Missing;
        public static ImageSource ICO_Pending;

        // tile text icons
        public static ImageSource ICO_TextOverflow;
        public static ImageSource ICO_DPIYellow;
        public static ImageSource ICO_DPIRed;
        /// <summary>
        /// The panel's renderer reads this icon's Width and Height for placed pictures to center it
        /// on the thumbnail's bottom-right corner, nudged up and left by up to 3 pixels on narrow
        /// tiles.
        /// </summary>
        public static ImageSource ICO_PlacedCheck;       
        #endregion

        #region Static initializer

        /// <summary>
        /// Initializes icon sources - method is called when first needed
        /// </summary>
        public static void InitIconSources()
        {
            // Each icon is loaded from an embedded resource path and frozen so every tile and
            // converter can share it; calling this again reassigns all seven fields.
            ICO_Differs = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/thumbstates_changed.png");
            ICO_Differs.Freeze();

            ICO_Missing = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/thumbstates_missing.png");
            ICO_Missing.Freeze();

            ICO_Pending = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/thumbstates_pending.png");
            ICO_Pending.Freeze();

            ICO_TextOverflow = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_textoverflow-smallGlow.png");
            ICO_TextOverflow.Freeze();

            ICO_DPIYellow = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_dpi-yellow-small.png");
            ICO_DPIYellow.Freeze();

            ICO_DPIRed = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/warning_dpi-red-small.png");
            ICO_DPIRed.Freeze();

            ICO_PlacedCheck = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/imgPlaced-chkGrey.png");
            ICO_PlacedCheck.Freeze();
        }
        #endregion

    }
}
