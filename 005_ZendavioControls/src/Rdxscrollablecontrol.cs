/*
 * Provides a scrollable panel and a helper for timer-driven scrolling. ScrollInfo tracks which hot
 * zone the pointer is in and turns the shared timer on or off when that zone changes. It also
 * hands out a step that grows from small to big after a set number of calls.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Each member is redeclared with new as get-only and hidden from the designer, while still
    /// returning the base value.
    /// </summary>
    public class RDXScrollableControl : XtraScrollableControl
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool HScrollVisible
        {
            get { return base.HScrollVisible; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new bool VScrollVisible
        {
            get { return base.VScrollVisible; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int DefaultHScrollBarHeight
        {
            get { return base.DefaultHScrollBarHeight; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int DefaultVScrollBarWidth
        {
            get { return base.DefaultVScrollBarWidth; }
        }
    }

    public class ScrollInfo
    {
        private HotZoneHit fZone;
        private int fCounter;
        private int fBigStepLimit;
        private int fBigStep;
        private int fSmallStep;
        private System.Windows.Forms.Timer fTimer;

        /// <summary>
        /// The argument order is limit, small step, big step, then timer. The timer must be
        /// non-null, because the Zone setter uses it on any change.
        /// </summary>
        public ScrollInfo(int aBigStepLimit, int aSmallStep, int aBigStep, System.Windows.Forms.Timer aTimer)
        {
            fBigStepLimit = aBigStepLimit;
            fBigStep = aBigStep;
            fSmallStep = aSmallStep;
            fTimer = aTimer;
        }

        public HotZoneHit Zone 
        { 
            get {return fZone;} 
            set 
            {
                if(value != fZone) 
                {
                    fCounter = 0;
                    // This compares the old zone, since fZone is updated afterwards. Going from
                    // None to Up enables the timer, and going from Up to None disables it.
                    fTimer.Enabled = (fZone == HotZoneHit.None);
                }; 

                fZone = value;
            } 
        }

        public int GetScrollStep() 
        {
            // The counter is incremented before the test. With a limit of 3, calls one to three
            // return the small step and the fourth call onward returns the big step.
            fCounter++;

            if ((fCounter > fBigStepLimit))
            {
                return fBigStep;
            }
            else
            {
                return fSmallStep;
            }
        }
    }

    public enum HotZoneHit
    {
        /// <summary>
        /// UpDown and DownDown alias Up and Down. None is the default value, so a new ScrollInfo
        /// starts with no zone.
        /// </summary>
        None, Up, Down, UpDown = Up, DownDown = Down
    }
}
