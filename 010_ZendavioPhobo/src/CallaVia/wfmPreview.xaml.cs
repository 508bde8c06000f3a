/*
 * Runs a modal full-screen slideshow of the publication's multipages, with first, previous, next,
 * last and timed play controls from buttons and keys. Each navigation path ends in SetPage, which
 * stores the index, picks the page mode and calls RefreshEditor to load and fit the page in
 * wcSpreadPreview. Index 0 is shown twice in a pass: in First mode at the start and in Last mode
 * once fLastPage is set, so the end of the publication is a state rather than an index. The timer,
 * the loop flag and the speed all read the form's "playloop" and "playspeed" settings.
 */
using Zendavio.Common.WPF;
using Zendavio.BrimeRel;
using Zendavio.Phobo.Preview;
using ApplicationConfig = Zendavio.Phobo.Config;
using System;
using System.Media;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media;
using WPFUtils = Zendavio.Common.WPF.WPFUtils;

namespace Zendavio.Phobo.CallaVia
{
    /// <summary>
    /// Interaction logic for wfmPreview.xaml
    /// </summary>
    public partial class wfmPreview : Window
    {
        #region Class members
        /// <summary>
        /// True while index 0 is being shown in Last mode, after stepping past the final multipage;
        /// Next, Prev and StartPlay all branch on it.
        /// </summary>
        private bool fLastPage = false;
        /// <summary>
        /// Index into DataPublication.GPublicationMultiPageList of the page on screen;
        /// ShowFullScreenPreview hands it back to the caller.
        /// </summary>
        private int MultipageIndex = 0;
        public EdContainerMultiPage MultiPage = null;
        /// <summary>
        /// Drives playback: each Tick advances one page, and IsEnabled doubles as the "playing"
        /// flag checked by TogglePlay, StopPlay and StartPlay.
        /// </summary>
        DispatcherTimer fTimer = new DispatcherTimer();
        private wcSpreadPreview.enWPFPreviewPageMode fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.Normal;

        /// <summary>
        /// Static, so the button images are loaded once and shared by every preview window.
        /// </summary>
        private static ImageSource fPlay_Normal = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_play.png");
        private static ImageSource fPlay_Hover = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_play_sel.png");
        private static ImageSource fPlay_Pressed = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_play_dwn.png");

        private static ImageSource fPause_Normal = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_pause.png");
        private static ImageSource fPause_Hover = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_pause_sel.png");
        private static ImageSource fPause_Pressed = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/play_pause_dwn.png");
        #endregion // #region Class members

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="wfmPreview" /> class.</summary>
        public wfmPreview()
        {
            // Must run before UpdatePlayButton, because btnPlay only exists once the XAML is
            // loaded.
            this.InitializeComponent();

            fTimer.Tick += new EventHandler(Timer_Tick);
            fTimer.IsEnabled = false;

            // The window opens paused, so the button starts with the play images.
            UpdatePlayButton(true);
        }
        #endregion // Constructors

        #region Statics
        /// <summary>Shows the full screen preview.</summary>
        /// <param name="aMultipageIndex"> </param>
        /// <returns>int.</returns>
        public static int ShowFullScreenPreview(int aMultipageIndex)
        {
            // Opens modally and returns the index on screen when it closes, so the caller can
            // resume there; closing on the Last view returns 0.
            wfmPreview wfmPreview = new wfmPreview();
            wfmPreview.MultipageIndex = aMultipageIndex;
            wfmPreview.ShowDialog();

            return wfmPreview.MultipageIndex;
        }
        #endregion // Statics

        #region Events
        private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The interval is set before the first page is shown, so play can only start with a
            // speed taken from the settings.
            UpdateSpeed();
            SetPage(MultipageIndex);
        }

        private void UpdateSpeed()
        {
            // Maps the setting to three bands: above 1 gives 800 ms per page, exactly 1 gives 1500
            // ms, below 1 gives 3000 ms; the menu items write 2.0, 1.0 and 0.0 for these.
            int lPlaySpeed = ApplicationConfig.GetFormConfig(this, "playspeed", 1);

            if (lPlaySpeed > 1)
                fTimer.Interval = TimeSpan.FromMilliseconds(800);
            else if (lPlaySpeed == 1)
                fTimer.Interval = TimeSpan.FromMilliseconds(1500);
            else if (lPlaySpeed < 1)
                fTimer.Interval = TimeSpan.FromMilliseconds(3000);
        }

