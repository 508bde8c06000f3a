namespace Zendavio.BrimeRel {
  using System;
  using System.Collections.ObjectModel;
  using System.Data;
  using System.Windows.Media;

  using Zendavio.Common;
  using Zendavio.Common.Data;
  using static Zendavio.Common.Data.DBClient;
  using static Zendavio.Common.Data.DBQuery;

  /// <summary>
  /// De kleuren voor een ontwerp.
  /// </summary>
  public class DesignColors {
    /// <summary>
    /// ID of the design whose colours are loaded; it is the only query parameter in ReadValues.
    /// </summary>
    private int fDegID;
    /// <summary>
    /// Each colour has either a fixed ColID or, when ColID is null, its values come from fVariants
    /// per page.
    /// </summary>
    private Collection<DesignColor> fColors;
    private Collection<DesignColorVariant> fVariants;

    /// <summary>
    /// De constructor.
    /// </summary>
    /// <param name="aDegID">Het ID van het ontwerp.</param>
    public DesignColors(int aDegID) {
      fDegID = aDegID;
      fColors = new Collection<DesignColor>();
      fVariants = new Collection<DesignColorVariant>();
      // Loads everything at once, so the object holds a snapshot of the database as it was at
      // construction.
      ReadValues();
    }

    /// <summary>
    /// Lees alle verschillende kleuren voor de meegegeven ontwerp/pagina
    /// combinatie.
    /// </summary>
    /// <param name="aDstID">Het ID van de pagina.</param>
    /// <returns>De verzameling kleuren.</returns>
    public Collection<Color?> GetDistinctColors(int? aDstID) {
      Collection<Color?> result = new Collection<Color?>();
      // Result order follows fColors, and the first occurrence of each colour is kept.
      for (int index = 0; index < fColors.Count; index++) {
        // Returns null for a varying colour when no page is given or that page has no variant, so
        // that colour is skipped.
        int? colID = this.GetColor(fColors[index], aDstID);
        if (colID != null) {
          Color color = EdColor.GetWPFColor(colID.Value);
          bool found = false;
          foreach (Color? resultItem in result) {
            Color resultColor = resultItem.Value;
            // Compares on ARGB values rather than IDs, so two different colour IDs with the same
            // RGB and alpha count once.
            if ((resultColor.A == color.A)
              && (resultColor.R == color.R)
              && (resultColor.G == color.G)
              && (resultColor.B == color.B)) {
              found = true;
              break;
            }
          }
          if (!found) {
            result.Add(color);
          }
        }
      }
      return result;
    }

    private int? GetColor(DesignColor aDesignColor, int? aDstID) {
      // A fixed ColID always wins, and variants are consulted only when it is null.
      if (aDesignColor.ColID.HasValue) {
        return aDesignColor.ColID;
      } else {
        return this.GetColorVariant(aDesignColor.DclID, aDstID);
      }
    }

    /// <summary>
    /// Lees het ID van de opgegeven kleur voor de meegegeven
    /// ontwerp/pagina combinatie.
    /// </summary>
    /// <param name="aDclID">De kleur.</param>
    /// <param name="aDstID">Het ID van de pagina.</param>
    /// <returns>Het ID van de kleur. <c>null</c> indien geen kleur
    /// gevonden.</returns>
    public int? GetColorID(int aDclID, int? aDstID) {
      // The first entry with a matching DclID decides; an unknown DclID gives null.
      for (int index = 0; index < fColors.Count; index++) {
        if (fColors[index].DclID == aDclID) {
          return this.GetColor(fColors[index], aDstID);
        }
      }
      return null;
    }

    /// <summary>
    /// Lees de RGB van de opgegeven kleur voor de meegegeven
    /// ontwerp/pagina combinatie.
    /// </summary>
    /// <param name="aDclID">De kleur.</param>
    /// <param name="aDstID">Het ID van de pagina.</param>
    /// <returns>De RGB-waarde van de opgegeven kleur. Indien geen kleur
    /// gevonden <c>Colors.Black</c>.</returns>
    public Color GetColor(int aDclID, int? aDstID) {
      int? colID = this.GetColorID(aDclID, aDstID);
      // Falls back to black both for an unknown DclID and for a varying colour without a variant
      // for this page.
      if (colID == null) {
        return Colors.Black;
      } else {
        return EdColor.GetWPFColor(colID.Value);
      }
    }

    private int? GetColorVariant(int aDclID, int? aDstID) {
      // Without a page no variant can apply, so a varying colour has no value.
      if (aDstID == null) {
        return null;
      }
      for (int index = 0; index < fVariants.Count; index++) {
        // If several variants share the same colour and page, the first one read is used.
        if ((fVariants[index].DclID == aDclID) && (fVariants[index].DstID == aDstID)) {
          return fVariants[index].ColID;
        }
      }
      return null;
    }

    /// <summary>
    /// Lees alle waarden.
    /// </summary>
    private void ReadValues() {
      // Clearing first lets a reload replace the lists instead of appending duplicates.
      fColors.Clear();
      fVariants.Clear();

      ThreadDBClient.AssignQueryCommandText("Read DesignColors");
      // The parameter is added again after each AssignQueryCommandText, which suggests each
      // command text starts with its own parameter set.
      ThreadDBClient.Query.Parameters.Add("degID", fDegID);
      ThreadDBClient.Query.Execute(
        delegate() {
          using (IDataReader reader = ThreadDBClient.Query.ExecuteReader()) {
            while (reader.Read()) {
              DesignColor designColor = new DesignColor();
              designColor.DclID = Convert.ToInt32(reader["dclID"]);
              // A database NULL here marks the colour as varying per page.
              designColor.ColID = ConvertUtils.DBObjectToInt32Nullable(reader["colID"]);
              fColors.Add(designColor);
            }
          }
        }
      );

      ThreadDBClient.AssignQueryCommandText("Read DesignColorVariants");
      ThreadDBClient.Query.Parameters.Add("degID", fDegID);
      ThreadDBClient.Query.Execute(
        delegate() {
          using (IDataReader reader = ThreadDBClient.Query.ExecuteReader()) {
            while (reader.Read()) {
              DesignColorVariant designColorVariant = new DesignColorVariant();
              designColorVariant.DclID = Convert.ToInt32(reader["dclID"]);
              designColorVariant.DstID = Convert.ToInt32(reader["dstID"]);
              // ColID is mandatory for a variant and is read without a null check.
              designColorVariant.ColID = Convert.ToInt32(reader["colID"]);
              fVariants.Add(designColorVariant);
            }
          }
        }
      );
    }
  }

  /// <summary>
  /// Een ontwerp kleur.
  /// </summary>
  public class DesignColor {

    /// <summary>
    /// Het ID van deze kleur.
    /// </summary>
    public int DclID { get; set; }

    /// <summary>
    /// Het ID van deze kleur indien de kleur niet varieert.
    /// </summary>
    public int? ColID { get; set; }

    /// <summary>
    /// De constructor.
    /// </summary>
    public DesignColor() { }
  }

  /// <summary>
  /// Een variant van een ontwerp kleur.
  /// </summary>
  public class DesignColorVariant {

    /// <summary>
    /// Het ID van deze kleur.
    /// </summary>
    public int DclID { get; set; }

    /// <summary>
    /// Het ID van de pagina waarvoor deze ontwerpkleur wordt gebruikt.
    /// </summary>
    public int DstID { get; set; }

    /// <summary>
    /// Het ID van de (variant) kleur.
    /// </summary>
    public int ColID { get; set; }

    /// <summary>
    /// De constructor.
    /// </summary>
    public DesignColorVariant() { }
  }
}
