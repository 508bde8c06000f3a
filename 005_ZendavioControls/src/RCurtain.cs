/*
 * Covers a control's client area with a borderless window that shows a still screen capture of
 * that area. Show and Hide are counted: only the first Show binds the window to the owner's
 * control and makes it appear. Only the Hide that brings the count back to zero hides it,
 * optionally through an animation. While bound, the window follows moves of the owner's top-level
 * window. Its message handler hands activation back and, when ClickThrough is on, lets mouse hits
 * pass through during the hide animation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Zendavio.Common;

namespace Zendavio.Controls
{
    public class RCurtain : IDisposable
    {
        /// <summary>
        /// Static switch shared by every curtain; Hide animates only when this is true and the
        /// duration is nonzero.
        /// </summary>
        public static bool AnimateWindowsEnabled;

        /// <summary>
        /// The covering window. It has no border, icon or taskbar entry, it cannot be selected, and
        /// it is placed manually at the bounds that BindTo sets.
        /// </summary>
        private class RCurtainForm : Form
        {
            private const int WM_ACTIVATE = 0x0006;

            private RCurtain fCurtain;

            public RCurtainForm(RCurtain aCurtain)
            {
                fCurtain = aCurtain;

                FormBorderStyle = FormBorderStyle.None;
                ControlBox = false;
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;

                this.SetStyle( System.Windows.Forms.ControlStyles.Selectable, false );
                this.UpdateStyles();
            }

            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case WM_ACTIVATE:
                        // A nonzero low word means the curtain is being activated, and LParam then
                        // holds the window losing activation. Focusing that control hands the
                        // focus straight back, so the curtain does not keep it.
                        if ( (m.WParam.ToInt32() & 0xFFFF) != 0 &&
                           (m.LParam != IntPtr.Zero))
                        {
                            Control lControl = Control.FromHandle( m.LParam );
                            if ( lControl != null )
                                lControl.Focus();
                        }
                        break;

                    // Returning -1, HTTRANSPARENT, passes the mouse hit to the window underneath;
                    // this happens only while a hide animation runs with ClickThrough on.
                    case Win32.WM_NCHITTEST:
                        if (fCurtain.ClickThrough && fCurtain.fIsAnimating)
                        {
                            m.Result = new IntPtr(-1);
                            return;
                        }
                        break;
                }

                base.WndProc(ref m);
            }


        }

        /// <summary>
        /// The form is created once here and reused across every Show and Hide until Dispose.
        /// </summary>
        public RCurtain()
        {
            fForm = new RCurtainForm(this);
            ClickThrough = false;
        }

        /// <summary>
        /// A second call finds fForm null and does nothing.
        /// </summary>
        public void Dispose()
        {
            if ( fForm != null )
            {
                fForm.Dispose();
            }
            fForm = null;
        }

        public bool ClickThrough
        {
            get { return fClickThrough; }
            set { fClickThrough = value; }
        }

        /// <summary>
        /// Only the first of several nested calls does any work. After Show, Show, Hide the curtain
        /// stays visible, and the second Hide removes it. Binding happens only when the owner's
        /// handle belongs to a Windows Forms control; otherwise the window appears at its current
        /// bounds.
        /// </summary>
        public void Show(IWin32Window aOwner)
        {
            if (++fIsShowing > 1)
                return;

            Cursor.Current = Cursors.WaitCursor;

            Control lControl = Control.FromHandle(aOwner.Handle);
            if (lControl != null)
            {
                BindTo(lControl);
            }

            Appear(aOwner);
        }

        public void Hide()
        {
            Hide(0);
        }

        public void Hide(uint aAnimationDuration)
        {
            Hide(aAnimationDuration, Win32.AW_BLEND);
        }

        /// <summary>
        /// Only the call that brings the count to zero or below goes on. A zero handle, an
        /// invisible form or a failed AnimateWindow is logged, and the hide still proceeds.
        /// fIsAnimating is set around the animation for WndProc's hit test and is cleared in
        /// finally even when something throws.
        /// </summary>
        public void Hide(uint aAnimationDuration, uint aEffect)
        {
            if (--fIsShowing > 0)
                return;

            // Adds the hide flag to the chosen effect so AnimateWindow hides the window rather
            // than showing it.
            aEffect += Win32.AW_HIDE;
            fIsAnimating = true;
            try
            {
                if ((aAnimationDuration != 0) && AnimateWindowsEnabled)
                {
                    if (fForm.Handle == IntPtr.Zero)
                        ApplicationLog.LogException(new Win32Exception(), "RCurtain.Hide.Handle equals Zero");
                    if (!fForm.Visible)
                        ApplicationLog.LogException(new Win32Exception(), "RCurtain.Hide Form not visible");
                    if (!Win32.AnimateWindow(fForm.Handle, aAnimationDuration, aEffect))
                        ApplicationLog.LogException(new Win32Exception(), "RCurtain.Hide.AnimateWindows");
                }

                // Unbinding first stops moves of the old window from repositioning the curtain
                // once it is hidden.
                UnBind();
                fForm.Hide();
            }
            finally
            {
                fIsAnimating = false;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sizes the curtain to the control's client area on screen and hooks the top-level
        /// window's move and handle-destroyed events. Any earlier binding is released first so its
        /// handlers are removed.
        /// </summary>
        private void BindTo(Control aControl)
        {
            if (fBindedControl != null)
                UnBind();

            Rectangle lBounds = ComputeControlScreenBounds(aControl);

            if (fForm.Bounds != lBounds)
            {
                fForm.Bounds = lBounds;
            }


            // Attach to Bounds event
            aControl.TopLevelControl.LocationChanged += new EventHandler(bindedControl_LocationChanged);

            aControl.TopLevelControl.HandleDestroyed += new EventHandler(bindedControl_HandleDestroyed);
            // The owner is set only on the first bind. An owned form stays above its owner, and
            // TopMost is copied so that a topmost owner does not cover the curtain.
            if (fForm.Owner == null)
            {
                fForm.Owner = aControl.TopLevelControl as Form;
                if (fForm.Owner.TopMost)
                    fForm.TopMost = true;
                fForm.BringToFront();
            }

            fBindedControl = aControl;
        }


        /// <summary>
        /// Returns the client area in screen coordinates; the origin is forced to 0 so only the
        /// size of ClientRectangle is used.
        /// </summary>
        private Rectangle ComputeControlScreenBounds(Control aControl)
        {
            Rectangle aRect = aControl.ClientRectangle;
            aRect.X = 0;
            aRect.Y = 0;
            aRect = aControl.RectangleToScreen(aRect);
            return aRect;
        }

        private void UnBind()
        {
            if ((fBindedControl != null) && (fBindedControl.TopLevelControl != null))
            {
                fBindedControl.TopLevelControl.LocationChanged -= new EventHandler(bindedControl_LocationChanged);

                fBindedControl.TopLevelControl.HandleDestroyed -= new EventHandler(bindedControl_HandleDestroyed);
            }

            fBindedControl = null;
        }

        /// <summary>
        /// Follows the position only; a size change of the control is not tracked.
        /// </summary>
        private void bindedControl_LocationChanged(object sender, EventArgs e)
        {
            Rectangle aRect = ComputeControlScreenBounds(fBindedControl);

            fForm.Left = aRect.X;
            fForm.Top = aRect.Y;
            fForm.Refresh();
        }

        /// <summary>
        /// Hides the window without changing the Show count.
        /// </summary>
        private void bindedControl_HandleDestroyed(object sender, EventArgs e)
        {
            fForm.Hide();
        }

        /// <summary>
        /// Opacity stays at zero until the captured image has been painted. SW_SHOWNOACTIVATE shows
        /// the window without taking activation. ShowWindow returns nonzero when the window was
        /// already visible, which is logged.
        /// </summary>
        private void Appear(IWin32Window owner)
        {
            fForm.Opacity = 0;

            DisplayStillImage();

            if (Win32.ShowWindow(fForm.Handle, Win32.SW_SHOWNOACTIVATE))
                ApplicationLog.LogException(new Exception("Curtain already visible"));


            fForm.Refresh();

            fForm.Opacity = 1;

        }

        /// <summary>
        /// Copies the screen area under the form into a 24-bit bitmap and makes it the background.
        /// A failed copy is logged and tried once more. The new image is set before the old one is
        /// disposed, so the form never holds a disposed image. Any other failure, such as a
        /// zero-sized bitmap, is logged and clears the background.
        /// </summary>
        private void DisplayStillImage()
        {
            try
            {
                Bitmap aBitmap = new Bitmap(fForm.Bounds.Width, fForm.Bounds.Height, PixelFormat.Format24bppRgb);
                Graphics lGraphics = Graphics.FromImage(aBitmap);
                try
                {
                    try
                    {
                        lGraphics.CopyFromScreen(fForm.Bounds.Left, fForm.Bounds.Top, 0, 0, fForm.Bounds.Size);
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.LogException(e);
                        try
                        {
                            lGraphics.CopyFromScreen(fForm.Bounds.Left, fForm.Bounds.Top, 0, 0, fForm.Bounds.Size);
                        }
                        catch (Exception e2)
                        {
                            ApplicationLog.LogException(e2);
                        }
                    }
                    Image OldImg = fForm.BackgroundImage;
                    fForm.BackgroundImage = aBitmap;
                    if (OldImg != null)
                    {
                        OldImg.Dispose();
                    }
                }
                finally
                {
                    lGraphics.Dispose();
                }
            }
            catch (Exception e)
            {
                ApplicationLog.LogException(e);

                Image OldImg = fForm.BackgroundImage;
                fForm.BackgroundImage = null;
                if (OldImg != null)
                {
                    OldImg.Dispose();
                }
            }
        }

        private Form fForm;
        /// <summary>
        /// Number of Show calls not yet matched by Hide.
        /// </summary>
        private int fIsShowing;
        /// <summary>
        /// True only during Hide's animation and unbinding; read by the form's hit test.
        /// </summary>
        private bool fIsAnimating;
        private Control fBindedControl;
        private bool fClickThrough;
    }
}
