namespace Zendavio.Common.Data
{
  /// <summary>
  /// Имена параметров строки соединения с базой данных.
  /// </summary>
  public class DBConnectionStringParameter
  {
    /// <summary>
    /// Параметр Initial Catalog, определяющий имя базы данных.
    /// </summary>
    public const string InitialCatalog = "Initial catalog";

    /// <summary>
    /// Параметр Command Timeout (FireBird), определяющий таймаут команд.
    /// </summary>
    public const string CommandTimeout = "Command Timeout";

    /// <summary>
    /// Параметр Database (FireBird), определяющий имя базы данных.
    /// </summary>
    public const string Database = "Database";

    /// <summary>
    /// Параметр Client Library, определяющий библеотеку-драйвер.
    /// </summary>
    public const string ClientLibrary = "Client Library";
  }
}
