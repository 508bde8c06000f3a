namespace Zendavio.Common.Monitoring
{
    /// <summary>
    /// MonitoringManager interface definition
    /// </summary>
    public interface IMonitoringManager
    {
        /// <summary>
        /// Registra un applicazione ritornando il suo ID da associare ai dati prodotti per il monitoring
        /// </summary>
        /// <param name="aAppName">Nome univoco applicazioneon</param>
        int RegisterApplication(string aAppName);
        /// <summary>
        /// Rimuove la registrazione di un'applicazione
        /// </summary>
        /// <param name="aAppID">Id dell'applicazione precedentemente registrata con il metodo RegisterApplication</param>
        void UnregisterApplication(int aAppID);
        /// <summary>
        /// Invia un report di dati provenienti dall'applicazioen registrata
        /// </summary>
        /// <param name="aAppID">Id dell'applicazione precedentemente registrata con il metodo RegisterApplication</param>
        /// <param name="aData">Dati da memorizzare centralmente</param>
        void SendData(int aAppID, object aData);
    }
}
