/*
 * Collapses the many enOfflineImageState values into five visual categories that the tile
 * converters and the panel's renderer use to pick frames, icons and hint texts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    public class StateHelper
    {
        #region Public enums

        public enum enVisualType
        {
            Normal,
            Differs,
            Missing,
            Pending,
            Error
        }

        #endregion

        #region Public static functions

        public static enVisualType State2Type(enOfflineImageState aState)
        {
            if(aState == enOfflineImageState.original || aState == enOfflineImageState.SS_noRelativeThumbVerSet)
                return enVisualType.Normal;

            if(aState == enOfflineImageState.SS_srcFileDiffers)
                return enVisualType.Differs;

            if(aState == enOfflineImageState.SS_srcFileMissing)
                return enVisualType.Missing;

            // These three states count as Pending, which the panel draws with the normal grey
            // frame and no shading.
            if(aState == enOfflineImageState.SSD_includingSrc || aState == enOfflineImageState.SSD_waitingForOriginal || aState == enOfflineImageState.SSD_includingCachedDIS)
                return enVisualType.Pending;

            // Every state not named above is treated as Error.
            return enVisualType.Error;
        }

        #endregion
    }

}
