namespace Zendavio.BrimeRel {
  using System;
  using System.Collections.ObjectModel;
  using System.Collections.Generic;
  using System.Data;
  using System.Windows;
  using System.Windows.Media;

  using Zendavio.Common;
  using Zendavio.Common.Data;
  using static Zendavio.Common.Data.DBClient;
  using static Zendavio.Common.Data.DBQuery;
  using Zendavio.SQL.Module;

  /// <summary>
  /// De styles voor tekstblokken van een ontwerp.
  /// </summary>
  public class DesignTextStyles : Collection<DesignTextStyle> {
    /// <summary>
    /// ID of the design whose text styles are read.
    /// </summary>
    private int fDegID;

    /// <summary>
    /// De constructor.
    /// </summary>
    /// <param name="aDegID">Het ID van het ontwerp.</param>
    /// <param name="aScaleFactorX">De schaal van het ontwerp op de horizontale
    /// pagina-as.</param>
    /// <param name="aScaleFactorY">De schaal van het ontwerp op de verticale
    /// pagina-as.</param>
    public DesignTextStyles(int aDegID, double aScaleFactorX, double aScaleFactorY) {
      fDegID = aDegID;
      // Values are scaled once on load; reading again with other factors starts from the database
      // values and does not compound the scaling.
      this.ReadValues(aScaleFactorX, aScaleFactorY);
    }

