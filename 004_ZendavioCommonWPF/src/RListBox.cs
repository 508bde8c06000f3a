/*
 * A ListBox that scrolls sideways when a dragged item is held near its left or right edge, and
 * that maps a point to an item slot in a horizontal row. OnDragOver picks a HotZone from the
 * pointer's X position. The HotZone setter starts or stops a 20 ms DispatcherTimer, which is
 * created on first use. Each tick moves the inner ScrollViewer by fScrollStep pixels toward the
 * zone. Drop and DragLeave reset the zone to None. FindInRow reads item containers through
 * GetListBoxItem.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Zendavio.Common.WPF
{
	public class RListBox : ListBox
	{
		/// <summary>
		/// The scroll step is in pixels per tick; at the 20 ms interval, 16 pixels is about 800
		/// pixels per second.
		/// </summary>
		private int fScrollStep = 16;

		public RListBox()
		{
		}

        public enum DragHotZone
        {
            None,
            Left,
            Right
        }

        private DispatcherTimer fDragScrollTimer;
        private DragHotZone fHotZone;

        /// <summary>
        /// The setter acts only when the value changes. None stops the timer. Left or Right creates
        /// the timer once, keeps it for later drags, and starts it.
        /// </summary>
        private DragHotZone HotZone
        {
            get
            {
                return fHotZone;
            }
            set
            {
                if (value != fHotZone)
                {
                    fHotZone = value;

                    if (fHotZone == DragHotZone.None)
                    {
                        if (fDragScrollTimer != null)
                        {
                            fDragScrollTimer.Stop();
                        }
                    }
                    else
                    {
                        if (fDragScrollTimer == null)
                        {
                            fDragScrollTimer = new DispatcherTimer();
                            fDragScrollTimer.Tick += new EventHandler(fDragScrollTimer_Tick);
                            fDragScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
                        }

                        fDragScrollTimer.Start();
                    }
                }
            }
        }

		/// <summary>
		/// HotZone is read on every tick, so moving from the left band to the right band reverses
		/// the scroll without restarting the timer.
		/// </summary>
		private void fDragScrollTimer_Tick(object sender, EventArgs e)
		{
			ScrollViewer scroll = WPFUtils.FindChild<ScrollViewer>(this);

			if (scroll != null)
			{
				if (HotZone == DragHotZone.Left)
				{
					scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset - fScrollStep);
				}
				else if (HotZone == DragHotZone.Right)
				{
					scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset + fScrollStep);
				}
			}
		}

		/// <summary>
		/// The edge bands are 32 pixels wide and are measured against DesiredSize.Width. For
		/// example, with a width of 400, X below 32 scrolls left, X above 368 scrolls right, and
		/// anything between stops the scrolling.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			try
			{
				Point mousePos = e.GetPosition(this);

				if (mousePos.X < 32)
				{
					HotZone = DragHotZone.Left;
				}
				else if (mousePos.X > DesiredSize.Width - 32)
				{
					HotZone = DragHotZone.Right;
				}
				else
				{
					HotZone = DragHotZone.None;
				}
			}
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
		}

		protected override void OnDrop(DragEventArgs e)
		{
			try
			{
				HotZone = DragHotZone.None;
			}
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
		}

		protected override void OnDragLeave(DragEventArgs e)
		{
			try
			{
				// The zone is cleared when the drag leaves; a later DragOver sets it again.
				HotZone = DragHotZone.None;
			}
            catch (Exception _Exception)
            {
                ApplicationLog.LogException(_Exception);
            }
		}

		/// <summary>
		/// Walks the item containers left to right. It returns false if a container is missing or
		/// the point lies outside any item's vertical span before a match is found. aIn tells
		/// whether the point lies on an item or in a gap, and aBefore tells whether it is on that
		/// item's left side. Example: with zero-margin items at X 0–100 and 100–200, X=150 passes
		/// item 0 (prev=100), then matches item 1 with aIn true and aBefore false, since 150 is not
		/// below the midpoint of 150.
		/// </summary>
		public bool FindInRow(Point aWhere, out int aItemIndex, out bool aBefore, out bool aIn)
		{
			aItemIndex = 0;
			aBefore = false;
			aIn = false;

			double prev = 0.0;

			for (int index = 0; index < Items.Count; ++index)
			{
				ListBoxItem item = GetListBoxItem(index);

				if (item == null)
				{
					return false;
				}

				Point itemPos = item.TranslatePoint(new Point(), this);

				if ((aWhere.Y < itemPos.Y) ||
					(aWhere.Y > itemPos.Y + item.DesiredSize.Height))
				{
					// click is in wrong row
					return false;
				}

				itemPos.X += item.Margin.Left;

				// The point is in the gap before this item's left margin. It goes before this item
				// unless it is nearer the previous item's right edge (prev), in which case it goes
				// after that item.
				if (aWhere.X < itemPos.X)
				{
					aIn = false;
					aItemIndex = index;
					aBefore = true;

					if (index > 0)
					{
						// check previous item
						if (aWhere.X < (itemPos.X + prev) / 2)
						{
							aItemIndex = index - 1;
							aBefore = false;
						}
					}

					return true;
				}

				// itemPos.X already includes Margin.Left, so subtracting both margins from
				// DesiredSize.Width, which includes them, gives the right edge of the item inside
				// its right margin.
				prev = itemPos.X + item.DesiredSize.Width - item.Margin.Right - item.Margin.Left;

				if (aWhere.X < prev)
				{
					// item in this column
					aIn = true;
					aItemIndex = index;
					aBefore = (aWhere.X < ((itemPos.X + prev) / 2));

					return true;
				}
			}


			// Past every item, the point counts as inside the last item, after it. With no items
			// this returns true with aItemIndex -1.
			aIn = true;
			aItemIndex = Items.Count - 1;
			aBefore = false;

			return true;
		}

		/// <summary>
		/// Vytahne ListBoxItem zadaneho indexu
		/// </summary>
		/// <param name="aIndex">Index polozky</param>
		/// <returns>   Nalezena polozka</returns>
		public ListBoxItem GetListBoxItem(int aIndex)
		{
			// Returns null until the generator reports its containers are generated.
			// ContainerFromIndex also gives null for an index that has no container, and callers
			// treat null as failure.
			if (ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
			{
				return null;
			}
			return ItemContainerGenerator.ContainerFromIndex(aIndex) as ListBoxItem;
		}
	}
}
