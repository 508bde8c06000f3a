/*
 * Paints tool strips, drop-down menus and their items in one of five visual styles, chosen in the
 * constructor and changeable through VisualStyle. The initialize hooks hide the grip and attach
 * static paint handlers to hosted track bars and progress bars, so those controls are drawn by
 * this class too; they also set layout offsets on menu items and split buttons. Each render
 * override sends its work to a private helper that branches on VisualStyle and draws with
 * hard-coded colours and pixel offsets. Top, Bottom, Tomas and PlayBar each have their own strip
 * background, while Pager changes only how button text is coloured and placed.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using Zendavio.Controls;
using Zendavio.Phobo.ToolStripControls;
using Zendavio.Common;
using ApplicationConfig = Zendavio.Phobo.Config;
namespace Zendavio.Phobo {
	public class RToolStripLiveRenderer : ToolStripRenderer {

		/// <summary>
		/// Picks the branch each render method takes. Pager draws no strip background and no button
		/// background, and PlayBar draws no button background.
		/// </summary>
		public enum LiveVisualStyle { Top, Bottom, Tomas, PlayBar, Pager }
		/// <summary>
		/// The eleven progress bar row colours, from top to bottom. DrawLiveProgressBar uses them
		/// only when the elapsed rectangle is exactly 11 pixels high, one colour per row.
		/// </summary>
		static Color cColor1 = Color.FromArgb(235, 255, 192);
		static Color cColor2 = Color.FromArgb(227, 255, 179);
		static Color cColor3 = Color.FromArgb(196, 244, 147);
		static Color cColor4 = Color.FromArgb(189, 240, 145);
		static Color cColor5 = Color.FromArgb(111, 222, 32);
		static Color cColor6 = Color.FromArgb(89, 194, 0);
		static Color cColor7 = Color.FromArgb(84, 197, 0);
		static Color cColor8 = Color.FromArgb(85, 205, 0);
		static Color cColor9 = Color.FromArgb(105, 220, 22);
		static Color cColor10 = Color.FromArgb(132, 231, 50);
		static Color cColor11 = Color.FromArgb(148, 242, 62);

		/// <summary>
		/// Backing field for VisualStyle. Every render call reads it, so a change applies to
		/// whatever is painted next.
		/// </summary>
		LiveVisualStyle fVisualStyle;

		/// <summary>
		/// Text colour for buttons, labels, drop-down and split buttons and top-level menu items;
		/// the disabled colour below is used when the item's Enabled is false.
		/// </summary>
		Color cTextColor = Color.FromArgb(58, 85, 115);
		Color cTextColorDisabled = Color.FromArgb(136, 155, 179);
		/// <summary>
		/// Tomas style hover fill, also used as the text background while a Tomas button is
		/// selected.
		/// </summary>
		Color cTomasBackColor = Color.FromArgb(245, 250, 255);

		public RToolStripLiveRenderer(LiveVisualStyle aVisualStyle)
			: base() {
			fVisualStyle = aVisualStyle;
			// Defaults to true. When false, OnRenderToolStripBackground paints nothing, for
			// drop-down menus as well as strips.
			DrawBackground = true;
		}
		//---------------------------------------------------------------------------------
		public LiveVisualStyle VisualStyle {
			get { return fVisualStyle; }
			set { fVisualStyle = value; }
		}
		public bool DrawBackground { get; set; }
		//---------------------------------------------------------------------------------
		protected override void Initialize(ToolStrip toolStrip) {
			base.Initialize(toolStrip);
			// The grip is hidden on every strip this renderer is attached to.
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
		}
		//---------------------------------------------------------------------------------
		protected override void InitializeItem(ToolStripItem item) {
			base.InitializeItem(item);
			// Hosted controls paint themselves, so the static handlers are attached to their Paint
			// events here; the ToolStripRenderer render events do not reach them.
			if (item is RToolStripRTrackBar)
				(item as RToolStripRTrackBar).TrackBar.Paint += new PaintEventHandler(DrawLiveTrackBar);
			if (item is RToolStripRProgressBar)
				(item as RToolStripRProgressBar).ProgressBar.Paint += new PaintEventHandler(DrawLiveProgressBar);
			// Menu items are set up recursively so their drop-down children get the same alignment
			// and offset.
			if (item is RToolStripMenuItem)
				InitializeToolStripMenuItem(item as RToolStripMenuItem);
			if (item is RToolStripSplitButton)
				(item as RToolStripSplitButton).LocationOffset = new Point(0, 3);
		}
		//---------------------------------------------------------------------------------
		protected virtual void InitializeToolStripMenuItem(ToolStripMenuItem item) {
			item.TextAlign = ContentAlignment.MiddleLeft;
			if (item is RToolStripMenuItem)
				(item as RToolStripMenuItem).LocationOffset = new Point(0, 3);
			foreach (ToolStripItem child in item.DropDownItems) {
				if (child is ToolStripMenuItem)
					InitializeToolStripMenuItem(child as ToolStripMenuItem);
			}
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e) {
			// Menu item arrows are white while selected, to stand out on the blue highlight from
			// OnRenderMenuItemBackground, and black otherwise. Split buttons keep the default
			// arrow. Any other item type, such as a drop-down button, gets no arrow from here.
			if (e.Item is ToolStripMenuItem) {
				if (e.Item.Selected)
					e.ArrowColor = Color.White;
				else
					e.ArrowColor = Color.Black;
				base.OnRenderArrow(e);
			}
			if (e.Item is ToolStripSplitButton)
				base.OnRenderArrow(e);
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) {
			// Only drop-down menus get a border. Width and Height are reduced by one because
			// DrawRectangle with a pen covers Width+1 pixels. A 100x50 area then gives a 99x49
			// rectangle that fills pixels 0..99 and 0..49 exactly.
			if (e.ToolStrip is ToolStripDropDownMenu) {
				Rectangle Bounds = e.AffectedBounds;
				Bounds.Width--; Bounds.Height--;
				using (Pen p = new Pen(Color.FromArgb(172, 168, 153))) {
					e.Graphics.DrawRectangle(p, Bounds);
				}
			}
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) {
			if (!DrawBackground)
				return;
			if (e.ToolStrip is ToolStripDropDownMenu) {
				// Drop-down menus get a white fill inset by one pixel on each side, so the border
				// line from OnRenderToolStripBorder is not painted over.
				e.Graphics.FillRectangle(Brushes.White, Rectangle.Inflate(e.AffectedBounds, -1, -1));
			} else {
				DrawLiveToolStripBackground(e);
			}
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e) {
			// Pager keeps the Graphics object's current text hint; all other styles switch to
			// ClearType. The colour starts as black and is then adjusted by item type, state and
			// style before one of three draw paths runs.
			if (VisualStyle != LiveVisualStyle.Pager)
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			Rectangle rectText = e.TextRectangle;
			Color dcolor = Color.Black;

			// Top-level menu items, those owned by a MenuStrip, get the themed colour. Drop-down
			// menu items are coloured further down.
			if (e.Item is ToolStripButton || e.Item is ToolStripLabel || e.Item is ToolStripDropDownButton || e.Item is ToolStripSplitButton || (e.Item is ToolStripMenuItem && e.Item.Owner is MenuStrip))
				dcolor = e.Item.Enabled ? cTextColor : cTextColorDisabled;

			// Text moves right by the full left padding, while images move by half of it
			// (ExtraImageOffset).
			if (e.Item is ToolStripButton || e.Item is ToolStripDropDownButton || e.Item is ToolStripSplitButton)
				rectText.X += ExtraTextOffset(e.Item);

			// The split button arrow is drawn by its centre: 8 pixels in from the item's right
			// edge and one pixel below the text's vertical middle. For a 40-pixel-wide item the
			// centre x is 32.
			if (e.Item is ToolStripSplitButton)
				DrawArrowImage(e.Item.Enabled, e.Graphics, e.Item.Size.Width - 8, e.TextRectangle.Y + e.TextRectangle.Height / 2 + 1);

			if (e.Item is ToolStripMenuItem) {
				if (e.Item.Owner is MenuStrip) {  //normal item
					// A top-level menu item always gets an arrow image centred 6 pixels past the
					// right end of its text.
					DrawArrowImage(e.Item.Enabled, e.Graphics, e.TextRectangle.Right + 6, e.TextRectangle.Y + e.TextRectangle.Height / 2 + 1);
				} else {  //dropdown item
					// Drop-down item colour checks are ordered: disabled first, then selected,
					// then pressed. The text box moves 12 pixels left and grows by 20, so its
					// right edge moves 8 pixels right. For example X=30, W=60 becomes X=18, W=80,
					// with the right edge going from 90 to 98.
					if (!e.Item.Enabled)
						dcolor = SystemColors.GrayText;
					else if (e.Item.Selected)
						dcolor = Color.White;
					else if (e.Item.Pressed)
						dcolor = Color.Black;
					rectText.X -= 12;
					rectText.Width += 20;
				}
			}
			// Pager buttons show grey text that turns black while hovered or pressed, drawn one
			// pixel higher than the layout places it.
			if (VisualStyle == LiveVisualStyle.Pager && e.Item is RToolStripButton) {
				dcolor = SystemColors.GrayText;
				if (e.Item.Selected || e.Item.Pressed)
					dcolor = Color.Black;
				rectText.Y--;
				TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, rectText, dcolor, e.TextFormat);
			} else if (VisualStyle == LiveVisualStyle.Tomas && e.Item is RToolStripButton) {
				RToolStripButton item = (RToolStripButton)e.Item;
				// A ForeColor set on the item wins, but only if it differs from
				// SystemColors.ControlText.
				if (item.ForeColor != SystemColors.ControlText)
					dcolor = item.ForeColor;
				int xOffset = 5;
				int yOffset = 6;
				Color backColor = e.Item.Selected ? this.cTomasBackColor : ApplicationConfig.cBackgroundColor;
				// Vertical text goes through an off-screen bitmap. The size check matters because
				// a Bitmap cannot be created with a zero or negative dimension.
				if (e.TextDirection != ToolStripTextDirection.Horizontal && rectText.Width > 0 && rectText.Height > 0) {
					// The bitmap swaps the text box's width and height, so it becomes the right
					// shape after rotation. A 20x80 text box gives an 80x20 bitmap, which turns
					// back into 20x80.
					using (Bitmap b = new Bitmap(rectText.Height, rectText.Width, e.Graphics)) {
						using (Graphics g = Graphics.FromImage(b)) {
							g.Clear(backColor);
							g.TextRenderingHint = e.Graphics.TextRenderingHint;
							g.TextContrast = e.Graphics.TextContrast;
							if (e.Item.Selected) {
								g.DrawImage(item.ImageHot, xOffset, yOffset);
							} else {
								g.DrawImage(item.Image, xOffset, yOffset);
							}
							TextRenderer.DrawText(g,
								e.Text,
								e.TextFont,
								new Rectangle(new Point(16, 0), new Size(rectText.Height, rectText.Width)),
								dcolor, backColor, e.TextFormat);
							// Vertical90 rotates the bitmap 90 degrees clockwise; any other
							// non-horizontal direction rotates it 270 degrees.
							b.RotateFlip(e.TextDirection == ToolStripTextDirection.Vertical90 ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate270FlipNone);
							e.Graphics.DrawImage(b, rectText.X, rectText.Y);
						}
					}
				} else {
					if (e.Item.Selected) {
						e.Graphics.DrawImage(item.ImageHot, rectText.X + xOffset, rectText.Y + yOffset);
					} else {
						e.Graphics.DrawImage(item.Image, rectText.X + xOffset, rectText.Y + yOffset);
					}
					TextRenderer.DrawText(e.Graphics,
						e.Text,
						e.TextFont,
						new Rectangle(new Point(rectText.X + 16, rectText.Y), new Size(rectText.Width, rectText.Height)),
						dcolor, backColor, e.TextFormat);
					return;
				}
			} else {
				TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, rectText, dcolor, e.TextFormat);
			}
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) {
			// An RToolStripButton with ShowBorder off gets no background at all. Other buttons,
			// and all drop-down and split buttons, go to the shared button background painter.
			if (e.Item is RToolStripButton && ((RToolStripButton)e.Item).ShowBorder == false)
				return;
			DrawLiveButtonBackground(e);
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e) {
			DrawLiveButtonBackground(e);
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e) {
			DrawLiveButtonBackground(e);
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e) {
			// The state image is picked in a fixed order: disabled, then pressed, then hot, then
			// normal. The first match wins, so a disabled button that is pressed still shows
			// ImageDisabled.
			if (e.Item is RToolStripButton) {
				RToolStripButton button = (RToolStripButton)e.Item;
				// A button with no border and empty text is "singular": its image is stretched
				// over the whole item instead of the layout's image rectangle.
				bool aIsSingular = !button.ShowBorder && button.Text == "";
				if (!button.Enabled) LiveDrawItemImage(e, button.ImageDisabled, aIsSingular);
				else if (button.Pressed) LiveDrawItemImage(e, button.ImagePressed, aIsSingular);
				else if (button.Selected) LiveDrawItemImage(e, button.ImageHot, aIsSingular);
				else LiveDrawItemImage(e, button.Image, aIsSingular);
			} else if (e.Item is RToolStripDropDownButton) {
				RToolStripDropDownButton button = (RToolStripDropDownButton)e.Item;
				bool aIsSingular = !button.ShowBorder;
				if (!button.Enabled) LiveDrawItemImage(e, button.ImageDisabled, aIsSingular);
				else if (button.Pressed) LiveDrawItemImage(e, button.ImagePressed, aIsSingular);
				else if (button.Selected) LiveDrawItemImage(e, button.ImageHot, aIsSingular);
				else LiveDrawItemImage(e, null, aIsSingular);
			} else if (e.Item is RToolStripMenuItem) {
				Rectangle imgRc = e.ImageRectangle;
				// Menu items with empty text have their image moved 2 pixels right. A copy of the
				// event args carries the moved rectangle to the base renderer.
				if (((RToolStripMenuItem)e.Item).Text == "")
					imgRc.X += 2;
				ToolStripItemImageRenderEventArgs eCopy = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, imgRc);
				base.OnRenderItemImage(eCopy);
			} else
				base.OnRenderItemImage(e);
		}
		//---------------------------------------------------------------------------------
		void LiveDrawItemImage(ToolStripItemImageRenderEventArgs e, Image aImage, bool aSingular) {
			Rectangle rect;
			if (aSingular)
				rect = new Rectangle(Point.Empty, e.Item.Size);
			else {
				rect = e.ImageRectangle;
				rect.X += ExtraImageOffset(e.Item);
			}
			if (aImage != null) {
				e.Graphics.DrawImage(aImage, rect);
				return;
			}
			ToolStripItemImageRenderEventArgs eCopy = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, rect);
			base.OnRenderItemImage(eCopy);
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) {
			// Top-level RToolStripMenuItems are painted like buttons. When they have no text, the
			// arrow is centred 8 pixels in from the right edge at half the item's height.
			if (e.Item is RToolStripMenuItem && e.Item.Owner is MenuStrip) {
				DrawLiveButtonBackground(e);
				if (((RToolStripMenuItem)e.Item).Text == "")
					DrawArrowImage(e.Item.Enabled, e.Graphics, e.Item.Width - 8, e.Item.Height / 2);
			} else if (e.Item.Selected) {
				// Any other selected item gets a blue highlight inset 3 pixels on the left, 2 on
				// the right and 1 at the top and bottom. A 120x22 item gives the rectangle
				// (3,1,115,20).
				Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
				rect.X = rect.X + 3;
				rect.Width = rect.Width - 5;
				rect.Y = rect.Y + 1;
				rect.Height = rect.Height - 2;
				using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(49, 106, 197))) {
					e.Graphics.FillRectangle(backBrush, rect);
				}
			}
		}
		//---------------------------------------------------------------------------------
		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e) {
			// On a drop-down, the separator is a horizontal line one pixel above the middle, 3
			// pixels in from each side. Elsewhere it is a vertical 1-pixel dark line at half the
			// width, with half-transparent light lines on each side.
			if (e.Item.IsOnDropDown) {
				int y = e.Item.Height / 2 - 1;
				using (Pen aPen = new Pen(Color.FromArgb(172, 168, 153))) {
					e.Graphics.DrawLine(aPen, new Point(3, y), new Point(e.Item.Width - 3, y));
				}
			} else {
				// Trace for a 6x25 separator: X=3, Y=2, height 22, so the rows run from 2 to 23.
				// The side lines are drawn at x=2 and x=4.
				Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
				rect.X = rect.Width / 2;
				rect.Width = 1;
				rect.Height -= 3;
				rect.Y += 2;
				using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(182, 187, 191))) {
					e.Graphics.FillRectangle(backBrush, rect);
					backBrush.Color = Color.FromArgb(120, 218, 223, 230);
					rect.X -= 1;
					e.Graphics.FillRectangle(backBrush, rect);
					rect.X += 2;
					e.Graphics.FillRectangle(backBrush, rect);
				}
			}
		}
		//---------------------------------------------------------------------------------
		int ExtraImageOffset(ToolStripItem aItem) {
			return aItem.Padding.Left / 2;
		}
		//---------------------------------------------------------------------------------
		int ExtraTextOffset(ToolStripItem aItem) {
			return aItem.Padding.Left;
		}
		//---------------------------------------------------------------------------------
		void DrawArrowImage(bool aEnabled, Graphics aGraphics, int aXcenter, int aYcenter) {
			Size aSize = Properties.Resources.menuArrow.Size;
			if (aEnabled)
				aGraphics.DrawImage(Properties.Resources.menuArrow, aXcenter - aSize.Width / 2, aYcenter - aSize.Height / 2);
			else
				aGraphics.DrawImage(Properties.Resources.menuArrow_dis, aXcenter - aSize.Width / 2, aYcenter - aSize.Height / 2);
		}
		//---------------------------------------------------------------------------------
		void DrawLiveToolStripBackground(ToolStripRenderEventArgs e) {
			// Anti-aliasing is turned off so the 1-pixel bands have sharp edges. This setting
			// stays on the Graphics object after the method returns.
			e.Graphics.SmoothingMode = SmoothingMode.None;
			Rectangle rect = new Rectangle(Point.Empty, e.ToolStrip.Size);
			// Top style trace for a 30-pixel strip: the working height becomes 27. Row 0 is white.
			// The first gradient covers rows 1..13 (height (27-1)/2 = 13). The second covers
			// 14..24 (height 27-14-2 = 11). Five single rows then fill rows 25..29, so the whole
			// strip is painted.
			if (VisualStyle == LiveVisualStyle.Top) {
				rect.Height -= 3;
				Rectangle tempRect = rect;
				tempRect.Height = 1;
				using (SolidBrush backBrush = new SolidBrush(Color.White)) {
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					tempRect.Height = (rect.Height - 1) / 2;
					using (LinearGradientBrush gBrush = new LinearGradientBrush(tempRect, Color.White, Color.FromArgb(232, 241, 251),
				LinearGradientMode.Vertical)) {
						e.Graphics.FillRectangle(gBrush, tempRect);
					}
					tempRect.Y = tempRect.Bottom;
					tempRect.Height = rect.Height - tempRect.Y - 2;
					using (LinearGradientBrush gBrush = new LinearGradientBrush(tempRect, Color.FromArgb(223, 232, 244), Color.FromArgb(224, 235, 248),
				LinearGradientMode.Vertical)) {
						e.Graphics.FillRectangle(gBrush, tempRect);
					}
					tempRect.Y = tempRect.Bottom;
					tempRect.Height = 1;
					backBrush.Color = Color.FromArgb(228, 239, 251);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(205, 218, 234);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(160, 175, 195);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(221, 226, 232);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(232, 237, 244);
					e.Graphics.FillRectangle(backBrush, tempRect);
				}
			} else if (VisualStyle == LiveVisualStyle.Bottom) {
				// Bottom style: three 1-pixel rows, then a gradient from row 3 of height H-3,
				// which reaches the last row. For a height of 25, the gradient covers rows 3..24.
				Rectangle tempRect = rect;
				tempRect.Height = 1;
				using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(199, 211, 226))) {
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(211, 222, 234);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					backBrush.Color = Color.FromArgb(221, 230, 240);
					e.Graphics.FillRectangle(backBrush, tempRect);
					tempRect.Y += 1;
					tempRect.Height = rect.Height - 3;
					using (LinearGradientBrush gBrush = new LinearGradientBrush(tempRect, Color.FromArgb(229, 236, 245), Color.FromArgb(229, 238, 248), LinearGradientMode.Vertical)) {
						e.Graphics.FillRectangle(gBrush, tempRect);
					}
				}
			} else if (VisualStyle == LiveVisualStyle.Tomas) {
				using (SolidBrush backBrush = new SolidBrush(ApplicationConfig.cBackgroundColor)) {
					e.Graphics.FillRectangle(backBrush, rect);
				}
			} else if (VisualStyle == LiveVisualStyle.PlayBar) {
				// PlayBar: the whole strip is filled white, then a 31-pixel band starts at y=9
				// (rows 9..39). The end-cap images are drawn from row 8. The dark fill spans
				// between the two caps, and light 1-pixel lines sit at rows 8 and 40, just outside
				// the band.
				using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(85, 95, 105))) {
					e.Graphics.FillRectangle(Brushes.White, rect);
					rect.Y += 9;
					rect.Height = 31;
					e.Graphics.DrawImage(Properties.Resources.play_back_left, rect.X, rect.Y - 1);
					e.Graphics.DrawImage(Properties.Resources.play_back_right, rect.Right - Properties.Resources.play_back_right.Width, rect.Y - 1);
					rect.X += Properties.Resources.play_back_left.Width;
					rect.Width -= Properties.Resources.play_back_left.Width + Properties.Resources.play_back_right.Width;
					e.Graphics.FillRectangle(backBrush, rect);
					backBrush.Color = Color.FromArgb(234, 234, 234);
					Rectangle realRect = rect;
					realRect.Height = 1;
					realRect.Y -= 1;
					e.Graphics.FillRectangle(backBrush, realRect);
					realRect.Y = rect.Bottom;
					e.Graphics.FillRectangle(backBrush, realRect);
				}
			}
		}
		//---------------------------------------------------------------------------------
		void DrawLiveButtonBackground(ToolStripItemRenderEventArgs e) {
			// For a split button, Pressed is replaced by whether either part is pressed, and the
			// two part flags decide which side gets the pressed look.
			bool aSelected = e.Item.Selected, aPressed = e.Item.Pressed,
				aButtonPressed = false, aArrowPressed = false;
			if (e.Item is RToolStripSplitButton) {
				aButtonPressed = ((RToolStripSplitButton)e.Item).ButtonPressed;
				aArrowPressed = ((RToolStripSplitButton)e.Item).DropDownButtonPressed;
				aPressed = aButtonPressed ? true : aArrowPressed;
			}
			Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
			int mid = rect.Height / 2;
			// Top style pressed: first an anti-aliased rounded border with a radius of 3, then
			// anti-aliasing is switched off so the inner lines and fills stay crisp.
			if (VisualStyle == LiveVisualStyle.Top) {
				if (aPressed) {
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					using (GraphicsPath aPath = new GraphicsPath()) {
						DrawingUtils.AddRoundRectPath(aPath, rect, 3f);
						using (Pen p = new Pen(Color.FromArgb(187, 202, 219), 1f)) {
							e.Graphics.DrawPath(p, aPath);
							e.Graphics.SmoothingMode = SmoothingMode.None;
							// The inner highlight lines are drawn only for a split button with a
							// pressed part. Ordinary pressed buttons have both flags false and
							// skip them.
							if (aButtonPressed || aArrowPressed) {
								p.Color = Color.FromArgb(246, 249, 252);
								e.Graphics.DrawLine(p, rect.Left + 1, rect.Top + 3, rect.Left + 1, rect.Bottom - 4);
								e.Graphics.DrawLine(p, rect.Right - 2, rect.Top + 3, rect.Right - 2, rect.Bottom - 4);
								p.Color = Color.FromArgb(254, 254, 255);
								e.Graphics.DrawLine(p, rect.Left + 3, rect.Top + 1, rect.Right - 4, rect.Top + 1);
								p.Color = Color.FromArgb(240, 244, 249);
								e.Graphics.DrawLine(p, rect.Left + 3, rect.Bottom - 2, rect.Right - 4, rect.Bottom - 2);
							}
							p.Color = Color.FromArgb(233, 236, 241);
							int left = rect.Left + 3;
							int right = rect.Right - 4;
							int left2 = rect.Left + 2;
							int right2 = rect.Right - 3;
							int leftGrad = rect.Left + 1;
							int rightGrad = rect.Right - 2;
							// The pressed fill is limited to one side of the divider at Right-15.
							// If the arrow part is pressed, the fill starts at Right-14. If the
							// button part is pressed, it ends at Right-16. For a width of 50,
							// these are x=36 and x=34, with the divider at 35.
							if (aArrowPressed) {
								int val = rect.Right - 15 + 1;
								leftGrad = val;
								left2 = val;
								left = val;
							}
							if (aButtonPressed) {
								int val = rect.Right - 15 - 1;
								rightGrad = val;
								right2 = val;
								right = val;
							}
							e.Graphics.DrawLine(p, left, rect.Top + 1, right, rect.Top + 1);
							p.Color = Color.FromArgb(235, 239, 244);
							e.Graphics.DrawLine(p, left2, rect.Top + 2, right2, rect.Top + 2);
							// The two gradients split at mid. For a height of 22, mid is 11: the
							// upper band covers rows 3..10 and the lower band rows 11..18,
							// followed by lines at rows 19 and 20.
							Rectangle gradRect = new Rectangle(leftGrad, rect.Y, rightGrad - leftGrad + 1, rect.Height);
							gradRect.Y += 3;
							gradRect.Height = mid - 3;
							using (LinearGradientBrush gBrush = new LinearGradientBrush(gradRect, Color.FromArgb(239, 244, 249), Color.FromArgb(230, 238, 246),
								LinearGradientMode.Vertical)) {
								e.Graphics.FillRectangle(gBrush, gradRect);
							}
							gradRect.Y = gradRect.Bottom;
							using (LinearGradientBrush gBrush = new LinearGradientBrush(gradRect, Color.FromArgb(223, 230, 241), Color.FromArgb(225, 233, 243),
								LinearGradientMode.Vertical)) {
								e.Graphics.FillRectangle(gBrush, gradRect);
							}
							p.Color = Color.FromArgb(225, 233, 243);
							e.Graphics.DrawLine(p, left2, rect.Bottom - 3, right2, rect.Bottom - 3);
							e.Graphics.DrawLine(p, left, rect.Bottom - 2, right, rect.Bottom - 2);
							if (e.Item is RToolStripSplitButton) {
								p.Color = Color.FromArgb(187, 202, 219);
								e.Graphics.DrawLine(p, rect.Right - 15, rect.Top + 1, rect.Right - 15, rect.Bottom - 2);
							}
						}
					}
				} else if (aSelected) {
					// Top style hover: the same border and highlight lines as pressed, but no
					// fill. Split buttons also get the divider at Right-15 and a light line just
					// right of it.
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					using (GraphicsPath aPath = new GraphicsPath()) {
						DrawingUtils.AddRoundRectPath(aPath, rect, 3f);
						using (Pen p = new Pen(Color.FromArgb(187, 202, 219), 1f)) {
							e.Graphics.DrawPath(p, aPath);
							e.Graphics.SmoothingMode = SmoothingMode.None;
							p.Color = Color.FromArgb(246, 249, 252);
							e.Graphics.DrawLine(p, rect.Left + 1, rect.Top + 3, rect.Left + 1, rect.Bottom - 4);
							e.Graphics.DrawLine(p, rect.Right - 2, rect.Top + 3, rect.Right - 2, rect.Bottom - 4);
							p.Color = Color.FromArgb(254, 254, 255);
							e.Graphics.DrawLine(p, rect.Left + 3, rect.Top + 1, rect.Right - 4, rect.Top + 1);
							p.Color = Color.FromArgb(240, 244, 249);
							e.Graphics.DrawLine(p, rect.Left + 3, rect.Bottom - 2, rect.Right - 4, rect.Bottom - 2);
							if (e.Item is RToolStripSplitButton) {
								p.Color = Color.FromArgb(187, 202, 219);
								e.Graphics.DrawLine(p, rect.Right - 15, rect.Top + 1, rect.Right - 15, rect.Bottom - 2);
								p.Color = Color.FromArgb(246, 249, 252);
								e.Graphics.DrawLine(p, rect.Right - 14, rect.Top + 1, rect.Right - 14, rect.Bottom - 2);
							}
						}
					}
				}
			} else if (VisualStyle == LiveVisualStyle.Bottom) {
				// Bottom style pressed: a rounded border, three shaded top rows, then a gradient
				// from row 4 of height H-6, and a final line under it. For a height of 22, the
				// gradient covers rows 4..19 and the line is at row 20.
				if (aPressed) {
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					using (GraphicsPath aPath = new GraphicsPath()) {
						DrawingUtils.AddRoundRectPath(aPath, rect, 3f);
						using (Pen p = new Pen(Color.FromArgb(178, 195, 215), 1f)) {
							e.Graphics.DrawPath(p, aPath);
							e.Graphics.SmoothingMode = SmoothingMode.None;
							p.Color = Color.FromArgb(195, 209, 225);
							e.Graphics.DrawLine(p, rect.Left + 2, rect.Top + 1, rect.Right - 3, rect.Top + 1);
							p.Color = Color.FromArgb(203, 214, 230);
							e.Graphics.DrawLine(p, rect.Left + 1, rect.Top + 2, rect.Right - 2, rect.Top + 2);
							p.Color = Color.FromArgb(213, 224, 236);
							e.Graphics.DrawLine(p, rect.Left + 1, rect.Top + 3, rect.Right - 2, rect.Top + 3);
							Rectangle btnRect = Rectangle.Inflate(rect, -1, 0);
							btnRect.Y += 4;
							btnRect.Height = rect.Height - 6;
							using (LinearGradientBrush gBrush = new LinearGradientBrush(btnRect, Color.FromArgb(220, 229, 240), Color.FromArgb(216, 227, 240), LinearGradientMode.Vertical)) {
								e.Graphics.FillRectangle(gBrush, btnRect);
							}
							btnRect.Y = btnRect.Bottom;
							p.Color = Color.FromArgb(216, 226, 240);
							e.Graphics.DrawLine(p, btnRect.Left + 1, btnRect.Top, btnRect.Right - 2, btnRect.Top);
						}
					}
				} else if (aSelected) {
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					using (GraphicsPath aPath = new GraphicsPath()) {
						DrawingUtils.AddRoundRectPath(aPath, rect, 2f);
						using (Pen p = new Pen(Color.FromArgb(178, 195, 215), 1f)) {
							e.Graphics.DrawPath(p, aPath);
						}
					}
					e.Graphics.SmoothingMode = SmoothingMode.None;
					// Bottom style hover: the area inset by 2 pixels is split into two gradient
					// halves. For a height of 22, the inset area starts at row 2 with height 18;
					// the top half covers rows 2..10 and the bottom half rows 11..19 (height
					// 22-4-9).
					Rectangle btnRect = Rectangle.Inflate(rect, -2, -2);
					btnRect.Height /= 2;
					using (LinearGradientBrush gBrush = new LinearGradientBrush(btnRect, Color.FromArgb(253, 254, 254), Color.FromArgb(236, 242, 250), LinearGradientMode.Vertical)) {
						e.Graphics.FillRectangle(gBrush, btnRect);
					}
					btnRect.Y = btnRect.Bottom;
					btnRect.Height = rect.Height - 4 - btnRect.Height;
					using (LinearGradientBrush gBrush = new LinearGradientBrush(btnRect, Color.FromArgb(217, 229, 244), Color.FromArgb(193, 211, 232), LinearGradientMode.Vertical)) {
						e.Graphics.FillRectangle(gBrush, btnRect);
					}
					using (GraphicsPath aPath = new GraphicsPath()) {
						// A light rounded outline one pixel inside the outer border finishes the
						// hover look.
						DrawingUtils.AddRoundRectPath(aPath, Rectangle.Inflate(rect, -1, -1), 2f);
						using (Pen p = new Pen(Color.FromArgb(250, 253, 244), 1f)) {
							e.Graphics.DrawPath(p, aPath);
						}
					}
				}
			} else if (VisualStyle == LiveVisualStyle.Tomas) {
				// The Tomas style draws the same rounded fill for pressed and hovered items, and
				// nothing otherwise.
				if (aPressed || aSelected) {
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					CallaViaUtilities.FilledRoundedRect(e.Graphics, rect, cTomasBackColor, cTomasBackColor, Color.FromArgb(186, 216, 252), Color.FromArgb(247, 250, 255));
				}
			}
		}
		//---------------------------------------------------------------------------------
		public static void DrawLiveTrackBar(object sender, PaintEventArgs e) {
			RTrackBar rTrackBar = sender as RTrackBar;
			if (rTrackBar == null) return;
			Rectangle barRect = rTrackBar.BarRectangle;
			Rectangle thumbRect = rTrackBar.ThumbRectangle;
			Rectangle leftRect, rightRect;
			// Splits the bar around the thumb. The left part gets a cap image plus four 1-pixel
			// rows; the right part gets rows of 1, 2 and 1 pixels plus a cap at its right end.
			rTrackBar.GetSubRectangles(barRect, thumbRect, out leftRect, out rightRect);
			if (rTrackBar.Orientation == Orientation.Horizontal) {  //horizontal
				using (SolidBrush aBrush = new SolidBrush(Color.FromArgb(137, 142, 172))) {
					Rectangle rect = leftRect;

					rect.X += Properties.Resources.trackBarLeft.Width;
					rect.Width -= Properties.Resources.trackBarLeft.Width;

					e.Graphics.DrawImage(Properties.Resources.trackBarLeft, leftRect.X, leftRect.Y);
					rect.Height = 1;
					e.Graphics.FillRectangle(aBrush, rect);
					rect.Y += 1;
					aBrush.Color = Color.FromArgb(43, 145, 247);

					e.Graphics.FillRectangle(aBrush, rect);
					rect.Y += 1;

					aBrush.Color = Color.FromArgb(18, 120, 222);

					e.Graphics.FillRectangle(aBrush, rect);
					rect.Y += 1;
					aBrush.Color = Color.FromArgb(196, 202, 219);
					e.Graphics.FillRectangle(aBrush, rect);

					rect = rightRect;
					rect.Width -= Properties.Resources.trackBarRight.Width;
					rect.Height = 1;
					aBrush.Color = Color.FromArgb(137, 142, 172);
					e.Graphics.FillRectangle(aBrush, rect);

					rect.Y += 1;
					rect.Height = 2;
					aBrush.Color = Color.FromArgb(232, 240, 249);
					e.Graphics.FillRectangle(aBrush, rect);

					rect.Y += 2;
					rect.Height = 1;
					aBrush.Color = Color.FromArgb(195, 201, 219);
					e.Graphics.FillRectangle(aBrush, rect);

					e.Graphics.DrawImage(Properties.Resources.trackBarRight, rightRect.Right - Properties.Resources.trackBarRight.Width, rightRect.Y);
				}
				// The thumb image follows state in a fixed order: Tracking first, then Hover, then
				// normal.
				if (rTrackBar.Tracking) {
					e.Graphics.DrawImage(Properties.Resources.trackBarThumb_Dwn, thumbRect.X, thumbRect.Y);
				} else if (rTrackBar.Hover) {
					e.Graphics.DrawImage(Properties.Resources.trackBarThumb_Sel, thumbRect.X, thumbRect.Y);
				} else {
					e.Graphics.DrawImage(Properties.Resources.trackBarThumb, thumbRect.X, thumbRect.Y);
				}
			}

		}
		//---------------------------------------------------------------------------------
		public static void DrawLiveProgressBar(object sender, PaintEventArgs e) {
			// Paint handler for hosted progress bars. It draws the background image at 0,0, then
			// the elapsed rectangle row by row using the eleven static colours.
			RProgressBar progressBar = sender as RProgressBar;
			if (progressBar == null) return;
			e.Graphics.DrawImage(Properties.Resources.mini_progressbar_background, 0, 0);
			Rectangle rect = progressBar.ElapsedRect();
			// The row-by-row look needs exactly 11 rows. Any other height gets a single flat Aqua
			// fill instead.
			if (rect.Height != 11) {
				e.Graphics.FillRectangle(Brushes.Aqua, rect);
				return;
			}
			rect.Height = 1;
			using (SolidBrush backBrush = new SolidBrush(cColor1)) {
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor2;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor3;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor4;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor5;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor6;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor7;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor8;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor9;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor10;
				e.Graphics.FillRectangle(backBrush, rect);
				rect.Y += 1; backBrush.Color = cColor11;
				e.Graphics.FillRectangle(backBrush, rect);
			}
		}
		//---------------------------------------------------------------------------------
	}
}