    /// <summary>
    /// Lees de text style met meegegeven externe identificatie.
    /// </summary>
    /// <param name="aXID">De externe identificatie van de gezochte ontwerptext sytle.</param>
    /// <returns>De ontwerp text style met de meegegeven externe identificatie indien deze is gevonden, anders null.</returns>
    public DesignTextStyle GetByXID(int? aXID) {
      // A null key gives null, and the first style with a matching XID wins.
      if (aXID != null) {
        foreach (DesignTextStyle designTextStyle in this) {
          if (designTextStyle.XID == aXID.Value) {
            return designTextStyle;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Lees de text style met meegegeven identificatie.
    /// </summary>
    /// <param name="aID">De identificatie van de gezochte ontwerptext sytle.</param>
    /// <returns>De ontwerp text style met de meegegeven identificatie indien deze is gevonden, anders null.</returns>
    public DesignTextStyle GetByID(int? aID) {
      // A null key gives null, and the first style with a matching ID wins.
      if (aID != null) {
        foreach (DesignTextStyle designTextStyle in this) {
          if (designTextStyle.ID == aID.Value) {
            return designTextStyle;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Lees alle ontwerp text styles.
    /// </summary>
    /// <param name="aScaleFactorX">De schaal van het ontwerp op de horizontale
    /// pagina-as.</param>
    /// <param name="aScaleFactorY">De schaal van het ontwerp op de verticale
    /// pagina-as.</param>
    public void ReadValues(double aScaleFactorX, double aScaleFactorY) {
      // The collection is cleared first, so rereading replaces the styles rather than adding to
      // them.
      this.Clear();

      // Lees waarden
      ThreadDBClient.AssignQueryCommandText("Read DesignTextStyles");
      ThreadDBClient.Query.Parameters.Add("degID", fDegID);
      ThreadDBClient.Query.Execute(
        delegate() {
          using (IDataReader reader = ThreadDBClient.Query.ExecuteReader()) {
            while (reader.Read()) {
              DesignTextStyle designTextStyle = new DesignTextStyle();
              designTextStyle.ID = Convert.ToInt32(reader["dtsID"]);
              designTextStyle.XID = Convert.ToInt32(reader["dtsXID"]);
              designTextStyle.FonID = Convert.ToInt32(reader["fonID"]);
              designTextStyle.FonFallbackID = ConvertUtils.DBObjectToInt32Nullable(reader["fonIDFallback"]);
              designTextStyle.FontSize = Convert.ToInt32(reader["dtsFontSize"]);
              designTextStyle.DclID = ConvertUtils.DBObjectToInt32Nullable(reader["dclID"]);
              designTextStyle.DclIDBack = ConvertUtils.DBObjectToInt32Nullable(reader["dclIDBack"]);
              designTextStyle.Usage = Convert.ToInt32(reader["dtsUsage"]);
              // Any non-zero value counts as resizable.
              designTextStyle.Resizable = Convert.ToInt32(reader["dtsResizable"]) != 0;
              designTextStyle.Align = (enEdTextBoxAlign)Convert.ToInt32(reader["dtsAlign"]);
              designTextStyle.Indent = Convert.ToInt32(reader["dtsIndent"]);
              designTextStyle.LeftMargin = Convert.ToInt32(reader["dtsLeftMargin"]);
              designTextStyle.RightMargin = Convert.ToInt32(reader["dtsRightMargin"]);
              designTextStyle.TopMargin = Convert.ToInt32(reader["dtsTopMargin"]);
              designTextStyle.BottomMargin = Convert.ToInt32(reader["dtsBottomMargin"]);
              designTextStyle.LineSpacing = ConvertUtils.DBObjectToInt32Nullable(reader["dtsLineSpacing"]);

              // Pas schaal toe.
              if (designTextStyle.Resizable) {
                // The smaller of the two factors is used, so text never grows more than either
                // axis. For X 1.2 and Y 0.8, it uses 0.8.
                designTextStyle.FontSize = this.ScaleFontSize(designTextStyle.FontSize, Math.Min(aScaleFactorX, aScaleFactorY));
              }
              // Horizontal distances use the X factor; top, bottom and line spacing use the Y
              // factor.
              designTextStyle.Indent = this.ScaleIntValue(designTextStyle.Indent, aScaleFactorX);
              designTextStyle.LeftMargin = this.ScaleIntValue(designTextStyle.LeftMargin, aScaleFactorX);
              designTextStyle.RightMargin = this.ScaleIntValue(designTextStyle.RightMargin, aScaleFactorX);
              designTextStyle.TopMargin = this.ScaleIntValue(designTextStyle.TopMargin, aScaleFactorY);
              designTextStyle.BottomMargin = this.ScaleIntValue(designTextStyle.BottomMargin, aScaleFactorY);
              if (designTextStyle.LineSpacing != null) {
                designTextStyle.LineSpacing = this.ScaleIntValue(designTextStyle.LineSpacing.Value, aScaleFactorY);
              }

              this.Add(designTextStyle);
            }
          }
        }
      );
    }

    private int ScaleIntValue(int aValue, double aScaleFactor) {
      // Math.Round rounds halves to even by default, for example 150 * 1.5 = 225, but 5 * 0.5 =
      // 2.5 gives 2.
      return (int)Math.Round(aValue * aScaleFactor);
    }

    private int ScaleFontSize(int aFontSize, double aScaleFactor) {
      // A factor within 0.001 of 1 leaves the size unchanged and skips the stepping below.
      if (Math.Abs(aScaleFactor - 1D) < 0.001D) {
        return aFontSize;
      }
      // The size is in units of 1/2000 mm, and this converts it to half millimetres. The integer
      // division happens before the conversion to double, so 12250 gives 24.
      double fontSize = ((2 * aFontSize) / 1000);
      // Flooring keeps the size on whole half-millimetre steps. With a factor of 0.5, 24 becomes
      // 12, which converts back to 6000.
      fontSize = Math.Floor(fontSize * aScaleFactor);
      fontSize = (fontSize * 1000D) / 2D;
      return (int)fontSize;
    }
  }

  /// <summary>
  /// Een ontwerp text style.
  /// </summary>
  public class DesignTextStyle {
    /// <summary>
    /// Number of entries kept for the lorem ipsum lists below.
    /// </summary>
    public const int CLoremIpsumIndexes = 15;
    public List<int> LoremIpsumIndexes;
    public List<double[]> LoremIpsumMeasureCache;
    public double[] SpaceMeasureCache;
    public double[] InputHelpTextMeasureLongCache;
    public List<int> LoremIpsumRows;
    /// <summary>
    /// Caches the resolved font. Once set it is never recomputed, even if FonID or FonFallbackID
    /// change later.
    /// </summary>
    private int? fCurrentFonID;

    /// <summary>
    /// Het ID van deze ontwerp text style.
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// Het externe ID van deze ontwerp text style.
    /// </summary>
    public int XID { get; set; }

    /// <summary>
    /// Lettertype.
    /// </summary>
    public int FonID { get; set; }

    /// <summary>
    /// Terugvallettertype.
    /// </summary>
    public int? FonFallbackID { get; set; }

    /// <summary>
    /// Grootte van het lettertype in 2e duizendsten mm.
    /// </summary>
    public int FontSize { get; set; }

    /// <summary>
    /// De kleur van de tekst.
    /// </summary>
    public int? DclID { get; set; }

    /// <summary>
    /// De kleur van de achtergrond van de tekst.
    /// </summary>
    public int? DclIDBack { get; set; }

    /// <summary>
    /// Het doel van dit lettertype.
    /// </summary>
    public int Usage { get; set; }

    /// <summary>
    /// Mag de grootte van het lettertype worden geschaald?
    /// </summary>
    public bool Resizable { get; set; }

    /// <summary>
    /// De uitlijning van de tekst.
    /// </summary>
    public enEdTextBoxAlign Align { get; set; }

    /// <summary>
    /// De inspringing van de eerste regel.
    /// </summary>
    public int Indent { get; set; }

    /// <summary>
    /// De marge van de linkerkant.
    /// </summary>
    public int LeftMargin { get; set; }

    /// <summary>
    /// De marge van de rechterkant.
    /// </summary>
    public int RightMargin { get; set; }

    /// <summary>
    /// De marge van de bovenkant.
    /// </summary>
    public int TopMargin { get; set; }

    /// <summary>
    /// De marge van de onderkant.
    /// </summary>
    public int BottomMargin { get; set; }

    /// <summary>
    /// De regelafstand.
    /// </summary>
    public int? LineSpacing { get; set; }

    /// <summary>
    /// De ID van de lettertype dat op het huidige systeem het beste het op
    /// de database ingestelde font benadert.
    /// </summary>
    public int? CurrentFonID {
      // Resolution order: the configured font if it is installed, then the fallback ID, then Arial
      // with the same style, weight and stretch, and then plain Arial.
      get {
        if (fCurrentFonID == null) {
          EdFont font = EdFont.GetFont(FonID);
          if (font.FindFont()) {
            fCurrentFonID = FonID;
          } else if (FonFallbackID != null) {
            // The fallback is taken without checking that it is installed on this system.
            fCurrentFonID = FonFallbackID;
          } else {
            if (RFontFamily.FindFont(RFontFamily.SystemFonts, "Arial", font.WPFStyle, font.WPFWeight, font.WPFStretch)) {
              // This can still give null if the Fonts collection has no entry for that Arial
              // variant, which leads to the plain Arial lookup.
              fCurrentFonID = EdFont.FindFontID("Arial", font.WPFStyle, font.WPFWeight, font.WPFStretch);
            }
            if (fCurrentFonID == null) {
              // Zet ARIAL normal NORMAL ...
              fCurrentFonID = EdFont.FindFontID("Arial", FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            }
            if (fCurrentFonID == null) {
              // Thrown on every read while unresolved, because the cache stays null.
              throw new Exception("Arial font not found in Fonts collection");
            }
          }
        }
        return fCurrentFonID;
      }
    }

    /// <summary>
    /// De constructor.
    /// </summary>
    public DesignTextStyle() { }
  }
}
