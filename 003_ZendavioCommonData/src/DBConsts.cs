using System;

namespace Zendavio.Common.Data
{
  using System.Resources;

  /// <summary>
  /// Holds shared constants and the mappings between platform names, platform enum values and SQL
  /// parameter tags; it has no instance state.
  /// </summary>
  public sealed class DBConsts
  {
    public const int csqlErrorConnectionLost = 2;
    public const int csqlErrorCheckError = 3;
    /// <summary class="ctor">
    /// ошибка конкуррентного доступа
    /// </summary>
    public const int csqlErrorConcurrentUpdate = 4;
    public const string cScriptListNamePrefix = "#";
    public const string cScriptListComment = "//";
    /// <summary>
    /// Начало многострочного комментария
    /// </summary>
    public const string cCommentBegin = "/*";
    /// <summary>
    /// Конец многострочного комментария
    /// </summary>
    public const string cCommentEnd = "*/";
    /// <summary class="ctor">
    /// database platform MS SQL
    /// </summary>
    public const string cPlatformMSSQL = "MSSQL";
    /// <summary class="ctor">
    /// database platform Oracle
    /// </summary>
    public const string cPlatformOracle = "Oracle";
    /// <summary>
    /// Database platform: Firebird
    /// </summary>
    public const string cPlatformFB = "Firebird";
    public const string cMacroPrefix = "%%";
    public const char cParameterPrefix = '%';
    public const char cParameterTypePrefix = ':';
    /// <summary>
    /// Параметр SQL команды для MS SQL
    /// </summary>
    public const char cParameterTagMSSQL = '@';
    /// <summary>
    /// Параметр SQL команды для Oracle
    /// </summary>
    public const char cParameterTagOracle = ':';
    /// <summary>
    /// Параметр SQL команды для Firebird
    /// </summary>
    public const char cParameterTagFB = '@';

    /// <summary>
    /// Firebird error codes compared against driver exceptions to recognise I/O failures on the
    /// database file.
    /// </summary>
    public const int FirebirdError_isc_io_error = 335544344;
    public const int FirebirdError_isc_io_open_err = 335544734;

    /// <summary>
    /// Возвращает тэг параметра SQL команды для указанной тыпа базы данных
    /// </summary>
    /// <param name="aPlatform">Тип базы данных</param>
    public static char ParameterTagByPlatform(DBPlatform aPlatform)
    {
      // Any platform without a case throws, so adding a DBPlatform value needs a case here too.
      switch (aPlatform)
      {
        case DBPlatform.Oracle: return cParameterTagOracle;
        case DBPlatform.MSSQL: return cParameterTagMSSQL;
        case DBPlatform.FB: return cParameterTagFB;
        default: throw new ArgumentOutOfRangeException("aPlatform");
      }
    }

    public static DBPlatform PlatformFromText(string aPlatformText)
    {
      // The match is exact and case-sensitive, so "mssql" or "Firebird " with a trailing space is
      // rejected.
      switch (aPlatformText)
      {
        case cPlatformMSSQL: return DBPlatform.MSSQL;
        case cPlatformOracle: return DBPlatform.Oracle;
        case cPlatformFB: return DBPlatform.FB;
      }
      // A null name also lands here, because no case matches null.
      throw new ArgumentException(String.Format("Invalid database platform name {0}", aPlatformText), "aPlatformText");
    }
  }

}
