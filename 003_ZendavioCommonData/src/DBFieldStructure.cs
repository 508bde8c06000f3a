using System;

namespace Zendavio.Common.Data
{
  /// <summary>
  /// Структура поля таблицы
  /// </summary>
  public sealed class DBFieldStructure
  {
    #region private fields

    /// <summary>
    /// Every constructor overwrites this, so the initializer value is never used.
    /// </summary>
    private DBTypes fieldType = new DBTypes();

    /// <summary>
    /// Длина поля
    /// </summary>
    private int fieldSize;
    /// <summary>
    /// numeric точность поля
    /// </summary>
    private int fieldScale;

    private bool nullable;

    #endregion

    #region public funcs

    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="aFieldType">Тип поля</param>
    /// <param name="aNullable">NULL?</param>
    /// <param name="aFieldSize">Размер поля</param>
    public DBFieldStructure(DBTypes aFieldType, bool aNullable, int aFieldSize, int aFieldScale)
    {
      this.fieldType = aFieldType;
      this.nullable = aNullable;
      this.fieldSize = aFieldSize;
      this.fieldScale = aFieldScale;
    }

    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="aFieldType">Тип поля</param>
    /// <param name="aNullable">NULL?</param>
    /// <param name="aFieldSize">Размер поля</param>
    public DBFieldStructure(DBTypes aFieldType, bool aNullable, int aFieldSize)
    {
      this.fieldType = aFieldType;
      this.nullable = aNullable;
      this.fieldSize = aFieldSize;
      // -1 marks a scale that was not given.
      this.fieldScale = -1;
    }

    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="aFieldType">Тип поля</param>
    /// <param name="aNullable">NULL?</param>
    public DBFieldStructure(DBTypes aFieldType, bool aNullable)
    {
      this.fieldType = aFieldType;
      this.nullable = aNullable;
      // -1 marks size and scale as not given, for types without a length.
      this.fieldSize = -1;
      this.fieldScale = -1;
    }

    #endregion

    #region properties

    /// <summary>
    /// Тип поля
    /// </summary>
    public DBTypes FieldType
    {
      get	{	return this.fieldType; }
    }

    /// <summary>
    /// Размер поля
    /// </summary>
    public int FieldSize
    {
      get	{	return this.fieldSize; }
    }

    /// <summary>
    /// numeric scale поля
    /// </summary>
    public int FieldScale
    {
      get	{	return this.fieldScale; }
    }

    /// <summary>
    /// Признак NULL
    /// </summary>	
    public bool Nullable
    {
      get	{	return this.nullable; }
    }
    #endregion
  }
}
