/*
 * Paints one design-theme tile in an owner-drawn RListView. The background is a rounded gradient
 * when the tile is selected or hovered. The picture is fitted and centred, a link with an arrow
 * appears on hover, and the name is drawn at the bottom. PointInLinkZone uses the same
 * CalcLinkRect as Render, so the clickable area follows the drawn link, widened for the arrow and
 * some slack.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zendavio.SQL.Calroren;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo
{
  class RendererDesignTile : RListViewItemRenderer
  {
    /// <summary>
    /// Picture insets from the tile edges; the bottom band of 36 holds the link and the name.
    /// </summary>
    private const Int32 cInnerBorderX = 12;
    private const Int32 cInnerBorderTop = 12;
    private const Int32 cInnerBorderBottom = 36;
    private const Int32 cPictureWidth = 165;
    private const Int32 cPictureHeight = 177;

    private Color cSelectedBorder = Color.FromArgb(122,160,206);
    private Color cSelectedBorderInner = Color.FromArgb(217,232,252);
    private Color cSelectedNorth = Color.FromArgb(223,236,250);
    private Color cSelectedSouth = Color.FromArgb(178,214,252);

    private Color cHoverBorder = Color.FromArgb(176, 213, 252);
    private Color cHoverBorderInner = Color.FromArgb(227, 239, 254);
    private Color cHoverNorth = Color.FromArgb(226, 237, 248);
    private Color cHoverSouth = Color.FromArgb(208, 229, 251);

    public static Size TileSize()
    {
      return new Size(193, 229);
    }

    /// <summary>
    /// Expects a DrawListViewItemEventArgs and a ProductTheme as row data; the casts throw for
    /// other types. DrawDefault is cleared so the list view does not paint the item itself.
    /// Selection takes precedence over hover for the background.
    /// </summary>
    public override bool Render(EventArgs e, object aRowData)
    {
      DrawListViewItemEventArgs vEventArgs = (DrawListViewItemEventArgs)e;
      vEventArgs.DrawDefault = false;   

      RListView vListView = (RListView)vEventArgs.Item.ListView;
      RListViewItem vListViewItem = (RListViewItem)vEventArgs.Item;
      Graphics vGraphics = vEventArgs.Graphics;
      Rectangle vRowRect = vEventArgs.Bounds;

      ProductTheme vTheme = (ProductTheme)aRowData;

      if (vListViewItem.Selected)
        CallaViaUtilities.FilledRoundedRect(vGraphics, vRowRect, cSelectedNorth, cSelectedSouth, cSelectedBorder, cSelectedBorderInner);
      else if (vTheme.Hover)
        CallaViaUtilities.FilledRoundedRect(vGraphics, vRowRect, cHoverNorth, cHoverSouth, cHoverBorder, cHoverBorderInner);

      // Smoothing is switched off before drawing the picture and text.
      vGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

      if (vTheme.Picture != null)
      {
        // For a 193x229 tile the picture area is 169 wide and 181 high after the insets.
        Rectangle vPictureRect = vRowRect;
        vPictureRect.Inflate(-cInnerBorderX, 0);
        vPictureRect.Y += cInnerBorderTop;
        vPictureRect.Height -= cInnerBorderTop + cInnerBorderBottom;

        vPictureRect = CalcPictureRect(vPictureRect, vTheme.Picture.Size);

        vGraphics.DrawImage(vTheme.Picture, vPictureRect.Left, vPictureRect.Top, vPictureRect.Width, vPictureRect.Height);
      }

      if (vTheme.Hover)
      {
        System.Drawing.FontStyle vFontStyle = System.Drawing.FontStyle.Regular;
        // The link text is drawn one point smaller than the item font and is underlined only while
        // the pointer is over the link.
        if (vTheme.HoverLink)
          vFontStyle = System.Drawing.FontStyle.Underline;

        using (Font vFont = new Font(vListViewItem.Font.FontFamily, vListViewItem.Font.Size - 1, vFontStyle))
        {
          Rectangle vLinkRect = CalcLinkRect(vRowRect, vFont);

          TextRenderer.DrawText(vGraphics, Properties.Resources.RendererDesignTitle_LinkText, vFont, vLinkRect, Color.FromArgb(29, 173, 255), TextFormatFlags.NoPrefix);

          Bitmap vLinkArrowImage = Properties.Resources.linkArrow_small;
          // The arrow sits left of the link text, 3 px lower.
          vGraphics.DrawImage(vLinkArrowImage, new Point(vLinkRect.X - vLinkArrowImage.Width, vLinkRect.Y + 3));
        }
      }

      Rectangle vTextRect = vRowRect;
      // The name line starts 18 px into the bottom band, below the link line that starts 3 px into
      // it.
      vTextRect.Y = vTextRect.Bottom - cInnerBorderBottom + 18;
      TextRenderer.DrawText(vGraphics, vTheme.Name, vListViewItem.Font, vTextRect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);

      return true;
    }

    /// <summary>
    /// Centres the measured link text horizontally within the side insets, starting 3 px into the
    /// bottom band.
    /// </summary>
    private static Rectangle CalcLinkRect(Rectangle aItemBounds, Font aFont)
    {
      Rectangle vResult = aItemBounds;
      vResult.Inflate(-cInnerBorderX, 0);
      vResult.Y = vResult.Bottom - cInnerBorderBottom + 3;

      Size vTextSize = TextRenderer.MeasureText(Properties.Resources.RendererDesignTitle_LinkText, aFont);
      vResult.X += (vResult.Width - vTextSize.Width) / 2;
      vResult.Width = vTextSize.Width;
      vResult.Height = vTextSize.Height;

      return vResult;
    }

    /// <summary>
    /// Fits the picture inside aDesiredRect keeping its aspect ratio, then centres it. For a
    /// 169x181 area, 400x300 gives 169x126 with Y offset 27. For 300x600 the height would be 338,
    /// so it is capped at 181 and the width becomes 90, with X offset 39. The picture width must
    /// not be zero.
    /// </summary>
    private Rectangle CalcPictureRect(Rectangle aDesiredRect, Size aPictSize)
    {
      Rectangle vResult = new Rectangle();

      int vResultWidth = aDesiredRect.Width;
      int vResultHeight = (aDesiredRect.Width * aPictSize.Height) / aPictSize.Width;
      if (vResultHeight > aDesiredRect.Height)
      {
        vResultHeight = aDesiredRect.Height;
        vResultWidth = (aDesiredRect.Height * aPictSize.Width) / aPictSize.Height;
      }

      vResult.X = aDesiredRect.X + ((aDesiredRect.Width - vResultWidth) / 2);
      vResult.Y = aDesiredRect.Y + ((aDesiredRect.Height - vResultHeight) / 2);
      vResult.Width = vResultWidth;
      vResult.Height = vResultHeight;

      return vResult;
    }

    /// <summary>
    /// The hit area is the link rectangle, extended left by the arrow width and then widened by 16
    /// px on each side.
    /// </summary>
    public static bool PointInLinkZone(Rectangle aItemRect, Point aPoint, Font aFont)
    {
      Rectangle vLinkRect = CalcLinkRect(aItemRect, aFont);
      int vLinkArrowWidth = Properties.Resources.linkArrow_small.Width;
      vLinkRect.X -= vLinkArrowWidth;
      vLinkRect.Width += vLinkArrowWidth;
      vLinkRect.Inflate(16, 0);

      return vLinkRect.Contains(aPoint);
    }
  }
}
