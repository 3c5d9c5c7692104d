namespace Solletia.CrashAnalytics.Models
{
    /// <summary>
    /// Wrapper for one record in the list sent to the server.
    /// </summary>
    public class CrashAnalyticsSendData
    {
        /// <summary>
        /// Konštruktor. Inicializuje potrebné vlastnosti.
        /// </summary>
        public CrashAnalyticsSendData()
        {
            // Created up front so that CrashAnalytics is never null even before a real model is
            // assigned.
            CrashAnalytics = new CrashAnalyticsModel();
        }

        /// <summary>
        /// Analytické dáta pre odoslanie.
        /// </summary>
        public CrashAnalyticsModel CrashAnalytics { get; set; }
    }
}
