/*
 * Turns one publication into display text and WPF visibility values for an info panel. LoadData
 * fills the properties: given null, it resets them to placeholders and sets the state to -1.
 * Otherwise it copies fields from the Publication, runs two database queries keyed on its ID, and
 * then scans the text styles of the cover and inner designs for fonts that differ. State, the
 * state descriptions and StateImageVisible are worked out on each read from the stored state, so
 * they follow the latest LoadData call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Phobo.BusLa;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo.AlbumBrowserControls
{
  using static Zendavio.Phobo.BusLa.DatabaseAccess;

  public class PublicationInfo
  {
    #region private

    /// <summary>
    /// Placeholder shown wherever a value is missing or zero.
    /// </summary>
    private const string cEmptyValue = "--";
    /// <summary>
    /// Raw publication state read from the query; LoadData(null) sets it to -1, which the state
    /// properties turn into an empty string.
    /// </summary>
    private int fState;

    #endregion

    #region private

    /// <summary>
    /// Null and DBNull give the default; any other value goes through Convert.ToInt32, which throws
    /// if it is not numeric.
    /// </summary>
    private int DBObjectToInt32Def (object aDBValue, int aDefValue)
    {
      if (aDBValue == null || Convert.IsDBNull(aDBValue))
        return aDefValue;
      else
        return Convert.ToInt32(aDBValue);
    }

    /// <summary>
    /// Zero and missing are shown the same way: DBNull becomes 0 and then "--", while 12 becomes
    /// "12".
    /// </summary>
    private string CustomDBIntToStr(object aDBValue)
    {
      int value = DBObjectToInt32Def(aDBValue, 0);
      return value == 0 ? cEmptyValue : value.ToString();
    }

    #endregion

    #region public

    /// <summary>
    /// Picks which description StateDescr returns; LoadData never changes it.
    /// </summary>
    public bool ShowLongDescr;

    public string PublicGuid;
    public string AuthorGuid;

    public string Name { get; private set; }
    public string CoverType { get; private set; }
    public string Size { get; private set; }
    public string Design { get; private set; }
    public string Pages { get; private set; }
    public string State
    {
      get
      {
        if (fState == -1)
          return string.Empty;
        else
          return ModuleResources.ResourceString((SQL.Calroren.enPublicationState)fState);
      }
    }
    /// <summary>
    /// Collapsed only for SUPPORT; any other state, including -1, shows the image.
    /// </summary>
    public System.Windows.Visibility StateImageVisible
    {
      get
      {
        if (fState == -1 || fState != (int)SQL.Calroren.enPublicationState.SUPPORT)
          return System.Windows.Visibility.Visible;
        else
          return System.Windows.Visibility.Collapsed;
      }
    }

    public string StateDescr
    {
      get
      {
        if (ShowLongDescr)
          return StateDescrLong;
        else
          return StateDescrShort;
      }
    }

    /// <summary>
    /// SUPPORT maps to the created text, while ORDERED, ORDERCOVER and HANDLED share the ordered
    /// text; any other state gives an empty string.
    /// </summary>
    public string StateDescrShort
    {
      get
      {
        if (fState == -1)
          return string.Empty;
        else
          switch ((SQL.Calroren.enPublicationState)fState)
          {
            case SQL.Calroren.enPublicationState.SUPPORT:
              return Properties.Resources.wcInfoPanelDescrCreated;
            case SQL.Calroren.enPublicationState.ORDERED:
              return Properties.Resources.wcInfoPanelDescrOrdered;
            case SQL.Calroren.enPublicationState.ORDERCOVER:
              return Properties.Resources.wcInfoPanelDescrOrdered;
            case SQL.Calroren.enPublicationState.HANDLED:
              return Properties.Resources.wcInfoPanelDescrOrdered;
            default:
              return string.Empty;
          }
      }
    }

    /// <summary>
    /// Same mapping as StateDescrShort, but using the long resource strings.
    /// </summary>
    public string StateDescrLong
    {
      get
      {
        if (fState == -1)
          return string.Empty;
        else
          switch ((SQL.Calroren.enPublicationState)fState)
          {
            case SQL.Calroren.enPublicationState.SUPPORT:
              return Properties.Resources.wcInfoPanelDescrLongCreated;
            case SQL.Calroren.enPublicationState.ORDERED:
              return Properties.Resources.wcInfoPanelDescrLongOrdered;
            case SQL.Calroren.enPublicationState.ORDERCOVER:
              return Properties.Resources.wcInfoPanelDescrLongOrdered;
            case SQL.Calroren.enPublicationState.HANDLED:
              return Properties.Resources.wcInfoPanelDescrLongOrdered;
            default:
              return string.Empty;
          }
      }
    }

    public string Created { get; private set; }
    public string Send { get; private set; }
    public string ImageCount { get; private set; }
    public string LowQualityCount { get; private set; }
    public string ChangedCount { get; private set; }
    public string MissingCount { get; private set; }
    public string OverflowTextCount { get; private set; }
    public string MissingFontsCount { get; private set; }

    /// <summary>
    /// Each warning image is Visible only when its count is above zero; otherwise it is Hidden,
    /// which keeps its layout space, unlike Collapsed.
    /// </summary>
    public System.Windows.Visibility ImgLowQualityCount { get; private set; }
    public System.Windows.Visibility ImgChangedCount { get; private set; }
    public System.Windows.Visibility ImgMissingCount { get; private set; }
    public System.Windows.Visibility ImgOverflowTextCount { get; private set; }
    public System.Windows.Visibility ImgMissingFontsCount { get; private set; }

    public List<RequiredFontInfo> RequiredFonts { get; private set; }

    public int DegIDInner { get; set; }
    /// <summary>
    /// When this has no value, LoadData skips the cover design's fonts.
    /// </summary>
    public int? DegIDCover { get; set; }

    /// <summary>
    /// True only when both GUIDs are non-empty.
    /// </summary>
    public bool Published
    {
      get { return !string.IsNullOrEmpty(PublicGuid) && !string.IsNullOrEmpty(AuthorGuid); }
    }

    public void LoadData (Publication aPublication)
    {
      // Resets every displayed value so the panel shows placeholders; Name gets an empty string
      // rather than "--".
      if (aPublication == null)
      {
        Name = "";
        CoverType = cEmptyValue;
        Size = cEmptyValue;
        Design = cEmptyValue;
        Pages = cEmptyValue;
        Created = cEmptyValue;
        Send = cEmptyValue;
        ImageCount = cEmptyValue;
        LowQualityCount = cEmptyValue;
        ChangedCount = cEmptyValue;
        MissingCount = cEmptyValue;
        MissingFontsCount = cEmptyValue;
        OverflowTextCount = cEmptyValue;
        ImgLowQualityCount = System.Windows.Visibility.Hidden;
        ImgChangedCount = System.Windows.Visibility.Hidden;
        ImgMissingCount = System.Windows.Visibility.Hidden;
        ImgOverflowTextCount = System.Windows.Visibility.Hidden;
        ImgMissingFontsCount = System.Windows.Visibility.Hidden;
        PublicGuid = "";
        AuthorGuid = "";
        DegIDInner = 0;
        DegIDCover = null;
        fState = -1;
      }
      else
      {
        Name = aPublication.Name;
        Product product = aPublication.Product;
        // Cover and size types are shown as localized resource text, not raw values.
        CoverType = ModuleResources.ResourceString(product.CoverType);
        Size = ModuleResources.ResourceString(product.SizeType);
        Design = aPublication.ThemeName;
        PublicGuid = aPublication.PublicGuid;
        AuthorGuid = aPublication.AuthorGuid;

        // Each query follows the same order: assign the command text, add the pubID parameter,
        // then read inside Execute. Only the first row is used; if there is none, this call does
        // not assign these properties.
        DBClient.AssignQueryCommandText("Read Publication info");
        DBClient.Query.Parameters.Add("pubID", aPublication.ID);
        DBClient.Query.Execute(() =>
          {
            using (var reader = DBClient.Query.ExecuteReader())
            {
              if (reader.Read())
              {
                // degIDInner, pubState and pubCreated are converted with no DBNull check, so the
                // query must return values for them.
                DegIDInner = Convert.ToInt32(reader["degIDInner"]);
                DegIDCover = ConvertUtils.DBObjectToInt32Nullable(reader["degIDCover"]);
                fState = Convert.ToInt32(reader["pubState"]);
                Pages = CustomDBIntToStr(reader["pvaPageCount"]);
                Created = Convert.ToDateTime(reader["pubCreated"]).ToShortDateString();
                // Shows the upload date, or "--" while the publication has not been uploaded.
                Send = Convert.IsDBNull(reader["pubUploaded"]) ? cEmptyValue : Convert.ToDateTime(reader["pubUploaded"]).ToShortDateString();
                OverflowTextCount=CustomDBIntToStr(reader["ppgOverflowTextCount"]);
                // The overflow warning appears only when the count is positive, matching the text
                // shown for OverflowTextCount.
                ImgOverflowTextCount =
                  DBObjectToInt32Def(reader["ppgOverflowTextCount"], 0) > 0 ?
                  System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
              }
            }
          });
        // The second query supplies the image counts, and their warning images are driven by the
        // same above-zero rule.
        DBClient.AssignQueryCommandText("Read Publication image info");
        DBClient.Query.Parameters.Add("pubID", aPublication.ID);
        DBClient.Query.Execute(() =>
          {
            using (var reader = DBClient.Query.ExecuteReader())
            {
              if (reader.Read())
              {
                ImageCount = CustomDBIntToStr(reader["ImageCount"]);
                LowQualityCount = CustomDBIntToStr(reader["LowQualityCount"]);
                ChangedCount = CustomDBIntToStr(reader["ChangedCount"]);
                MissingCount = CustomDBIntToStr(reader["MissingCount"]);
                ImgLowQualityCount = DBObjectToInt32Def(reader["LowQualityCount"], 0) > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                ImgChangedCount = DBObjectToInt32Def(reader["ChangedCount"], 0) > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                ImgMissingCount = DBObjectToInt32Def(reader["MissingCount"], 0) > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
              }
            }
          });
        // Collects each distinct design font ID whose style's current font differs from it. One
        // list is shared across the cover and the inner design, so a font is counted once overall.
        // Example: cover style FonID 5 with current font 7, plus inner styles FonID 5 with current
        // 9 and FonID 8 with current 8, gives the list {5} and a count of "1".
        List<int> lAllMissingFonts = new List<int>();
        if (DegIDCover.HasValue)
        {
          DesignTextStyles lDesignTextStyles=new DesignTextStyles(DegIDCover.Value,1,1);
          foreach (DesignTextStyle vItem in lDesignTextStyles)
          {
            if ((vItem.CurrentFonID != vItem.FonID) && (!lAllMissingFonts.Contains(vItem.FonID)))
              lAllMissingFonts.Add(vItem.FonID);
          }
        }

        {
          // The inner design is always checked, whether or not there is a cover.
          DesignTextStyles lDesignTextStyles = new DesignTextStyles(DegIDInner, 1, 1);
          foreach (DesignTextStyle vItem in lDesignTextStyles)
          {
            if ((vItem.CurrentFonID != vItem.FonID) && (!lAllMissingFonts.Contains(vItem.FonID)))
              lAllMissingFonts.Add(vItem.FonID);
          }
          // The count passes through CustomDBIntToStr as an object, so zero missing fonts shows as
          // "--".
          MissingFontsCount = CustomDBIntToStr(lAllMissingFonts.Count);
          ImgMissingFontsCount = lAllMissingFonts.Count > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        }
    }

    #endregion
  }
}
