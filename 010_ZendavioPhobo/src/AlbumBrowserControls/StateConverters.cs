/*
 * Converts image state and tile interaction flags into what a tile shows. FrameColorConverter maps
 * an enOfflineImageState, via StateHelper.State2Type, to a frozen frame brush in the same grey,
 * amber and red used by the panel's border pens. TileVisualStateMultiValueConverter folds four
 * bound booleans into one TileVisualState. Both work one way only; ConvertBack throws
 * NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    class FrameColorConverter : IValueConverter
    {
        #region Variables
        /// <summary>
        /// Per-instance flag guarding the static brushes below, so each converter instance builds
        /// and freezes them on its first conversion.
        /// </summary>
        private bool fInited;

        // render brushes and pens
        private static SolidColorBrush fNormal;
        private static SolidColorBrush fYellow;
        private static SolidColorBrush fRed;
        #endregion

        #region Public methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that isn't an image state, including null, gets black rather than a state
            // color.
            if(value == null || !(value is enOfflineImageState))
                return Brushes.Black;

            // Brushes are created here on first use rather than in a constructor.
            InitBrushes();

            // get actual highlight style
            SolidColorBrush myChosenFrame = null;
            switch (StateHelper.State2Type((enOfflineImageState)value))
            {
                case StateHelper.enVisualType.Normal:
                case StateHelper.enVisualType.Pending:
                    myChosenFrame = fNormal;
                    break;
                case StateHelper.enVisualType.Differs:
                    myChosenFrame = fYellow;
                    break;
                // Missing and Error both land here and get the red frame.
                default:
                    myChosenFrame = fRed;
                    break;
            }

            return myChosenFrame;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack not supported");
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Instantiate and freeze brushes and pens
        /// </summary>
        private void InitBrushes()
        {
            // Frozen brushes can't be modified and can be used from any thread, so the same
            // instances can be handed to every binding.
            if(!fInited)
            {
                fNormal = new SolidColorBrush(Color.FromRgb(191, 191, 191));
                fNormal.Freeze();

                fYellow = new SolidColorBrush(Color.FromRgb(218, 146, 3));
                fYellow.Freeze();

                fRed = new SolidColorBrush(Color.FromRgb(216, 118, 118));
                fRed.Freeze();

                fInited = true;
            }
        }
        #endregion
    }

    public class TileVisualStateMultiValueConverter : IMultiValueConverter
    {
        #region Public methods

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TileVisualState myNewVisualState = TileVisualState.Normal;
            // Expects at least four values in the order mouse over, selected, focused, previous
            // mouse over; if any is not a bool, for example while a binding has no value yet, the
            // tile stays Normal.
            if (!(values[0] is bool) || !(values[1] is bool) || !(values[2] is bool) || !(values[3] is bool))
                return myNewVisualState;

            bool myMouseOver = (bool)values[0];
            bool myIsSelected = (bool)values[1];
            bool myHaveFocus = (bool)values[2];
            bool myMouseOverOld = (bool)values[3];

            if (!myIsSelected)
            {
                if (!myHaveFocus)
                {// tile does not have focus, neither is it selected
                    if (!myMouseOver)
                        myNewVisualState = TileVisualState.Normal;
                    else
                        myNewVisualState = TileVisualState.Hover;
                }
                else
                {// tile does have focus, and it is not selected
                    // An unselected focused tile shows a focused look only while the previous
                    // mouse-over flag is set; otherwise it looks like an unfocused tile.
                    if(!myMouseOverOld)
                    {
                        if (!myMouseOver)
                            myNewVisualState = TileVisualState.Normal;
                        else
                            myNewVisualState = TileVisualState.Hover;
                    }
                    else
                    {
                        if (!myMouseOver)
                            myNewVisualState = TileVisualState.Focused;
                        else
                            myNewVisualState = TileVisualState.FocusedHover;
                    }
                }
            }
            else
            {
                // this cell is selected
                if (!myMouseOver)
                {
                    // Selected without the mouse over it: with previous mouse-over true and focus
                    // true the result is SelectedFocused2, and with previous mouse-over false it
                    // is Selected whatever the focus; any mouse over a selected tile gives
                    // SelectedHover.
                    if(!myMouseOverOld)
                        myNewVisualState = TileVisualState.Selected;
                    else if (!myHaveFocus)
                        myNewVisualState = TileVisualState.SelectedFocused;
                    else
                        myNewVisualState = TileVisualState.SelectedFocused2;
                }
                else
                    myNewVisualState = TileVisualState.SelectedHover;

            }
            
            return myNewVisualState;
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack not supported");
        }

        #endregion
    }

}