        public void SetPage(int aMultipageIndex)
        {
            MultipageIndex = aMultipageIndex;

            // Every page other than index 0 is shown in Normal mode.
            this.fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.Normal;

            if (aMultipageIndex == 0)
            {
                // Index 0 is shown in Last mode when the end was reached through Next or Last, and
                // in First mode otherwise.
                if (fLastPage)
                    this.fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.Last;
                else
                    this.fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.First;
            }

            RefreshEditor();
        }

        public EdContainerMultiPage LoadSpreadEditor(int aMultipageIndex)
        {
            EdContainerMultiPage lMultiPage = DataPublication.LoadMultiPage(aMultipageIndex, DataPublication.GPublicationMultiPageList, EdCoordinateConvertor.enDrawingMode.ScreenDrawing);
            return lMultiPage;
        }

        public void RefreshEditor()
        {
            // Reloads the multipage and its helper on every call, so each page change reads
            // current data.
            MultiPage = LoadSpreadEditor(MultipageIndex);
            IMultipageContext lMultipageHelper = DataPublication.CreateMultipageHelper(MultipageIndex, EdCoordinateConvertor.enDrawingMode.ScreenDrawing);
            wcSpreadPreview.InitWPFPreview(MultiPage, lMultipageHelper, MultipageIndex);

            // get the correct zoom for fit page
            double lZoom = wcSpreadPreview.GetFitPageZoomPreview(lMultipageHelper.CoverPage, MultiPage);

            // and zoom to show the full page, spreads or cover page alone
            wcSpreadPreview.ZoomView(lZoom, this.fWPFPreviewPageMode);
        }

        /// <summary>
        /// Clears the end state before SetPage(0), so index 0 is shown in First mode.
        /// </summary>
        private void First()
        {
            StopPlay();
            fLastPage = false;
            SetPage(0);
        }

        private void Prev()
        {
            StopPlay();
            int lMultipageIndex;

            // From the Last view, steps back to the final real multipage; for example with 5
            // entries it goes to index 4.
            if (fLastPage)
            {
                fLastPage = false;
                lMultipageIndex = DataPublication.GPublicationMultiPageList.Count - 1;
            }
            else
                lMultipageIndex = MultipageIndex - 1;

            // At index 0 in First mode the target is -1 and nothing happens, so Prev stops at the
            // start.
            if (lMultipageIndex >= 0)
                SetPage(lMultipageIndex);
        }

        /// <summary>
        /// User navigation stops playback; the timer calls Next(false) so play keeps running.
        /// </summary>
        private void Next()
        {
            Next(true);
        }

        private void Next(bool aStopPlay)
        {
            if (aStopPlay)
                StopPlay();

            if (!fLastPage)
            {
                int lMultipageIndex = MultipageIndex + 1;

                // Stepping past the final entry turns into the Last view at index 0; with 5
                // entries, index 4 + 1 = 5 matches the count and gives fLastPage true, index 0.
                if (lMultipageIndex == DataPublication.GPublicationMultiPageList.Count - 1 + 1)
                {
                    fLastPage = true;
                    lMultipageIndex = 0;
                }

                // Does nothing when the list is empty, since index 1 (or 0 after wrapping) is then
                // above Count - 1.
                if (lMultipageIndex <= DataPublication.GPublicationMultiPageList.Count - 1)
                    SetPage(lMultipageIndex);
            }
            else
            {
                // loop
                if (!aStopPlay)
                    if (ApplicationConfig.GetFormConfig(this, "playloop", false))
                        fLastPage = false;

                SetPage(0);
            }
        }

        /// <summary>
        /// Jumps straight to the Last view of index 0 without passing through the pages.
        /// </summary>
        private void Last()
        {
            StopPlay();
            fLastPage = true;
            SetPage(0);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            Next(false);
            // Stops the timer once the Last view is reached, unless looping is enabled.
            if (fLastPage && !ApplicationConfig.GetFormConfig(this, "playloop", false))
            {
                StopPlay();
            }
        }

