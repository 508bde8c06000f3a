/*
 * A ListView that adds vertical auto-scroll while dragging over it, rubber-band selection drawn by
 * a SelectionAdorner, an event that hands item drags to outside code, a TileSize property, and a
 * lookup that turns a point into an insert position in a wrapped tile layout. The preview drag
 * events set the scroll direction and start a 20 ms timer when the pointer is within 32 pixels of
 * the top or bottom. Each tick scrolls the inner ScrollViewer. Mouse down records the press point
 * and decides whether a following move starts a selection or an item drag. Escape cancels a
 * visible selection. GetRelativeItemAt finds the row and hands off to FindInRow for the position
 * within it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Zendavio.Common.WPF
{
    /// <summary>
    /// ListView s nastavitelny velikosti ikon a drag&amp;drop scrollem
    /// </summary>
    public class RListView : ListView
    {
        /// <summary>
        /// Velka velikost ikony
        /// </summary>
        public static readonly DependencyProperty TileSizeProperty =
            DependencyProperty.RegisterAttached(
            "TileSize",
            typeof(Size),
            typeof(RListView),
            new FrameworkPropertyMetadata(new Size(150.0, 150.0)));

        /// <summary>
        /// Nastaveny nakonec Effect po volani DoDragDrop
        /// </summary>
        public DragDropEffects? LastEffect = null;

        /// <summary>
        /// Ticks before the step grows. At 20 ms, 60 ticks is about 1.2 seconds of 8-pixel steps,
        /// after which each tick moves 16 pixels.
        /// </summary>
        private int fBigStepLimit = 60;
        private int fBigStep = 16;
        private int fSmallStep = 8;
        /// <summary>
        /// Set by SetHotZone: -1 scrolls up and 1 scrolls down; the step is multiplied by it.
        /// </summary>
        private int fScrollDirection = 1;
        private int fCounter;
        /// <summary>
        /// A countdown for stopping the scroll, armed with 2 by a drag leave. The first tick lowers
        /// it to 1 and still scrolls; the second lowers it to 0 and stops without scrolling.
        /// StartScroll resets it to 0, which cancels a pending stop.
        /// </summary>
        private int fStopScroll;

        public bool IgnoreNextEnter;

        private DispatcherTimer fDragScrollTimer;

        /// <summary>
        /// The press point in this control's coordinates. It serves as the anchor of the selection
        /// rectangle, the base for the move thresholds, and the hit-test point for finding the
        /// dragged item.
        /// </summary>
        public Point fLastMouseDown = new Point();

        private SelectionAdorner fSelectionAdorner;               // zobrazovac dragu
        private bool fSelectionEnabled;                             // je povolen drag

        private bool fDragItemEnabled;                              // je povolen drag itemu

        /// <summary>
        /// Delegat pro handlovani ListViewItemDrag
        /// </summary>
        /// <param name="aListView">     RListView ve kterem drag probihal</param>
        /// <param name="aItem">         ListViewItem jenz byl pro drag vybran</param>
        public delegate void ListViewItemDragEvent(System.Windows.Controls.ListView aListView, ListViewItem aItem);

        /// <summary>
        /// Event pro implementaci vlastniho dragu polozek
        /// Obsluha by mela zavolat DragDrop.DoDragDrop(aSource, aData, aAllowedEffects)
        /// </summary>
        [System.ComponentModel.Category("Zendavio added")]
        public event ListViewItemDragEvent ListViewItemDrag;


        /// <summary>
        /// The inner ScrollViewer is looked up on every tick. fCounter counts ticks since the timer
        /// last started, so the step grows only after the pointer has stayed in a band.
        /// </summary>
        private void fDragScrollTimer_Tick(object sender, EventArgs e)
        {
            if (fStopScroll > 0)
            {
                --fStopScroll;

                if (fStopScroll == 0)
                {
                    StopScroll();
                    return;
                }
            }

            ScrollViewer scroll = WPFUtils.FindChild<ScrollViewer>(this);

            if (scroll != null)
            {
                ++fCounter;

                int step = (fCounter > fBigStepLimit ? fBigStep : fSmallStep);

                scroll.ScrollToVerticalOffset(scroll.VerticalOffset + fScrollDirection * step);
            }
        }

        private void StopScroll()
        {
            if (fDragScrollTimer != null)
            {
                fDragScrollTimer.Stop();
            }
        }

        /// <summary>
        /// fCounter is reset only when the timer is not already running, so repeated DragOver
        /// events inside a band keep the accumulated speed.
        /// </summary>
        private void StartScroll()
        {
            fStopScroll = 0;

            if (fDragScrollTimer == null)
            {
                fDragScrollTimer = new DispatcherTimer();
                fDragScrollTimer.Tick += new EventHandler(fDragScrollTimer_Tick);
                fDragScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
            }

            if (!fDragScrollTimer.IsEnabled)
            {
                fCounter = 0;
                fDragScrollTimer.Start();
            }
        }

        /// <summary>
        /// Uses DesiredSize.Height. For example, with a height of 300, Y below 32 scrolls up, Y
        /// above 268 scrolls down, and a point in the middle stops the timer at once.
        /// </summary>
        private void SetHotZone(Point aWhere)
        {
            if (aWhere.Y < 32)
            {
                fScrollDirection = -1;
                StartScroll();
            }
            else if (aWhere.Y > DesiredSize.Height - 32)
            {
                fScrollDirection = 1;
                StartScroll();
            }
            else
            {
                StopScroll();
            }
        }

        protected override void OnPreviewDragEnter(DragEventArgs e)
        {
            try
            {
                base.OnPreviewDragEnter(e);

                // When another handler has already marked the event handled, the scroll state is
                // left unchanged.
                if (!e.Handled)
                {
                    SetHotZone(e.GetPosition(this));
                }
            }
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
        }

        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            try
            {
                base.OnPreviewDragOver(e);

                if (!e.Handled)
                {
                    SetHotZone(e.GetPosition(this));
                }
            }
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
        }

        protected override void OnPreviewDrop(DragEventArgs e)
        {
            try
            {
                // A drop stops the scrolling immediately, whether or not the event was handled.
                base.OnPreviewDrop(e);

                StopScroll();
            }
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
        }

        protected override void OnPreviewDragLeave(DragEventArgs e)
        {
            try
            {
                base.OnPreviewDragLeave(e);

                // The scroll is not stopped here. Arming the countdown lets a following DragEnter
                // or DragOver, through StartScroll, cancel the stop before the timer reaches it.
                if (!e.Handled)
                {
                    fStopScroll = 2;
                }
            }
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // fDragItemEnabled comes from the last press, so releasing after a press outside any
            // item clears the whole selection in Extended mode.
            if ((SelectionMode == System.Windows.Controls.SelectionMode.Extended) && !fDragItemEnabled)
            {
                // kdyz pustime tlacitko mysi mimo Item, tak odselectnout vsechno
                SelectedItems.Clear();
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // This runs on the tunnelling pass, so the press point and both flags are recorded
            // before child elements see the press.
            fLastMouseDown = e.GetPosition(this);

            DependencyObject originalSource = e.OriginalSource as DependencyObject;

            // povolit dragItem jen tehdy, kud kliknuti padlo do Itemu
            fDragItemEnabled = (WPFUtils.FindParent<ListViewItem>(originalSource) != null);

            // Rubber-band selection needs Extended mode, the left button, and a press that is
            // neither on a scrollbar nor inside an item. It therefore never coincides with
            // fDragItemEnabled.
            fSelectionEnabled = (SelectionMode == System.Windows.Controls.SelectionMode.Extended) && (e.ChangedButton == MouseButton.Left) && (WPFUtils.FindParent<ScrollBar>(originalSource) == null) && !fDragItemEnabled;

            if (!IsKeyboardFocused)
            {
                Keyboard.Focus(this);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point mousePos = e.GetPosition(this);

                Vector diff = fLastMouseDown - mousePos;

                if (fSelectionEnabled)
                {
                    // A fixed 4-pixel threshold applies. For example, a press at (10,10) and a
                    // move to (13,16) gives a diff of (-3,-6), so |Y|>4 starts the selection. The
                    // adorner is created once and reused, and StartSelection is called again with
                    // the anchor and the current point on each qualifying move.
                    if (Math.Abs(diff.X) > 4 || Math.Abs(diff.Y) > 4)
                    {
                        if (fSelectionAdorner == null)
                        {
                            fSelectionAdorner = SelectionAdorner.CreateSelectionAdorner(this);
                        }

                        fSelectionAdorner.StartSelection(fLastMouseDown, mousePos);
                        e.Handled = true;
                    }
                }
                else if (fDragItemEnabled)
                {
                    // Item drags use the system drag distances instead of the 4-pixel threshold
                    // used for selection.
                    if ((Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance) || (Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
                    {
                        // Resolved from the element at the press point, not from the element
                        // under the current move.
                        ListViewItem item = WPFUtils.FindParent<ListViewItem>(InputHitTest(fLastMouseDown) as DependencyObject);

                        // The item can be null if the press point no longer hits a ListViewItem.
                        // It is passed to subscribers as is. Without subscribers the move is left
                        // unhandled.
                        if (ListViewItemDrag != null)
                        {
                            ListViewItemDrag(this, item);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (SelectionMode == System.Windows.Controls.SelectionMode.Extended)
            {
                // Escape acts only while the adorner is visible. Clearing fSelectionEnabled stops
                // further moves from restarting the rectangle until the next press.
                if ((e.Key == Key.Escape) && (fSelectionAdorner != null) && (fSelectionAdorner.Visibility == Visibility.Visible))
                {
                    e.Handled = true;
                    fSelectionEnabled = false;
                    fSelectionAdorner.EndSelection();
                    SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// Vytahne ListViewItem zadaneho indexu
        /// </summary>
        /// <param name="aIndex">Index polozky</param>
        /// <returns>   Nalezena polozka</returns>
        public ListViewItem GetListViewItem(int aIndex)
        {
            // Returns null until containers are generated, or when the index has no container; the
            // lookups below treat that as failure.
            if (ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return ItemContainerGenerator.ContainerFromIndex(aIndex) as ListViewItem;
        }

        /// <summary>
        /// Zjisti index polozky a jestli ma byt container pred nebo za touto hodnotou
        /// </summary>
        /// <param name="aWhere">   Bod, v kterem se klika</param>
        /// <param name="aItemIndex"> Relativni index prvku, do ktereho se cili</param>
        /// <param name="aBefore">  True pokud se ma vkladat pred tuto polozku</param>
        /// <returns>True pokud je jo poloha nalezena uspesne</returns>
        public bool GetRelativeItemAt(Point aWhere, out int aItemIndex, out bool aBefore)
        {
            aItemIndex = 0;
            aBefore = false;

            // Works through the rows from top to bottom using each row's first item. A point above
            // that item's rectangle goes before it, and a point within its height goes to
            // FindInRow. Otherwise the remaining items with the same top are skipped to reach the
            // next row. Example: 150-high tiles three per row at Y 0 and 150, with Y=200: item 0
            // spans 0–150, items 1 and 2 are skipped, and item 3 spans 150–300, so FindInRow(3,
            // 150, …) decides.
            int index = 0;

            while (index < Items.Count)
            {
                ListViewItem item = GetListViewItem(index);

                if (item == null)
                {
                    return false;
                }

                Point itemPos = item.TranslatePoint(new Point(), this);

                Rect rect = new Rect(itemPos, item.DesiredSize);

                // This covers a point above the first row or in a gap between rows.
                if (aWhere.Y < rect.Top)
                {
                    // item in previous row
                    aItemIndex = index;
                    aBefore = true;

                    return true;
                }
                else if (aWhere.Y <= rect.Bottom)
                {
                    // click is in row
                    return FindInRow(index, itemPos.Y, aWhere, out aItemIndex, out aBefore);
                }

                ++index;

                for (; index < Items.Count; ++index)
                {
                    // find items in next row
                    item = GetListViewItem(index);

                    if (item == null)
                    {
                        return false;
                    }

                    Point nextitemPos = item.TranslatePoint(new Point(), this);

                    // Row tops are compared with a 0.1 tolerance, because translated positions are
                    // doubles that may differ slightly within one row.
                    if (Math.Abs(nextitemPos.Y - itemPos.Y) > 0.1)
                    {
                        break;
                    }
                }
            }

            // behind last item
            aItemIndex = Math.Max(0, Items.Count - 1);
            // This is reached when the point lies below every row, and also when the list is
            // empty, in which case Math.Max keeps the index at 0 and the method still returns
            // true.
            aBefore = false;

            return true;
        }

        /// <summary>
        /// Skips items in the row whose horizontal midpoint lies at or left of the point. The first
        /// item not skipped gets aBefore true. Example: tiles of width 150 at X 0, 150 and 300,
        /// with X=200: item 0 (midpoint 75) is skipped and item 1 (midpoint 225) is chosen. For
        /// X=400 all three are skipped, and the first item of the next row is chosen, since its top
        /// differs. On the last row the point falls through to after the last item.
        /// </summary>
        private bool FindInRow(int aIndex, double aRowTop, Point aWhere, out int aItemIndex, out bool aBefore)
        {
            aItemIndex = 0;
            aBefore = false;

            for (int index = aIndex; index < Items.Count; ++index)
            {
                // find the 1st item in row
                ListViewItem item = GetListViewItem(index);

                if (item == null)
                {
                    return false;
                }

                Point itemPos = item.TranslatePoint(new Point(), this);

                if ((Math.Abs(itemPos.Y - aRowTop) <= 0.1) &&
                    (aWhere.X >= itemPos.X + item.DesiredSize.Width / 2))
                {
                    continue;
                }

                aItemIndex = index;
                aBefore = true;

                return true;
            }

            // behind last item
            aItemIndex = Math.Max(0, Items.Count - 1);
            aBefore = false;

            return true;
        }

        /// <summary>
        /// Obsluha velikosti ikon aplikace
        /// </summary>
        public Size TileSize
        {
            get
            {
                // Uses the attached property registered on RListView with a default of 150×150.
                // The wrapper reads and writes it on this instance.
                return (Size)GetValue(TileSizeProperty);
            }
            set
            {
                SetValue(TileSizeProperty, value);
            }
        }
    }
}
