/*
 * Helpers that prepare values and search patterns for SQL and load IDataReader results into a
 * DataTable. DBValue and DBValueLeftStr map null to DBNull.Value. GetPartialPattern turns a user
 * key with * and ? wildcards into a quoted LIKE literal, escaping per platform. FillDataTable
 * creates missing columns, narrowing their types from name prefixes (through GetColumnNameAndType)
 * or from decimal precision, and then copies every reader row into the table by column name.
 * StringToDBTypes maps type names to DBTypes members.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Zendavio.Common.Data
{
  using System.Data;
  using System.Data.Common;

  
  /// <summary>
  /// Класс-помощник для работы с базой данных
  /// </summary>
  public class DBUtils
  {
    /// <summary>
    /// Форматирует значение для передачи в базу данных
    /// </summary>
    /// <param name="aInputValue">Значение для форматирования</param>
    public static object DBValue(object aInputValue)
    {
      // Maps a C# null to DBNull.Value, which ADO.NET parameters need to send SQL NULL; other
      // values pass through unchanged.
      if (aInputValue == null)
        return DBNull.Value;
      else
        return aInputValue;
    }

    /// <summary>
    /// Форматирует значение для передачи в базу данных, обрезая строку до максимальной длины
    /// </summary>
    /// <param name="aInputValue">Значение для форматирования</param>
    /// <param name="aMaxLength">Максимальная длинна</param>
    public static object DBValueLeftStr(string aInputValue, int aMaxLength)
    {
      // Null still becomes DBNull.Value; other strings pass through StringUtils.LeftStr with
      // aMaxLength.
      if (aInputValue == null)
        return DBNull.Value;
      else
        return StringUtils.LeftStr(aInputValue, aMaxLength);

    }


    /// <summary>
    /// Возвращает строку-шаблон используемую для поиска с учетом частичного совпадения
    /// </summary>
    /// <param name="aKey">Шаблон поиска</param>
    /// <param name="aPartial">Признак что будет использоваться частичный поиск</param>
    /// <returns>Обработанный шаблон поиска</returns>
    public static string GetPartialPattern(DBPlatform aPlatform, string aKey, bool aPartial)
    {
      // Defaults aUpperCase to true, which affects only platforms other than MSSQL.
      return GetPartialPattern(aPlatform, aKey, aPartial, true);
    }

    /// <summary>
    /// Возвращает строку-шаблон используемую для поиска с учетом частичного совпадения
    /// </summary>
    /// <param name="aKey">Шаблон поиска</param>
    /// <param name="aPartial">Признак что будет использоваться частичный поиск</param>
    /// <param name="aUpperCase">Признак необходимости приведения к верхнему регистру</param>
    /// <returns>Обработанный шаблон поиска</returns>
    public static string GetPartialPattern(DBPlatform aPlatform, string aKey, bool aPartial, bool aUpperCase)
    {
      if (aKey == null)
      {
        // A null key yields null rather than a quoted literal, so the caller must handle it before
        // building SQL.
        return null;
      }

      // The result is a complete SQL literal with its outer quotes, e.g. key ab* with aPartial
      // true gives 'ab%%'.
      var buffer = new StringBuilder();
      /* Начинаем с кавычки */
      buffer.Append('\'');
      for (int i = 0; i < aKey.Length; i++)
      {
        char ch = aKey[i];
        switch (ch)
        {
          // The user's '*' becomes the SQL multi-character wildcard.
          case '*':
            /* MS SQL */
            buffer.Append('%');
            break;
          // The user's '?' becomes the SQL single-character wildcard.
          case '?':
            /* MS SQL */
            buffer.Append('_');
            break;
          case '[':
            // On MSSQL a bracket class up to the next ']' is copied as is, with only quotes
            // doubled, and i jumps to the ']'; e.g. key a[bc]? gives 'a[bc]_'. Without a closing
            // ']', or on other platforms, the '[' is kept as a plain character.
            if (aPlatform == DBPlatform.MSSQL)
            {
              int pos = aKey.IndexOf(']', i);
              if (pos >= 0)
              {
                buffer.Append(aKey.Substring(i, pos - i + 1).Replace("'", "''"));
                i = pos;
              }
              else
              {
                buffer.Append('[');
              }
            }
            else
            {
              buffer.Append('[');
            }
            break;
          /* Экранированный символ */
          case '%':
          case '_':
            // Literal '%' and '_' in the key are escaped so they match themselves: MSSQL wraps
            // them in a one-character class ([%]), other platforms put a backslash before them
            // (\%).
            if (aPlatform == DBPlatform.MSSQL)
            {
              buffer.Append('[');
              buffer.Append(ch);
              buffer.Append(']');
            }
            else
            {
              buffer.Append('\\');
              buffer.Append(ch);
            }
            break;
          /* Экранированный символ */
          case '\\':
            /* MS SQL */
            buffer.Append('\\');
            // A backslash is doubled on every platform so it is not read as an escape prefix.
            buffer.Append(ch);
            break;
          /* Экранированный символ */
          case '\'':
            /* Двойная кавычка */
            buffer.Append("''");
            // Doubling the quote keeps the SQL literal from ending early.
            break;
          default:
            // Control characters U+0000 to U+001F are replaced by the single-character wildcard
            // instead of being copied.
            if (ch >= '\u0000' && ch <= '\u001f')
            {
              buffer.Append('_');
            }
            else if (aPlatform == DBPlatform.MSSQL)
            {
              buffer.Append(ch);
            }
            else
            {
              // Outside MSSQL the key is uppercased when requested; e.g. on Oracle, key ab_c with
              // aPartial false gives 'AB\_C'.
              if (aUpperCase)
              {
                buffer.Append(char.ToUpper(ch));
              }
              else
              {
                buffer.Append(ch);
              }
            }
            break;
        }
      }
      // A partial search appends '%' before the closing quote, making it a starts-with match: key
      // ab gives 'ab%' instead of 'ab'.
      if (aPartial)
      {
        /* Итоговая строка шаблона для SQL */
        buffer.Append("%'");
      }
      else
      {
        buffer.Append('\'');
      }

      return buffer.ToString();
    }

    /// <summary>
    /// Названия колонок (c учетом префиксов) и их тип.
    /// </summary>
    private static bool GetColumnNameAndType(string aColumnName,
                                             ref string aColumnNameWithoutPrefix, ref Type aType)
    {
      // Prefixes are compared ignoring case, and none of them is a prefix of another, so the order
      // of checks does not change the result; e.g. i_Count gives Int32 and the name Count. On
      // false both ref arguments are left untouched.
      if (aColumnName.StartsWith("INT_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Int32);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "INT_".Length);
        return true;
      }
      if (aColumnName.StartsWith("I_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Int32);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "I_".Length);
        return true;
      }
      if (aColumnName.StartsWith("B_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Boolean);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "B_".Length);
        return true;
      }
      if (aColumnName.StartsWith("BIT_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Boolean);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "BIT_".Length);
        return true;
      }
      if (aColumnName.StartsWith("S_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Int16);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "S_".Length);
        return true;
      }
      if (aColumnName.StartsWith("SMALLINT_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Int16);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "SMALLINT_".Length);
        return true;
      }
      if (aColumnName.StartsWith("SHORT_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(Int16);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "SHORT_".Length);
        return true;
      }
      // T_, TINYINT_ and BYTE_ all map to byte, just as S_, SMALLINT_ and SHORT_ all map to Int16
      // above.
      if (aColumnName.StartsWith("T_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(byte);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "T_".Length);
        return true;
      }
      if (aColumnName.StartsWith("TINYINT_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(byte);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "TINYINT_".Length);
        return true;
      }
      if (aColumnName.StartsWith("BYTE_", StringComparison.OrdinalIgnoreCase))
      {
        aType = typeof(byte);
        aColumnNameWithoutPrefix = aColumnName.Remove(0, "BYTE_".Length);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Заполнение DataTable данными из DataReader"а.
    /// </summary>
    /// <param name="aReader">DataReader</param>
    /// <param name="aTable">Заполняемая </param>
    /// <param name="aKeepData">Нужно ли сохранять старые данные или перед загрузкой следует очистить таблицу</param>
    public static void FillDataTable(IDataReader aReader, DataTable aTable, bool aKeepData)
    {
      // Load mode suspends notifications, index upkeep and constraints while rows arrive; the
      // finally block ends it even when reading throws.
      aTable.BeginLoadData();
      try
      {
        //
        // Очищаем таблицу.
        //
        if (!aKeepData)
        {
          // Clear removes rows but keeps existing columns, so column types created by an earlier
          // call are reused.
          aTable.Clear();
        }
        //
        // Создаем все колонки, если их еще нет.
        //
        DataTable schema = aReader.GetSchemaTable();
        // Keying the schema table by ColumnName lets Rows.Find fetch a column's precision and
        // scale by name; setting the key throws if the result has two columns with the same name.
        schema.PrimaryKey = new DataColumn[] { schema.Columns[SchemaTableColumn.ColumnName] };
        for (int i = 0; i < aReader.FieldCount; i++)
        {
          string schemaColumnName = aReader.GetName(i);
          // Columns already present keep their type; the reader value is converted to that type
          // when rows are added.
          if (!aTable.Columns.Contains(schemaColumnName))
          {
            //
            // Для некоторых колонок следует использовать более специфичный тип, например byte, short.
            //
            string columnNameWithOutPrefix = null;
            Type type = null;
            if (GetColumnNameAndType(schemaColumnName, ref columnNameWithOutPrefix, ref type))
            {
              // The stripped name is checked again because only the raw name was checked above;
              // e.g. I_ID and INT_ID both map to one column ID.
              if (!aTable.Columns.Contains(columnNameWithOutPrefix))
              {
                aTable.Columns.Add(columnNameWithOutPrefix, type);
              }
              // Prefixed columns never reach the TIMESTAMP or decimal handling below.
              continue;
            }
            // Columns whose name starts with TIMESTAMP, in any case, keep the reader's type and
            // are never narrowed.
            if (schemaColumnName.StartsWith("TIMESTAMP", StringComparison.OrdinalIgnoreCase))
            {
              aTable.Columns.Add(schemaColumnName, aReader.GetFieldType(i));
              continue;
            }
            //
            // Если тип не информативен.
            //
            if (aReader.GetFieldType(i) == typeof(decimal))
            {
              DataRow schemaRow = schema.Rows.Find(schemaColumnName);
              // Decimals with scale 0 are narrowed by precision: 1 to bool, 2 to 3 to byte, 4 to 5
              // to short, 6 to 10 to int, 11 to 19 to long; e.g. NUMBER(5,0) becomes short while
              // NUMBER(12,2) stays decimal. The unboxing casts require the schema to hold both
              // values as Int16.
              if ((short)schemaRow[SchemaTableColumn.NumericPrecision] == 1
                && (short)schemaRow[SchemaTableColumn.NumericScale] == 0)
              {
                aTable.Columns.Add(schemaColumnName, typeof(bool));
                continue;
              }
              if ((short)schemaRow[SchemaTableColumn.NumericPrecision] <= 3
                && (short)schemaRow[SchemaTableColumn.NumericScale] == 0)
              {
                aTable.Columns.Add(schemaColumnName, typeof(byte));
                continue;
              }
              if ((short)schemaRow[SchemaTableColumn.NumericPrecision] <= 5
                && (short)schemaRow[SchemaTableColumn.NumericScale] == 0)
              {
                aTable.Columns.Add(schemaColumnName, typeof(short));
                continue;
              }
              if ((short)schemaRow[SchemaTableColumn.NumericPrecision] <= 10
                && (short)schemaRow[SchemaTableColumn.NumericScale] == 0)
              {
                aTable.Columns.Add(schemaColumnName, typeof(int));
                continue;
              }
              if ((short)schemaRow[SchemaTableColumn.NumericPrecision] <= 19
                && (short)schemaRow[SchemaTableColumn.NumericScale] == 0)
              {
                aTable.Columns.Add(schemaColumnName, typeof(long));
                continue;
              }

              // Precision above 19 or a nonzero scale keeps the reader's decimal type.
              aTable.Columns.Add(schemaColumnName, aReader.GetFieldType(i));
            }
            else
            {
              aTable.Columns.Add(schemaColumnName, aReader.GetFieldType(i));
            }
          }
        }
        //
        // Добавляем строки.
        //
        while (aReader.Read())
        {
          // Values are matched by column name, not position, so a reused table may order its
          // columns differently from the reader.
          DataRow row = aTable.NewRow();
          for (int i = 0; i < aReader.FieldCount; i++)
          {
            string schemaColumnName = aReader.GetName(i);
            string columnNameWithOutPrefix = null;
            Type type = null;
            //
            // Если есть префикс, то имя уже без префикса.
            //
            if (GetColumnNameAndType(schemaColumnName, ref columnNameWithOutPrefix, ref type))
            {
              // Prefixed columns are written under their stripped name, matching the column
              // created above; DataRow converts each value to the column's type, e.g. a decimal
              // into a short column, and DBNull is stored as is.
              row[columnNameWithOutPrefix] = aReader.GetValue(i);
            }
            else
            {
              row[schemaColumnName] = aReader.GetValue(i);
            }
          }
          aTable.Rows.Add(row);
        }
      }
      finally
      {
        aTable.EndLoadData();
      }
    }


    /// <summary>
    /// Возвращает тип поля по имени типа из Zendavio
    /// </summary>
    /// <param name="aTypeName">Имя типа</param>
    public static DBTypes StringToDBTypes(string aTypeName)
    {
      // Known aliases are matched first, and several map to one member: both TDATETIME and
      // DATETIME give DateTime, VARCHARMAX and TEXT give Text, NVARCHARMAX and NTEXT give NText.
      switch (aTypeName)
      {
        case "TFK":
          return DBTypes.FK;
        case "TGUID":
          return DBTypes.Guid;
        case "TPERCENT":
          return DBTypes.Percent;
        case "TNUMBER":
          return DBTypes.Number;
        case "TQUANT":
          return DBTypes.Quant;
        case "TNUMBER4":
          return DBTypes.Number4;
        case "TNUMBER3":
          return DBTypes.Number3;
        case "TEXCHANGERATE":
          return DBTypes.ExchangeRate;
        case "BIGINT":
          return DBTypes.BigInt;
        case "INT":
          return DBTypes.Int;
        case "SMALLINT":
          return DBTypes.SmallInt;
        case "TINYINT":
          return DBTypes.TinyInt;
        case "BIT":
          return DBTypes.Bit;
        case "NUMERIC":
          return DBTypes.Numeric;
        case "TDATE":
          return DBTypes.Date;
        case "TDATETIME":
          return DBTypes.DateTime;
        case "TTIME":
          return DBTypes.Time;
        case "DATETIME":
          return DBTypes.DateTime;
        case "FLOAT":
          return DBTypes.Float;
        case "CHAR":
          return DBTypes.Char;
        case "VARCHAR":
          return DBTypes.VarChar;
        case "BINARY":
          return DBTypes.Binary;
        case "VARBINARY":
          return DBTypes.VarBinary;
        case "VARCHARMAX":
        case "TEXT":
          return DBTypes.Text;
        case "NVARCHARMAX":
        case "NTEXT":
          return DBTypes.NText;
        case "NVARCHAR":
          return DBTypes.NVarchar;
        case "VARBINARYMAX":
        case "IMAGE":
          return DBTypes.Image;
        case "TTIMESTAMP":
          return DBTypes.TimeStamp;
        default:
          // Any other name must match a DBTypes member exactly, letter case included; an unknown
          // name makes Enum.Parse throw ArgumentException.
          return (DBTypes)Enum.Parse(typeof(DBTypes), aTypeName, false);
      }
    }
  }
}
