using System;
using System.Text;

namespace Zendavio.Common.Data
{
  using System.Security.Cryptography;
  using System.Collections;
  using System.IO;
  using System.Reflection;

  /// <summary>
  /// Описание метаданных для схем данных баз данных
  /// семейства Zendavio 2.
  /// </summary>
  public abstract class DBDatabaseDescription
  {
    #region fields

    /// <summary>
    /// Set by subclasses; used as the registration key in uppercase.
    /// </summary>
    protected string databaseName;

    /// <summary>
    /// Hash MD5 для скриптов создания триггеров (вычисляется один раз).
    /// </summary>
    private string triggerScriptHash;

    #endregion

    /// <summary>
    /// Заполняет описание полей таблиц
    /// </summary>
    protected abstract void FillFields();

    #region constructor

    public DBDatabaseDescription()
    {
      // FillFields is virtual and called from the base constructor, so it runs before the subclass
      // constructor body and must not depend on fields that body sets.
      this.FillFields();
    }

    #endregion

    #region private, locals

    protected void AddField(string aFieldName, DBFieldStructure aStructure)
    {
      // Hashtable.Add throws if the same field name is added twice.
      fieldList.Add(aFieldName, aStructure);
    }

    /// <summary>
    /// Информация о структуре полей таблиц базы данных.
		/// Ключ - имя поля
    /// </summary>
    private Hashtable fieldList = new Hashtable();

    #endregion

    #region properties

    /// <summary>
    /// Свойство FieldList
    /// </summary>
    public DBFieldStructure this[string aFieldName]
    {
      get
      {
        object res = fieldList[aFieldName];
        // An unknown field throws instead of returning null.
        if (res == null)
          throw new ArgumentException(String.Format("Field {0} does not exist in structure for database {1}", aFieldName, this.DatabaseName));
        return (DBFieldStructure)res;
      }
    }

    /// <summary>
    /// Имя описываемой базы данных
    /// </summary>
    public string DatabaseName
    {
      get
      {
        return databaseName;
      }
    }

    /// <summary>
    /// Версия базы данных
    /// </summary>
    public int DatabaseVersion
    {
      get
      {
        Type t = this.GetType();
        // Expects a type named enSQLVer in the subclass's namespace and assembly with a static
        // field sqlVersion; if it is missing, Type.GetType throws.
        Type sqlVerType = Type.GetType(
          String.Format("{0}.enSQLVer,{1}", t.Namespace, t.Assembly.GetName()),
          true
          );

        return (int)sqlVerType.GetField("sqlVersion").GetValue(sqlVerType);
      }
    }

    #endregion

    #region public

		public Stream GetHotfixArchiveStream()
		{
      Type t = this.GetType();
      string[] ResNames = t.Assembly.GetManifestResourceNames();
      foreach (string ResName in ResNames)
      {
        // The first resource whose name ends with hotfixes.zip, ignoring case, is used; null if
        // there is none.
        if (ResName.ToLower().EndsWith("hotfixes.zip"))
        {
          return t.Assembly.GetManifestResourceStream(ResName);
        }
      }

			return null;
		}

    /// <summary>
    /// Возвращает описатель схемы данных для базы данных с указанным именем
    /// </summary>
    /// <param name="aDatabaseName">Имя базы данных, для которой будет возвращаться информация о структуре</param>
    /// <returns>Описатель базы данных</returns>
    public static DBDatabaseDescription DescriptionForDatabase(string aDatabaseName)
    {
      // Lookup ignores case because names are stored in uppercase.
      object res = DBDatabaseDescription.descriptions[aDatabaseName.ToUpper()];
      if (res == null)
      {
        throw new ArgumentException(String.Format("There is no database {0} registered", aDatabaseName));
      }
      
      return (DBDatabaseDescription)res;
    }

    /// <summary>
    /// Регистрация описания БД
    /// </summary>
    public static void RegisterDescription(DBDatabaseDescription aDescription)
    {
      // A second registration under the same name, in any case, throws from Hashtable.Add.
      DBDatabaseDescription.descriptions.Add(aDescription.DatabaseName.ToUpper(), aDescription);
    }

    /// <summary>
    /// Hash MD5 для скриптов создания триггеров.
    /// </summary>
    public string TriggerScriptHash
    {
      get
      {
        // Computed once and cached; the hash is lower-case hex, 32 characters for MD5.
        if (triggerScriptHash == null)
        {
          using (MD5 md5 = MD5.Create())
          {
            using (Stream stream = GetHotfixArchiveStream())
            {
              byte[] hash = md5.ComputeHash(stream);

              StringBuilder hexString = new StringBuilder();
              for (int i = 0; i < hash.Length; ++i )
              {
                hexString.Append(hash[i].ToString("x2"));
              }

              triggerScriptHash = hexString.ToString();
            }
          }
        }

        return triggerScriptHash;
      }
    }

    #endregion

    #region static fields

    /// <summary>
    /// One registry shared by the whole process, keyed by uppercase database name.
    /// </summary>
    private static Hashtable descriptions = new Hashtable();

    #endregion
  }
}
