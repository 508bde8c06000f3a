/*
 * Wraps one database value together with its DBFieldStructure and an optional enum type, and turns
 * the value into display text. ToString returns empty text for null or DBNull, maps the value
 * through the enum type and ModuleResources when an enum type was given, and otherwise formats it
 * according to the structure's FieldType.
 */
using System;

namespace Zendavio.Common.Data
{
  using System.Resources;
  using System.Globalization;

  /// <summary>
  /// Класс описания поля базы данных
  /// </summary>
  public class DBField
  {
    #region private fields

    /// <summary>
    /// Структура поля
    /// </summary>
    private DBFieldStructure FField;
    /// <summary>
    /// Значение поля
    /// </summary>
    private object FValue;
    /// <summary>
    /// Тип Enum
    /// </summary>
    private Type FEnumType;

    #endregion

    #region public funcs

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="aField"></param>
    public DBField(DBFieldStructure aField)
    {
      FField = aField;
    }

    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="aField"></param>
    public DBField(DBFieldStructure aField, Type aEnumType)
    {
      FField = aField;
      // When set, ToString treats the value as a member of this enum type instead of using
      // FieldType.
      FEnumType = aEnumType;
    }

    #endregion

    #region properties
    
    /// <summary>
    /// Проверка значения на NULL
    /// </summary>		
    public bool IsNull
    {
      // True both for an unset value and for a DBNull read from the database.
      get { return FValue == null || FValue.GetType() == typeof(DBNull); }
    }

    /// <summary>
    /// Структура поля
    /// </summary>		
    public DBFieldStructure FieldStructure
    {
      get	{ return FField; }
    }

    /// <summary>
    /// Значение поля
    /// </summary>		
    public object Value
    {
      get	{	return FValue; }
      set	{	FValue = value; }    
    }   

    /// <summary>
    /// Получить перечиcление как enum
    /// </summary>
    public Enum AsEnum
    {
      // A plain unboxing cast with no conversion, so a raw integer from the database throws
      // InvalidCastException here; ToString converts through Enum.ToObject instead.
      get { return (Enum)FValue; }
    }

    #endregion

    #region overriden methods

    public override string ToString()
    {
      if (FValue == null || FValue.GetType() == typeof(DBNull))
      {
        return "";
      }
      if (FEnumType != null)
      {
        // The value is converted to Int16 first, so e.g. 2 becomes the member whose underlying
        // value is 2; values outside the short range throw OverflowException.
        Enum res = (Enum)Enum.ToObject(FEnumType, Convert.ToInt16(FValue));
        return ModuleResources.ResourceString(res);
      }
      else
      {
                switch (FField.FieldType)
                {
                    case DBTypes.VarChar:
                        {
                            return (string)FValue;
                        }
                    case DBTypes.FK:
                    case DBTypes.Int:
                        {
                            return FValue.ToString();
                        }
                    case DBTypes.DateTime:
                        {
                            // Uses the current culture's short date pattern plus a 24-hour time,
                            // e.g. dd.MM.yyyy HH:mm:ss under ru-RU.
                            return ((System.DateTime)FValue).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss");
                        }
                    default:
                        {
                            // Field types other than VarChar, FK, Int and DateTime have no
                            // formatting here and throw.
                            throw new Exception(String.Format("Unsupported datatype '{0}'", FField.FieldType.ToString()));
                        }
                }
            }
    }

    #endregion
  }
}