        private void TogglePlay()
        {
            if (fTimer.IsEnabled)
            {
                StopPlay();
            }
            else
            {
                StartPlay();
            }
        }

        /// <summary>
        /// Only changes the button when the timer was running, so it can be called on any path.
        /// </summary>
        private void StopPlay()
        {
            if (fTimer.IsEnabled)
            {
                fTimer.IsEnabled = false;
                UpdatePlayButton(true);
            }
        }

        private void StartPlay()
        {
            // Play cannot start from the Last view; the user must move back first.
            if (!fTimer.IsEnabled)
                if (!fLastPage)
                {
                    UpdatePlayButton(false);
                    fTimer.IsEnabled = true;
                }
        }

        /// <summary>
        /// True shows the play images (paused), false the pause images (playing).
        /// </summary>
        private void UpdatePlayButton(bool aPlay)
        {
            if (aPlay)
            {
                btnPlay.NormalBackground = fPlay_Normal;
                btnPlay.HoverBackground = fPlay_Hover;
                btnPlay.PressedBackground = fPlay_Pressed;
            }
            else
            {
                btnPlay.NormalBackground = fPause_Normal;
                btnPlay.HoverBackground = fPause_Hover;
                btnPlay.PressedBackground = fPause_Pressed;
            }
        }

        private void btnFirst_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            First();
        }

        private void btnPrev_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Prev();
        }

        private void btnPlay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            TogglePlay();
        }

        private void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Next();
        }

        private void btnLast_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Last();
        }

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StopPlay();
            // Setting DialogResult closes the window opened by ShowDialog.
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.Escape:
                    StopPlay();
                    this.DialogResult = false;
                    // Marking each handled key stops it from reaching the focused control, so the
                    // arrow keys and Space only move between pages.
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Right:
                    Next();
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Left:
                    Prev();
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Space:
                    TogglePlay();
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.Home:
                    First();
                    e.Handled = true;
                    break;
                case System.Windows.Input.Key.End:
                    Last();
                    e.Handled = true;
                    break;
            }
        }

        private void btnSttngs_Checked(object sender, RoutedEventArgs e)
        {
            // Opens the settings menu below the toggle button; pumSettings_Closed unchecks the
            // button again.
            if (btnSttngs.ContextMenu != null)
            {
                this.btnSttngs.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                this.btnSttngs.ContextMenu.PlacementTarget = this.btnSttngs;
                this.btnSttngs.ContextMenu.IsOpen = true;
            }
        }

        private void pumSettings_Closed(object sender, RoutedEventArgs e)
        {
            this.btnSttngs.IsChecked = false;
        }

        private void mniLoop_Click(object sender, RoutedEventArgs e)
        {
            // Flips the stored loop flag; Next and Timer_Tick read it again on every step, so the
            // change takes effect at once.
            bool lLoop = ApplicationConfig.GetFormConfig(this, "playloop", false);
            ApplicationConfig.SetFormConfig(this, "playloop", !lLoop);
            ApplicationConfig.LocalUpdate();
        }

        private void pumSettings_Opened(object sender, RoutedEventArgs e)
        {
            // Syncs the check marks to the stored settings each time the menu opens, using the
            // same speed bands as UpdateSpeed.
            mniLoop.IsChecked = ApplicationConfig.GetFormConfig(this, "playloop", false);

            int lPlaySpeed = ApplicationConfig.GetFormConfig(this, "playspeed", 1);
            mniHighSpeed.IsChecked = lPlaySpeed > 1;
            mniMediumSpeed.IsChecked = lPlaySpeed == 1;
            mniLowSpeed.IsChecked = lPlaySpeed < 1;
        }

        private void mniHighSpeed_Click(object sender, RoutedEventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "playspeed", 2.0);
            ApplicationConfig.LocalUpdate();
            // Setting the interval again applies the new speed right away, even while the timer is
            // running.
            UpdateSpeed();
        }

        private void mniMediumSpeed_Click(object sender, RoutedEventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "playspeed", 1.0);
            ApplicationConfig.LocalUpdate();
            UpdateSpeed();
        }

        private void mniLowSpeed_Click(object sender, RoutedEventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "playspeed", 0.0);
            ApplicationConfig.LocalUpdate();
            UpdateSpeed();
        }
        #endregion // Events
    }
}
