using System.Data;
using System.Windows;

using Zendavio.Common;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using static Zendavio.Common.Data.DBQuery;
using Zendavio.SQL.Module;

namespace Zendavio.BrimeRel {
  /// <summary>
  /// De defaults voor een ontwerp.
  /// </summary>
  public class DesignDefaults {

    /// <summary>
    /// De dikte van een verlichtingsarmatuur lijn.
    /// </summary>
    public int LineStrokeWidth { get; set; }

    /// <summary>
    /// De kleur van een verlichtingsarmatuur lijn.
    /// </summary>
    public int LineStrokeColor { get; set; }

    /// <summary>
    /// De dikte van de lijn die de envelope van een verlichtingsarmatuur omlijnt.
    /// </summary>
    public int RectStrokeWidth { get; set; }

    /// <summary>
    /// De kleur van de lijn die de envelope van een verlichtingsarmatuur omlijnt.
    /// </summary>
    public int RectStrokeColor { get; set; }

    /// <summary>
    /// De vulkleur die voor de envelope van verlichtingsarmaturen gezet wordt.
    /// </summary>
    public int RectColor { get; set; }

    /// <summary>
    /// De dikte van symbolen die gebruikt worden voor weergave van verlichtingsarmaturen in de designeditor.
    /// </summary>
    public int PictStrokeWidth { get; set; }

    /// <summary>
    /// De kleur van symbolen die gebruikt worden voor weergave van verlichtingsarmaturen in de designeditor.
    /// </summary>
    public int PictStrokeColor { get; set; }

    /// <summary>
    /// De dikte van een lijn in tekstblokken die op de designsheets getoond worden.
    /// </summary>
    public int TextStrokeWidth { get; set; }

    /// <summary>
    /// De kleur van de lijn in tekstblokken die op de designsheets getoond worden.
    /// </summary>
    public int TextStrokeColor { get; set; }

    /// <summary>
    /// De kleur van de tekst in tekstblokken die op de designsheets getoond worden.
    /// </summary>
    public int TextColor { get; set; }

    /// <summary>
    /// De default tekst style van een ontwerp.
    /// </summary>
    public int? TextStyle { get; set; }

    /// <summary>
    /// De constructor.
    /// </summary>
    /// <param name="aDegID">Het ID van het ontwerp.</param>
    public DesignDefaults(int aDegID) {
      // This is still null when it is tested below, so a new DBQueryExecute is always created.
      DBQueryExecute execute = null;

      // Lees waarden
      ThreadDBClient.AssignQueryCommandText("Read DesignDefaults");
      ThreadDBClient.Query.Parameters.Add("degID", aDegID);
      ThreadDBClient.Query.Execute(
        execute = execute ??
        new DBQueryExecute(
          delegate() {
            using (IDataReader reader = ThreadDBClient.Query.ExecuteReader()) {
              // When the design has no row, every property stays at its type default: widths and
              // colours are 0 and TextStyle is null, not the fallbacks below.
              if (reader.Read()) {
                int value;
                // Each NULL column falls back to a fixed value, for example a line width of 2000
                // and a line colour of -2.
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degLineStrokeWidth"]) ?? 2000;
                LineStrokeWidth = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degLineStrokeColor"]) ?? -2;
                LineStrokeColor = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degRectStrokeWidth"]) ?? 0;
                RectStrokeWidth = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degRectStrokeColor"]) ?? -1;
                RectStrokeColor = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degRectColor"]) ?? -1;
                RectColor = value;
                // When both the rectangle fill and its stroke fall to -1, the fill is set to -2 so
                // the two do not keep the same value. An explicit stroke of -1 with a NULL fill
                // also triggers this.
                if ((RectColor == RectStrokeColor) && (RectColor == -1)) {
                  RectColor = -2;
                }
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degPictStrokeWidth"]) ?? 0;
                PictStrokeWidth = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degPictStrokeColor"]) ?? -1;
                PictStrokeColor = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degTextStrokeWidth"]) ?? 0;
                TextStrokeWidth = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degTextStrokeColor"]) ?? -1;
                TextStrokeColor = value;
                value = ConvertUtils.DBObjectToInt32Nullable(reader["degTextColor"]) ?? -1;
                TextColor = value;
                // No fallback is applied here, so the design may have no default text style.
                TextStyle = ConvertUtils.DBObjectToInt32Nullable(reader["degTextStyle"]);
              }
            }
          }
        )
      );
    }
  }
}
