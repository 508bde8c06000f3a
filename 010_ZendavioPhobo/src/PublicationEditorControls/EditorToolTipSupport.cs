/*
 * Shows an editor tooltip for a hint after a delay, driving all timing from one DispatcherTimer
 * whose current mode decides what its next tick does. A hint request starts a 1500 ms show delay.
 * When the tooltip opens, a 30 s auto-hide starts. When it closes, a 750 ms window starts in which
 * a new hint opens at once. The tooltip's content binds to this object through the Header,
 * Description and Icon properties, which raise PropertyChanged when set.
 */
namespace Zendavio.Phobo.PublicationEditorControls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;

    public class EditorToolTipSupport : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null to invoke.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler((object)this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        private System.Windows.Controls.ToolTip fToolTip;

        private bool fTipVisible;

        private System.Windows.Threading.DispatcherTimer fTimer;

        /// <summary>
        /// Selects the action of the next tick: Show opens the tooltip, Hide closes it, and Between
        /// ends the quick-reopen window.
        /// </summary>
        private EditorToolTipSupport.TimerMode fTimerMode;

        /// <summary>
        /// Used together with Header and Description to recognise a repeat request for the hint
        /// already shown or pending.
        /// </summary>
        private string fGUID;

        private string fHeader;

        private string fDescription;

        private System.Windows.Media.ImageSource fIcon;

        public EditorToolTipSupport(System.Windows.Controls.ToolTip aToolTip)
        {
            this.fToolTip = aToolTip;
            // Bindings inside the tooltip resolve against this object, so setting Header,
            // Description or Icon updates an already open tooltip.
            this.fToolTip.DataContext = (object)this;
            this.fToolTip.Placement = PlacementMode.Mouse;
            this.fTimer = new System.Windows.Threading.DispatcherTimer();
            this.fTimer.Tick += new System.EventHandler(this.TimerTick);
        }

        public string Header
        {
            get
            {
                return this.fHeader;
            }
            set
            {
                this.fHeader = value;
                this.NotifyPropertyChanged("Header");
            }
        }

        public string Description
        {
            get
            {
                return this.fDescription;
            }
            set
            {
                this.fDescription = value;
                this.NotifyPropertyChanged("Description");
            }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get
            {
                return this.fIcon;
            }
            set
            {
                this.fIcon = value;
                this.NotifyPropertyChanged("Icon");
            }
        }

        public void DelayedShowHint(string aGUID, string aHeader, string aDescription, System.Windows.Media.ImageSource aIcon)
        {
            bool flag1 = true;
            // The Icon is not compared, so a request that differs only in icon counts as the same
            // hint.
            bool flag2 = aGUID == this.fGUID && aHeader == this.Header && aDescription == this.Description;
            if (this.fTipVisible)
            {
                if (flag2)
                    return;
                // Moving from one visible hint to another closes the tooltip and reopens it at
                // once with the new content, skipping the show delay.
                this.HideToolTip();
                flag1 = false;
            }
            else
            {
                if (flag2 && this.fTimerMode == EditorToolTipSupport.TimerMode.Show)
                    return;
                // In Between mode the previous tip closed less than 750 ms ago, so this hint shows
                // immediately. In any other mode, None included, the 1500 ms delay starts. For
                // example, a request 300 ms after a hide opens at once, and one at 900 ms waits
                // 1.5 s.
                flag1 = this.fTimerMode != EditorToolTipSupport.TimerMode.Between;
            }

            // Content is assigned before the tooltip opens, so it never shows the previous hint's
            // text.
            this.fGUID = aGUID;
            this.Header = aHeader;
            this.Description = aDescription;
            this.Icon = aIcon;

            if (flag1)
                this.StartShowTimer();
            else
                this.ShowToolTip();
        }

        public void DoHideToolTip()
        {
            // Closing an open tip starts the 750 ms quick-reopen window. Otherwise a pending show,
            // or an open window, is cancelled.
            if (this.fTipVisible)
                this.HideToolTip();
            else
                this.StopTimer();
        }

        private void HideToolTip()
        {
            this.StartBetweenTimer();
            this.fToolTip.IsOpen = false;
            this.fTipVisible = false;
        }

        private void ShowToolTip()
        {
            this.StartHideTimer();
            this.fToolTip.IsOpen = true;
            this.fTipVisible = true;
        }

        private void StartBetweenTimer()
        {
            // Disabling before changing Interval restarts the countdown from zero with the new
            // length.
            this.fTimer.IsEnabled = false;
            this.fTimerMode = EditorToolTipSupport.TimerMode.Between;
            this.fTimer.Interval = System.TimeSpan.FromMilliseconds(750.0);
            this.fTimer.IsEnabled = true;
        }

        private void StartHideTimer()
        {
            this.fTimer.IsEnabled = false;
            this.fTimerMode = EditorToolTipSupport.TimerMode.Hide;
            this.fTimer.Interval = System.TimeSpan.FromMilliseconds(30000.0);
            this.fTimer.IsEnabled = true;
        }

        private void StartShowTimer()
        {
            this.fTimer.IsEnabled = false;
            this.fTimerMode = EditorToolTipSupport.TimerMode.Show;
            this.fTimer.Interval = System.TimeSpan.FromMilliseconds(1500.0);
            this.fTimer.IsEnabled = true;
        }

        private void StopTimer()
        {
            this.fTimer.IsEnabled = false;
            this.fTimerMode = EditorToolTipSupport.TimerMode.None;
        }

        private void TimerTick(object sender, System.EventArgs e)
        {
            // A tip left alone cycles Show, then Hide after 30 s, then Between for 750 ms, then
            // None.
            switch (this.fTimerMode)
            {
                case EditorToolTipSupport.TimerMode.Show:
                    this.ShowToolTip();
                    break;

                case EditorToolTipSupport.TimerMode.Hide:
                    this.HideToolTip();
                    break;

                case EditorToolTipSupport.TimerMode.Between:
                    this.StopTimer();
                    break;

                default:
                    this.fTimer.IsEnabled = false;
                    break;
            }
        }

        private enum TimerMode
        {
            None,
            Show,
            Hide,
            Between,
        }
    }
}
