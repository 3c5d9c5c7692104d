using Solletia.CrashAnalytics.Database;
using Solletia.CrashAnalytics.Models;
using System;
using System.Diagnostics;

namespace Solletia.CrashAnalytics.AppEngine
{
    /// <summary>
    /// Start of the library: holds the AnalyticsArgs, opens the database through the Connector and
    /// logs events into it.
    /// </summary>
    public class LogEngine
    {
        #region Enums

        /// <summary>
        /// Typ analytiky, číslovaný ako TelemetryType v tabuľke.
        /// </summary>
        public enum enm_LogTraceEventNumber
        {
            Error = 1,
            Application = 4
        }

        #endregion // Enums

        #region Private members

        private AnalyticsArgs prp_AnalyticsArgs;

        private Connector prp_Connector;

        #endregion // Private members

        #region Konštruktory

        /// <summary>
        /// Konštruktor.
        /// </summary>
        /// <param name="u_AnalyticsArgs">Údaje o aplikácii, firme a zariadení.</param>
        public LogEngine(AnalyticsArgs u_AnalyticsArgs)
        {
            prp_AnalyticsArgs = u_AnalyticsArgs;
            AnalyticsEngine = this;
            prp_Connector = new Connector(this);
        }

        #endregion Konštruktory

        #region Public properties

        /// <summary>
        /// Naposledy vytvorený engine, pre volajúcich bez odkazu naň.
        /// </summary>
        public static LogEngine AnalyticsEngine { get; private set; }

        public AnalyticsArgs AnalyticsArgs { get => prp_AnalyticsArgs; set => prp_AnalyticsArgs = value; }

        public Connector Connector { get => prp_Connector; }

        #endregion // Public properties

        #region Metódy

        /// <summary>
        /// Zapíše trace a uloží analytický záznam; bez controllera zapíše len trace.
        /// </summary>
        public void LogAnalytics(Exception u_Exception, string u_Message, enm_LogTraceEventNumber u_EventNumber)
        {
            Trace.WriteLine($"{u_EventNumber}: {u_Message}");

            if (prp_Connector?.CrashAnalyticsController == null) return;

            prp_Connector.CrashAnalyticsController.SaveAnalytics(new CrashAnalyticsEventInfo
            {
                TelemetryType = (int)u_EventNumber,
                Message = u_Message,
                MessageFull = u_Exception?.ToString()
            });
        }

        #endregion // Metódy
    }
}
