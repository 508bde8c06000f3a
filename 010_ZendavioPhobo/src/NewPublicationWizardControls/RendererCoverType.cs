/*
 * Draws each cover-type tile in an owner-drawn list view as a resource cover picture with a
 * caption below, plus a rounded light-blue highlight when the item is selected. TileSize derives
 * the tile size from the hard-cover picture and the border constants. Render paints each item into
 * its bounds, reading the cover type from the item's Data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.SQL.Calroren;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
    public class RendererCoverType : RListViewItemRenderer
    {
        /// <summary>
        /// Margins around the picture inside a tile; the left margin is zero because Render places
        /// the picture at the tile's left edge.
        /// </summary>
        private const int cInnerBorderLeft = 0;
        private const int cInnerBorderRight = 52;
        private const int cInnerBorderTop = 25;
        private const int cInnerBorderBottom = 40;

        /// <summary>
        /// Only the hard-cover picture is measured, so a 100x140 image gives a 152x205 tile.
        /// </summary>
        public static Size TileSize()
        {
            return 
                new Size(Resources.cover_hard.Width + RendererCoverType.cInnerBorderRight, 
                    Resources.cover_hard.Height + RendererCoverType.cInnerBorderTop + RendererCoverType.cInnerBorderBottom
                );
        }

        public override bool Render(EventArgs e, object aRowData)
        {
            DrawListViewItemEventArgs drawListViewItemEventArgs = (DrawListViewItemEventArgs)e;
            // Turns off default drawing, so only what this method paints appears.
            drawListViewItemEventArgs.DrawDefault = false;
            RListView listView = (RListView)drawListViewItemEventArgs.Item.ListView;
            RListViewItem listViewItem = (RListViewItem)drawListViewItemEventArgs.Item;
            Graphics graphics = drawListViewItemEventArgs.Graphics;
            Rectangle bounds = drawListViewItemEventArgs.Bounds;
            // Data must hold an enCoverType value, or this cast throws.
            enCoverType enCoverType = (enCoverType)listViewItem.Data;
            using(SolidBrush backgroundBrush = new SolidBrush(listView.BackColor))
            {
                // Repaints the whole tile first, so an earlier selection highlight does not
                // linger.
                graphics.FillRectangle(backgroundBrush, bounds);
            }
            // Antialiasing stays on only for the rounded selection shape and is switched off again
            // afterwards.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if(listViewItem.Selected)
            {
                using(System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    DrawingUtils.AddRoundRectPath(graphicsPath, bounds, 3.0f);
                    using(SolidBrush selectedBackgroundBrush = new SolidBrush(Color.FromArgb(222, 239, 255)))
                    {
                        graphics.FillPath(selectedBackgroundBrush, graphicsPath);
                    }
                    using(Pen selectMarkerPen = new Pen(Color.FromArgb(132, 170, 222), 1.0f))
                    {
                        graphics.DrawPath(selectMarkerPen, graphicsPath);
                    }
                }
            }
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Point point = new Point(bounds.X, bounds.Y + RendererCoverType.cInnerBorderTop);
            Rectangle rectangle = bounds;
            // The caption is bottom-aligned in this rectangle, so it sits 8 pixels above the
            // tile's bottom, inside the bottom margin.
            rectangle.Height -= 8;
            Image image = null;
            string texest = "";
            switch(enCoverType)
            {
            case enCoverType.cctExclusive:
                image = Resources.cover_exclusive;
                texest = Resources.RendererCoverType_Exclusive;
                break;
            case enCoverType.cctSoft:
                image = Resources.cover_soft;
                texest = Resources.RendererCoverType_Soft;
                break;
            // Any value other than exclusive or soft shows the hard cover.
            default:
                image = Resources.cover_hard;
                texest = Resources.RendererCoverType_Hard;
                break;
            }
            graphics.DrawImage(image, point.X, point.Y, image.Width, image.Height);
            // NoPrefix keeps an ampersand in the caption from becoming an underline.
            TextRenderer.DrawText(graphics, texest, listViewItem.Font, rectangle, Color.Black, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
            return true;
        }
    }
}
