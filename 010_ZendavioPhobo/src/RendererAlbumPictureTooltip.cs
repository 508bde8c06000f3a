/*
 * Paints an owner-drawn tooltip for an album picture and computes the size it needs. The tooltip
 * shows the thumbnail, name, date, file size and dimensions, folder, and an optional error panel.
 * Draw lays content out top to bottom and calls DrawError, which returns the panel height so the
 * lines below move down. The Size overloads repeat the same constants and ErrorDescrHeight so the
 * measured size fits what Draw or DrawErrorTip paint. Logical layout values are multiplied by
 * frmMain.OriginalAutoScaleFactor before use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using Zendavio.SQL.Calroren;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.Data;

namespace Zendavio.Phobo
{
  public static class RendererAlbumPictureTooltip
  {
    /// <summary>
    /// Inset of the content from the tooltip edge; the Size overloads add 6, which is this inset on
    /// both sides.
    /// </summary>
    private const Int32 cBorder = 3;
    /// <summary>
    /// Vertical gap placed before the text block and after the error panel.
    /// </summary>
    private const Int32 cTextTopBorder = 9;
    /// <summary>
    /// Logical thumbnail box, scaled by the auto-scale factor before use.
    /// </summary>
    private const Int32 cImageBoxWidth = 300;
    private const Int32 cImageBoxHeight = 225;
    /// <summary>
    /// Logical height kept for the three info lines, which are spaced 17 and 22 apart plus one line
    /// height.
    /// </summary>
    private const Int32 cTextHeight = 58;

    /// <summary>
    /// Logical height of the error headline band, added before the measured description height.
    /// </summary>
    private const Int32 cErrorMessageHeightFixed = 23;

    /// <summary>
    /// Picks the tooltip layout and texts; None means no error panel, and each other value selects
    /// its own icon, headline and description.
    /// </summary>
    public enum TipErrType
    {
      None,
      EmptyText,
      OverflowText,
      EmptyImage,
      ImageQuailty,
      ImageState
    }

    /// <summary>
    /// The system message-box font; ErrorDescrHeight measures with SystemFonts.MessageBoxFont
    /// directly, so measured and drawn text use the same font.
    /// </summary>
    public static Font ToolTipFont
    {
      get { return System.Drawing.SystemFonts.MessageBoxFont; }
    }

    public static void Draw(AlbumPicture aAlbumPicture, TipErrType aTipErrType, Object aTipErrTypeInfo, DrawToolTipEventArgs e)
    {
      // Scaled thumbnail box placed at the content inset; GetImageRect shrinks it to the picture,
      // and the result is then centred horizontally.
      Rectangle vImageRect = new Rectangle(cBorder, cBorder, (int)(frmMain.OriginalAutoScaleFactor.Width * cImageBoxWidth), (int)(frmMain.OriginalAutoScaleFactor.Height * cImageBoxHeight));

      DrawBorder(e);

      Rectangle vTextRect;
      // Vertical gradient fill inside the two-pixel frame painted by DrawBorder.
      using (Brush vForegroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(Rectangle.Inflate(e.Bounds, -2, -2), Color.FromArgb(173, 196, 231), Color.FromArgb(254, 254, 255), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
        e.Graphics.FillRectangle(vForegroundBrush, Rectangle.Inflate(e.Bounds, -2, -2));

      if (aAlbumPicture.Thumbnail != null)
      {
        Rectangle vImageBorderRect = aAlbumPicture.GetImageRect(vImageRect, false);
        vImageBorderRect.X = vImageRect.X + ((vImageRect.Width - vImageBorderRect.Width) / 2);

        aAlbumPicture.DrawThumbnail(vImageBorderRect, e.Graphics);

        // The text block starts cTextTopBorder below the thumbnail and is one scaled font line
        // tall.
        vTextRect = vImageRect;
        vTextRect.Y = vImageBorderRect.Bottom + cTextTopBorder;
        vTextRect.Height = (int)((frmMain.OriginalAutoScaleFactor.Height * e.Font.Height));

        // DrawRectangle covers Width+1 by Height+1 pixels, so the frame is shrunk by one to stay
        // on the thumbnail's edge.
        vImageBorderRect.Width -= 1;
        vImageBorderRect.Height -= 1;
        using (Pen vForegroundPen = new System.Drawing.Pen(Color.FromArgb(88, 88, 88)))
          e.Graphics.DrawRectangle(vForegroundPen, vImageBorderRect);
      }
      else
      {
        // With no thumbnail, text starts just inside the frame plus the top gap.
        vTextRect = Rectangle.Inflate(e.Bounds, -1, -1);
        vTextRect.Y += cTextTopBorder;
        vTextRect.Height = (int)((frmMain.OriginalAutoScaleFactor.Height * e.Font.Height));
      }

      if (aTipErrType != TipErrType.None)
        vTextRect.Y += DrawError(e, aTipErrType, aTipErrTypeInfo, vTextRect) + cTextTopBorder;

      Rectangle vFileNameTextRect = vTextRect;
      // The file name gets the left two thirds, and the date is right-aligned over the full width,
      // so both share one line.
      vFileNameTextRect.Width = (2 * vTextRect.Width) / 3; //just an estimate, available width is rather small

      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      TextRenderer.DrawText(e.Graphics, aAlbumPicture.DisplayName, ToolTipFont, vFileNameTextRect, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
      TextRenderer.DrawText(e.Graphics, string.Format(Properties.Resources.AlbumPicture_TipPicture_DateTime, aAlbumPicture.DateCreated), ToolTipFont, vTextRect, Color.FromArgb(121, 124, 127), TextFormatFlags.Right);

      vTextRect.Offset(0, (int)(frmMain.OriginalAutoScaleFactor.Height * 17));
      String vPixColDist;
      // Sizes of 2048 bytes or more are shown in whole kB by integer division: 5000 bytes gives
      // "4kB ", while 2047 stays "2047B ". The trailing space separates the dimensions text.
      if (aAlbumPicture.HiResFileSize >= 2048)
        vPixColDist = (aAlbumPicture.HiResFileSize / 1024).ToString() + "kB ";
      else
        vPixColDist = aAlbumPicture.HiResFileSize.ToString() + "B ";
      // Dimensions are appended only when both pixel sizes are known.
      if ((aAlbumPicture.PixHeight != null) && (aAlbumPicture.PixWidth != null))
        vPixColDist += String.Format(Properties.Resources.AlbumPicture_TipPicture_Dimensions, aAlbumPicture.PixWidth, aAlbumPicture.PixHeight);

      TextRenderer.DrawText(e.Graphics, vPixColDist, ToolTipFont, vTextRect, Color.FromArgb(121, 124, 127), TextFormatFlags.Right);

      vTextRect.Offset(0, (int)(frmMain.OriginalAutoScaleFactor.Height * 22));
      // Only the folder is shown; PathEllipsis shortens long paths in the middle.
      TextRenderer.DrawText(e.Graphics, Path.GetDirectoryName(aAlbumPicture.FileName), ToolTipFont, vTextRect, Color.FromArgb(121, 124, 127), TextFormatFlags.NoPrefix | TextFormatFlags.PathEllipsis | TextFormatFlags.Right);
    }

    /// <summary>
    /// Draws a one-pixel blue frame with a white line one pixel inside it. Width and Height are
    /// reduced by one because DrawRectangle draws one pixel beyond them.
    /// </summary>
    public static void DrawBorder(DrawToolTipEventArgs e)
    {
      Rectangle vWindowRect = e.Bounds;
      vWindowRect.Width -= 1;
      vWindowRect.Height -= 1;

      using (Pen vForegroundPen = new Pen(System.Drawing.Color.FromArgb(82, 173, 230)))
      {
        e.Graphics.DrawRectangle(vForegroundPen, vWindowRect);

        // The same pen is reused for the inner line by changing its colour.
        vForegroundPen.Color = System.Drawing.Color.White;
        e.Graphics.DrawRectangle(vForegroundPen, Rectangle.Inflate(vWindowRect, -1, -1));
      }
    }

    /// <summary>
    /// Size for an error-only tooltip. The width is the scaled error width and the height is the
    /// error panel height, each plus 6. The height is not scaled again because ErrorDescrHeight
    /// already returns scaled pixels.
    /// </summary>
    public static Size Size(TipErrType aTipErrType, Object aTipErrInfo)
    {
      return new Size((int)(frmMain.OriginalAutoScaleFactor.Width * ErrorDescrWidth(aTipErrType)) + 6, ErrorDescrHeight(aTipErrType, aTipErrInfo) + 6);
    }

    /// <summary>
    /// Size for a picture tooltip. The height is the fitted thumbnail height, plus the error panel
    /// and a gap when the picture is not valid, plus the frame, one gap and the scaled text block.
    /// With a null picture the full box height is used and no error height is added.
    /// </summary>
    public static Size Size(AlbumPicture aAlbumPicture, TipErrType aTipErrType, Object aTipErrInfo)
    {
      Rectangle vImageRect = new Rectangle(Point.Empty, new Size((int)(frmMain.OriginalAutoScaleFactor.Width * cImageBoxWidth), (int)(frmMain.OriginalAutoScaleFactor.Height * cImageBoxHeight)));
      if (aAlbumPicture != null)
      {
        vImageRect = aAlbumPicture.GetImageRect(vImageRect, false);

        if (aAlbumPicture.IsValid == false)
            vImageRect.Height += ErrorDescrHeight(aTipErrType, aTipErrInfo) + cTextTopBorder;
      }

      return new Size((int)(frmMain.OriginalAutoScaleFactor.Width * cImageBoxWidth) + 6, vImageRect.Height + 6 + cTextTopBorder + (int)(frmMain.OriginalAutoScaleFactor.Height * cTextHeight));
    }

    /// <summary>
    /// EmptyImage and EmptyText use the standard tooltip background and border with a word-wrapped
    /// headline inset by 5. ImageQuailty, ImageState and OverflowText get the custom frame, a light
    /// fill and the DrawError panel. None draws nothing.
    /// </summary>
    public static void DrawErrorTip(DrawToolTipEventArgs e, TipErrType aTipErrType, Object aTipErrTypeInfo)
    {
      if ((aTipErrType == TipErrType.EmptyImage) ||
          (aTipErrType == TipErrType.EmptyText))
      {
        e.DrawBackground();
        e.DrawBorder();

        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        Rectangle vTextRect = Rectangle.Inflate(e.Bounds, -5, -5);
        String vText = GetErrorText1(aTipErrType, aTipErrTypeInfo);
        TextRenderer.DrawText(e.Graphics, vText, ToolTipFont, vTextRect, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
      }
      else if ((aTipErrType == TipErrType.ImageQuailty) ||
               (aTipErrType == TipErrType.ImageState) ||
               (aTipErrType == TipErrType.OverflowText))
      {
        DrawBorder(e);

        Rectangle vIconTextRect = Rectangle.Inflate(e.Bounds, -1, -1);
        using (Brush vBrush = new System.Drawing.SolidBrush(Color.FromArgb(244, 247, 252)))
          e.Graphics.FillRectangle(vBrush, vIconTextRect);

        vIconTextRect = Rectangle.Inflate(e.Bounds, -cBorder, -cBorder);
        DrawError(e, aTipErrType, aTipErrTypeInfo, vIconTextRect);
      }
    }

    /// <summary>
    /// Draws the error panel in aRect, whose height is forced to ErrorDescrHeight. The icon sits at
    /// the top-left at its native size and pushes the text right by its width. A one-line headline
    /// is drawn 5 px down, and a wrapped 8pt description fills the rest. Returns the panel height
    /// so callers can move content below it.
    /// </summary>
    public static int DrawError(DrawToolTipEventArgs e, TipErrType aTipErrType, Object aTipErrTypeInfo, Rectangle aRect)
    {
      Image vStateImage = GetErrorImage(aTipErrType, aTipErrTypeInfo);
      String vErrorText1 = GetErrorText1(aTipErrType, aTipErrTypeInfo);
      String vErrorText2 = GetErrorText2(aTipErrType, aTipErrTypeInfo);

      aRect.Height = ErrorDescrHeight(aTipErrType, aTipErrTypeInfo);

      using (Brush vBrush = new System.Drawing.SolidBrush(Color.FromArgb(244, 247, 252)))
        e.Graphics.FillRectangle(vBrush, aRect);

      Rectangle vTextRect = aRect;

      if (vStateImage != null)
      {
        e.Graphics.DrawImage(vStateImage, new Rectangle(aRect.Location.X, aRect.Location.Y, vStateImage.Width, vStateImage.Height));
        vTextRect.X += vStateImage.Width;
        vTextRect.Width -= vStateImage.Width;
      }

      // Headline sits 5 px below the panel top; the description starts 4 px below the headline.
      vTextRect.Y += 5;
      vTextRect.Height = (int)(frmMain.OriginalAutoScaleFactor.Height * e.Font.Height);
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      TextRenderer.DrawText(e.Graphics, vErrorText1, ToolTipFont, vTextRect, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

      Rectangle vDescriptionRect = aRect;
      vDescriptionRect.Y = vTextRect.Bottom + 4;
      vDescriptionRect.Height = aRect.Bottom - vDescriptionRect.Top;

      using (Font vDescrFont = new System.Drawing.Font(ToolTipFont.FontFamily, 8F, System.Drawing.FontStyle.Regular))
        TextRenderer.DrawText(e.Graphics, vErrorText2, vDescrFont, vDescriptionRect, Color.FromArgb(121, 124, 127), TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);

      return aRect.Height;
    }

    /// <summary>
    /// Returns scaled pixel heights. None gives 0. EmptyText and EmptyImage give 6 plus the wrapped
    /// headline height. The icon types give 6 plus the fixed scaled headline band plus the wrapped
    /// 8pt description height. Unknown values give 16.
    /// </summary>
    public static int ErrorDescrHeight(TipErrType aTipErrType, Object aTipErrTypeInfo)
    {
      switch (aTipErrType)
      {
        case TipErrType.None:
          return 0;
        case TipErrType.EmptyText:
        case TipErrType.EmptyImage:
          return 6 + MeasureTextHeight(SystemFonts.MessageBoxFont, GetErrorText1(aTipErrType, aTipErrTypeInfo), ErrorDescrWidth(aTipErrType));
        case TipErrType.OverflowText:
        case TipErrType.ImageQuailty:
        case TipErrType.ImageState:
          {
            int vResult = 6 + (int)(frmMain.OriginalAutoScaleFactor.Height * cErrorMessageHeightFixed);
            // Same 8pt font that DrawError uses for the description, so the measurement matches
            // the drawing.
            using (Font vDescrFont = new System.Drawing.Font(SystemFonts.MessageBoxFont.FontFamily, 8F, System.Drawing.FontStyle.Regular))
              vResult += MeasureTextHeight(vDescrFont, GetErrorText2(aTipErrType, aTipErrTypeInfo), ErrorDescrWidth(aTipErrType));
            return vResult;
          }
        default:
          return 16;
      }
    }

    /// <summary>
    /// Logical width, unscaled; quality messages get 328, everything else the thumbnail box width.
    /// </summary>
    public static int ErrorDescrWidth(TipErrType aTipErrType)
    {
      return (aTipErrType == TipErrType.ImageQuailty) ? 328 : cImageBoxWidth;
    }

    /// <summary>
    /// Wraps the text at the scaled width less 18 (the +6 cancels the two borders, leaving two top
    /// gaps). At factor 1 and width 300 the wrap width is 282. The height limit is unbounded, so
    /// all lines count, and the measured height is multiplied by the height factor.
    /// </summary>
    private static int MeasureTextHeight(Font aFont, string aMessage, int aWidth)
    {
      Size vMaxTextSize = new Size((int)(frmMain.OriginalAutoScaleFactor.Width * aWidth) + 6 - (2 * cBorder) - (2 * cTextTopBorder), Int32.MaxValue);
      Size vErrorMessageSize = TextRenderer.MeasureText(aMessage, aFont, vMaxTextSize, TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
      return (int)(frmMain.OriginalAutoScaleFactor.Height * vErrorMessageSize.Height);
    }

    /// <summary>
    /// The type of aTipErrTypeInfo depends on aTipErrType: an ImageQualityInfo for ImageQuailty, a
    /// boxed enOfflineImageState for ImageState; another type throws InvalidCastException.
    /// Acceptable quality gets the yellow icon and any other quality the red one.
    /// </summary>
    private static Image GetErrorImage(TipErrType aTipErrType, Object aTipErrTypeInfo)
    {
      switch (aTipErrType)
      {
        case TipErrType.None:
        case TipErrType.EmptyText:
        case TipErrType.EmptyImage:
          return null;
        case TipErrType.OverflowText:
          return Properties.Resources.warning_textoverflow_smallGlow;
        case TipErrType.ImageQuailty:
          ImageQualityInfo vImageQualityInfo = (ImageQualityInfo)aTipErrTypeInfo;
          if (vImageQualityInfo.Quality == enOfflineImageQuality.ImgValidAcceptable)
            return Properties.Resources.warning_dpi_yellow_small;
          else
            return Properties.Resources.warning_dpi_red_small;
        case TipErrType.ImageState:
          enOfflineImageState vImageState = (enOfflineImageState)aTipErrTypeInfo;
          switch (vImageState)
          {
            case enOfflineImageState.ImgDoesntMatchSrc:
              return Properties.Resources.thumbstates_changed;
            case enOfflineImageState.NoSourceFound:
              return Properties.Resources.thumbstates_missing;
            // States whose source was found show no icon, and states not listed fall back to the
            // missing icon.
            case enOfflineImageState.SrcFoundOk:
            case enOfflineImageState.SrcFoundNew:
              return null;
            default:
              return Properties.Resources.thumbstates_missing;
          }
        default:
          return null;
      }
    }

    /// <summary>
    /// Headline for each case, using the same info-object types as GetErrorImage. Unlisted image
    /// states get the general error text, and None gets an empty string.
    /// </summary>
    private static String GetErrorText1(TipErrType aTipErrType, Object aTipErrTypeInfo)
    {
      switch (aTipErrType)
      {
        case TipErrType.None:
          return "";
        case TipErrType.EmptyText:
          return Properties.Resources.RendererAlbumPictureTooltip_EmptyText;
        case TipErrType.OverflowText:
          return Properties.Resources.RendererAlbumPictureTooltip_TextOverflow;
        case TipErrType.EmptyImage:
          return Properties.Resources.RendererAlbumPictureTooltip_EmptyPicture;
        case TipErrType.ImageQuailty:
          ImageQualityInfo vImageQualityInfo = (ImageQualityInfo)aTipErrTypeInfo;
          if (vImageQualityInfo.Quality == enOfflineImageQuality.ImgValidAcceptable)
            return Properties.Resources.RendererAlbumPictureTooltip_QualityAcceptable;
          else
            return Properties.Resources.RendererAlbumPictureTooltip_QualityLow;
        case TipErrType.ImageState:
          enOfflineImageState vImageState = (enOfflineImageState)aTipErrTypeInfo;
          switch (vImageState)
          {
            case enOfflineImageState.ImgDoesntMatchSrc:
              return Properties.Resources.RendererAlbumPictureTooltip_SrcDiffers;
            case enOfflineImageState.NoSourceFound:
              return Properties.Resources.RendererAlbumPictureTooltip_Missing;
            case enOfflineImageState.SrcFoundOk:
            case enOfflineImageState.SrcFoundNew:
              return Properties.Resources.RendererAlbumPictureTooltip_CacheReady;
            default:
              return Properties.Resources.RendererAlbumPictureTooltip_GeneralError;
          }
        default:
          return "";
      }
    }

    /// <summary>
    /// Description line; it is empty for None, EmptyText, EmptyImage and for image states whose
    /// source was found.
    /// </summary>
    private static String GetErrorText2(TipErrType aTipErrType, Object aTipErrTypeInfo)
    {
      switch (aTipErrType)
      {
        case TipErrType.None:
        case TipErrType.EmptyText:
        case TipErrType.EmptyImage:
          return "";
        case TipErrType.OverflowText:
          return Properties.Resources.RendererAlbumPictureTooltip_TextOverflowDescr;
        case TipErrType.ImageQuailty:
          ImageQualityInfo vImageQualityInfo = (ImageQualityInfo)aTipErrTypeInfo;
          String vQuality;
          if (vImageQualityInfo.Quality == enOfflineImageQuality.ImgValidAcceptable)
            vQuality = Properties.Resources.RendererAlbumPictureTooltip_QualityAcceptableDescr;
          else
            vQuality = Properties.Resources.RendererAlbumPictureTooltip_QualityLowDescr;
          // Format arguments are the maximum and current width and height, each divided by 10 as
          // double: MaxSize 150x100 gives 15 and 10.
          return string.Format(vQuality, ((double)vImageQualityInfo.MaxSize.Width) / 10, ((double)vImageQualityInfo.MaxSize.Height) / 10, ((double)vImageQualityInfo.CurrSize.Width) / 10, ((double)vImageQualityInfo.CurrSize.Height) / 10);
        case TipErrType.ImageState:
          enOfflineImageState vImageState = (enOfflineImageState)aTipErrTypeInfo;
          switch (vImageState)
          {
            case enOfflineImageState.ImgDoesntMatchSrc:
              return ModuleResources.ResourceString(vImageState);
            case enOfflineImageState.NoSourceFound:
              return ModuleResources.ResourceString(vImageState);
            case enOfflineImageState.SrcFoundOk:
            case enOfflineImageState.SrcFoundNew:
              return "";
            default:
              return ModuleResources.ResourceString(vImageState);
          }
        default:
          return "";
      }
    }
  }

  /// <summary>
  /// Info object passed with ImageQuailty errors: a quality grade and two sizes, each shown divided
  /// by 10.
  /// </summary>
  public class ImageQualityInfo
  {
    public enOfflineImageQuality Quality { get; set; }
    public Size MaxSize { get; set; }
    public Size CurrSize { get; set; }
    public ImageQualityInfo(enOfflineImageQuality aQuality, Size aMaxSize, Size aCurrSize)
    {
      this.Quality = aQuality;
      this.MaxSize = aMaxSize;
      this.CurrSize = aCurrSize;
    }
  }
}
