/*
 * Runs a full-screen, modal slideshow of the publication's multipage spreads, drawn by a hosted
 * WPF preview control and driven by toolbar buttons, keys and a play timer. Every navigation path
 * ends in SetPage, which records the index, picks a page mode and calls RefreshEditor to rebuild
 * and zoom the preview. Multipage 0 is both the opening cover and, when fLastPage is set, the
 * closing state reached after the highest index, so fLastPage and MultipageIndex together make up
 * the position. Speed and looping are read from per-form config each time they are used, so
 * changes in the settings menu apply at once. On close, the editor that opened the preview is
 * moved to the page last shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zendavio.BrimeRel;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.Phobo.Preview;
using ApplicationConfig = Zendavio.Phobo.Config;
using System.Windows.Controls;
using Zendavio.Phobo.Properties;


namespace Zendavio.Phobo
{
    public partial class frmPreview : frmCommon
    {
        /// <summary>
        /// True when the preview is at the closing state, which is multipage 0 shown in Last mode
        /// after the final spread. Next, Prev, StartPlay and the timer all branch on it.
        /// </summary>
        private bool fLastPage;

        /// <summary>
        /// Editor that opened the preview. Its MultipageIndex sets the starting page on load, and
        /// it is sent back to the previewed page on close, so it must be assigned before the form
        /// is shown.
        /// </summary>
        private ucPublicationEditor fPublicationEditor;
        /// <summary>
        /// Index of the multipage currently shown. At 0 it only means something together with
        /// fLastPage.
        /// </summary>
        private int MultipageIndex;

        // initialized public so generation events could edit this multipage
        public EdContainerMultiPage MultiPage;

        /// <summary>
        /// Mode passed to ZoomView, recomputed by every SetPage call.
        /// </summary>
        wcSpreadPreview.enWPFPreviewPageMode fWPFPreviewPageMode;

        public frmPreview()
        {
            InitializeComponent();

            tlbPlayBar.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.PlayBar);
            pumSettings.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);

            // Padding is a struct, so the margin is copied, its left side changed and the copy
            // written back; the designer's top and bottom margins are kept.
            Padding lPadding = btnSettings.Margin;
            lPadding.Left = 17;
            btnSettings.Margin = lPadding;
        }

        #region show fullscreen
        /// <summary>
        /// Show an instance of frmPreview with borders and titlebar hidden
        /// </summary>
        public static void ShowFullScreenPreview(ucPublicationEditor aPublicationEditor)
        {
            // The using block disposes the form once the modal ShowDialog returns.
            using (frmPreview lPreview = new frmPreview())
            {
                // frmPreview has no borders or titlebar
                lPreview.FormBorderStyle = FormBorderStyle.None;

                // start at 0,0 until the screen is known
                lPreview.Location = new Point(0, 0);

                // get the Screen of frmMain
                Screen lScreen = Screen.FromControl(Program.MainForm);

                // fallback to primary Screen
                if (lScreen == null)
                {
                    lScreen = Screen.PrimaryScreen;
                }

                // maximize without borders and titlebar
                lPreview.Size = new Size(lScreen.Bounds.Width, lScreen.Bounds.Height);
                // Size and location come from the full screen bounds rather than the working area,
                // so the form also covers the taskbar.
                lPreview.Location = lScreen.Bounds.Location;

                // set the preview editor
                lPreview.fPublicationEditor = aPublicationEditor;

                // show the form
                lPreview.ShowDialog(Program.MainForm);
            }
        }

        /// <summary>
        /// Handles the frmPreview_Load event
        /// </summary>
        private void frmPreview_Load(object sender, EventArgs e)
        {
            // Sets the timer interval from stored config before playback can start, replacing the
            // designer's 1000 ms.
            UpdateSpeed();
            // Opens on the page the editor was showing. fLastPage is still false here, so index 0
            // opens as the first cover.
            SetPage(fPublicationEditor.MultipageIndex);

            // set position
            tlbPlayBar.Location = new Point(
              (pnlPlaybar.Width - tlbPlayBar.Width) / 2,
              (pnlPlaybar.Height - tlbPlayBar.Height) / 2);

            // initialize this form's functions after the UI is loaded (so it is faster to load)
            Focus();
            AnimateShow();
        }
        private void frmPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only an editor that is still visible is moved to the page the preview ended on;
            // AnimateHide runs either way.
            if (fPublicationEditor.Visible)
            {
                fPublicationEditor.ShowMultipage(MultipageIndex);
            }
            // animate
            AnimateHide();
        }
        #endregion

        #region playback
        /// <summary>
        /// Maps the stored playspeed to a timer interval: above 1 gives 800 ms, exactly 1 gives
        /// 1500 ms and below 1 gives 3000 ms. The menu stores 2, 1 and 0, and a missing value
        /// defaults to 1. The three branches cover every integer, so an interval is always set.
        /// </summary>
        private void UpdateSpeed()
        {
            int lPlaySpeed = ApplicationConfig.GetFormConfig(this, "playspeed", 1);

            if (lPlaySpeed > 1)
            {
                tmrPreview.Interval = 800;
            }
            else if (lPlaySpeed == 1)
            {
                tmrPreview.Interval = 1500;
            }
            else if (lPlaySpeed < 1)
            {
                tmrPreview.Interval = 3000;
            }
        }
        /// <summary>
        /// Index 0 is shown in Last mode when fLastPage is set and in First mode otherwise; any
        /// other index uses Normal. This method only reads fLastPage, so callers set it before
        /// calling.
        /// </summary>
        public void SetPage(int aMultipageIndex)
        {
            MultipageIndex = aMultipageIndex;
            fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.Normal;
            if (aMultipageIndex == 0)
            {
                if (fLastPage)
                {
                    fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.Last;
                }
                else
                {
                    fWPFPreviewPageMode = wcSpreadPreview.enWPFPreviewPageMode.First;
                }
            }
            RefreshEditor();
        }

        /// <summary>
        /// Loads the multipage for the index from the global multipage list in preview drawing
        /// mode; RefreshEditor stores the result in MultiPage.
        /// </summary>
        public EdContainerMultiPage LoadSpreadEditor(int aMultipageIndex)
        {
            EdContainerMultiPage lMultipageControls = DataPublication.LoadMultiPage(aMultipageIndex,
                DataPublication.GPublicationMultiPageList, EdCoordinateConvertor.enDrawingMode.Preview);
            return lMultipageControls;
        }

        /// <summary>
        /// Rebuilds the preview on every page change: it loads the multipage, builds its context,
        /// initializes the WPF control, then zooms so the context's cover page fits, using the page
        /// mode chosen in SetPage.
        /// </summary>
        public void RefreshEditor()
        {
            MultiPage = LoadSpreadEditor(MultipageIndex);

            // update the WPF preview
            IMultipageContext lMultiPageContext = DataPublication.CreateMultipageHelper(MultipageIndex,
                EdCoordinateConvertor.enDrawingMode.Preview);

            // set the multipage to the editor
            wcoSpreadPreview.InitWPFPreview(MultiPage, lMultiPageContext, MultipageIndex);

            // zoom the preview to fit the coverpage
            double v = wcoSpreadPreview.GetFitPageZoomPreview(lMultiPageContext.CoverPage, MultiPage);
            wcoSpreadPreview.ZoomView(v, fWPFPreviewPageMode);
        }
        #endregion

        #region preview navigation
        /// <summary>
        /// Each manual navigation stops playback first; the timer calls Next(false) to avoid this.
        /// </summary>
        private void First()
        {
            StopPlay();
            fLastPage = false;
            SetPage(0);
        }

        /// <summary>
        /// From the closing state, Prev goes back to the highest index rather than to 0. Otherwise
        /// it steps back one, so with highest index 3 and the closing state shown it clears
        /// fLastPage and shows 3. At index 0 in First mode the result is -1, and the page stays as
        /// it is.
        /// </summary>
        private void Prev()
        {
            StopPlay();
            int lPage;

            if (fLastPage)
            {
                // coming from last page
                fLastPage = false;
                lPage = DataPublication.GPublicationMultiPageList.MaxMultipageIndex();
            }
            else
            {
                // normal decrease by one (left page)
                lPage = MultipageIndex - 1;
            }

            if (lPage >= 0)
            {
                SetPage(lPage);
            }
        }

        private void Next()
        {
            Next(true);
        }
        /// <summary>
        /// Example with highest index 3: from index 2, Next shows 3. From 3, lPage becomes 4, which
        /// equals 3 + 1, so fLastPage is set and index 0 is shown in Last mode. When the closing
        /// state is already shown, a manual Next (aStopPlay true) shows the closing state again.
        /// </summary>
        private void Next(bool aStopPlay)
        {
            if (aStopPlay)
            {
                StopPlay();
            }

            if (!fLastPage)
            {
                int lPage = MultipageIndex + 1;

                if (lPage == DataPublication.GPublicationMultiPageList.MaxMultipageIndex() + 1)
                {
                    fLastPage = true;
                    lPage = 0;
                }

                if (lPage <= DataPublication.GPublicationMultiPageList.MaxMultipageIndex())
                {
                    SetPage(lPage);
                }
            }
            else
            {
                // Only timer-driven calls restart the loop. With playloop on, fLastPage is
                // cleared, so the SetPage below shows index 0 as the first cover and playback
                // continues.
                if (!aStopPlay)
                {
                    // reset loop
                    if (ApplicationConfig.GetFormConfig(this, "playloop", false))
                    {
                        fLastPage = false;
                    }
                }

                SetPage(0);
            }
        }

        /// <summary>
        /// Jumps straight to the closing state without passing through the other spreads.
        /// </summary>
        private void Last()
        {
            StopPlay();
            fLastPage = true;
            SetPage(0);
        }
        #endregion

        #region events

        // play timer event
        private void tmrPreview_Tick(object sender, EventArgs e)
        {
            // Advances without stopping the timer, then stops it once the closing state is reached
            // unless looping is on. With looping, the tick that reaches the closing state shows
            // it, and the next tick returns to the first cover.
            Next(false);

            if (fLastPage && (!ApplicationConfig.GetFormConfig(this, "playloop", false)))
            {
                StopPlay();
            }
        }

        /// <summary>
        /// A click on the right page moves forward and any other click moves back; both stop
        /// playback.
        /// </summary>
        private void ucSpreadEditor_PageMouseClick(bool aRightPage)
        {
            if (aRightPage)
            {
                // go next
                Next();
            }
            else
            {
                // go previous
                Prev();
            }
        }

        // navigation events
        private void btnFirst_Click(object sender, EventArgs e)
        {
            First();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            Prev();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            Last();
        }

        private void btnPlayPause_Click(object sender, EventArgs e)
        {
            TogglePlay();
        }
        private void TogglePlay()
        {
            if (tmrPreview.Enabled)
            {
                StopPlay();
            }
            else
            {
                StartPlay();
            }
        }

        /// <summary>
        /// StopPlay and StartPlay each act only when the timer state actually changes, so repeated
        /// calls leave the button images and the timer untouched.
        /// </summary>
        private void StopPlay()
        {
            if (tmrPreview.Enabled)
            {
                btnPlayPause.Image = Resources.play_play;
                btnPlayPause.ImageHot = Resources.play_play_sel;
                btnPlayPause.ImagePressed = Resources.play_play_dwn;
                tmrPreview.Enabled = false;
            }
        }

        private void StartPlay()
        {
            // Playback cannot start from the closing state; the user must first move off it, for
            // example with First or Prev.
            if ((!tmrPreview.Enabled) && (!fLastPage))
            {
                btnPlayPause.Image = Resources.play_pause;
                btnPlayPause.ImageHot = Resources.play_pause_sel;
                btnPlayPause.ImagePressed = Resources.play_pause_dwn;
                tmrPreview.Enabled = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, which raises FormClosed. Escape
            // takes the same path.
            DialogResult = DialogResult.Cancel;
        }

        // settings events
        private void pubSettings_Opening(object sender, CancelEventArgs e)
        {
            // Check marks are rebuilt from config each time the menu opens, using the same
            // thresholds as UpdateSpeed, so they match the interval in use.
            mniLoop.Checked = ApplicationConfig.GetFormConfig(this, "playloop", false);
            int lPlaySpeed = ApplicationConfig.GetFormConfig(this, "playspeed", 1);
            mniHighSpeed.Checked = (lPlaySpeed > 1);
            mniMediumSpeed.Checked = (lPlaySpeed == 1);
            mniLowSpeed.Checked = (lPlaySpeed < 1);
        }

        private void mniHighSpeed_Click(object sender, EventArgs e)
        {
            // Each speed item stores its value, persists the config with LocalUpdate and applies
            // the new interval straight away.
            ApplicationConfig.SetFormConfig(this, "playspeed", 2);
            ApplicationConfig.LocalUpdate();
            UpdateSpeed();
        }

        private void mniMediumSpeed_Click(object sender, EventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "playspeed", 1);
            ApplicationConfig.LocalUpdate();
            UpdateSpeed();
        }

        private void mniLowSpeed_Click(object sender, EventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "playspeed", 0);
            ApplicationConfig.LocalUpdate();
            UpdateSpeed();
        }

        /// <summary>
        /// Flips the stored loop flag. The timer reads it on every tick, so the change affects a
        /// playback that is already running.
        /// </summary>
        private void mniLoop_Click(object sender, EventArgs e)
        {
            bool lLoop = ApplicationConfig.GetFormConfig(this, "playloop", false);
            ApplicationConfig.SetFormConfig(this, "playloop", !lLoop);
            ApplicationConfig.LocalUpdate();
        }
        #endregion

        #region override
        // allow form to catch key presses
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This runs before the focused control handles the key, so these keys work wherever
            // focus is; returning true marks them as handled.
            if (keyData == Keys.Escape)
            {
                // close
                DialogResult = DialogResult.Cancel;
                return true;
            }
            else if (keyData == Keys.Space)
            {
                // toggle play
                TogglePlay();
                return true;
            }
            else if (keyData == Keys.Left)
            {
                // previous
                Prev();
                return true;
            }
            else if (keyData == Keys.Right)
            {
                // next
                Next();
                return true;
            }
            else if (keyData == Keys.Home)
            {
                // first
                First();
                return true;
            }
            else if (keyData == Keys.End)
            {
                // last
                Last();
                return true;
            }

            // Other keys return false without calling the base class, so they are reported as not
            // handled.
            return false;
        }
        #endregion
    }
}
