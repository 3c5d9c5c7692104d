/*
 * Opens the local SQLite file that holds queued crash analytics, makes sure its table exists and
 * builds the controller that reads and writes it. The constructor works in a fixed order
 * (connection, then table, then controller), so the controller always gets the one open
 * connection. Failures in table or controller setup are only logged through the log engine, while
 * a failure opening the connection surfaces as an exception with a fixed message.
 */
using Solletia.CrashAnalytics.AppEngine;
using Solletia.CrashAnalytics.Database.Controllers;
using Solletia.CrashAnalytics.Database.Models;
using SQLite;
using System;
using System.IO;

namespace Solletia.CrashAnalytics.Database
{
    public class Connector
    {
        #region Private constants

        /// <summary>
        /// File name only; the constructor joins it to the current user's local application data
        /// folder.
        /// </summary>
        const string CONST_DATABASE_NAME = "crashanalytics.db";

        #endregion // Private constants

        #region Private members

        private LogEngine _AppEngine;

        /// <summary>
        /// Backs the public CrashAnalyticsController property and stays null if
        /// Controllers_Initialize fails, because that failure is only logged.
        /// </summary>
        private CrashAnalyticsController prp_CrashAnalyticsController;

        /// <summary>
        /// SQLite databázové pripojenie.
        /// </summary>
        private readonly SQLiteConnection lc_databaseConnection = null;

        #endregion //Private members

        #region Konštruktory

        /// <summary>
        /// Konštruktor.
        /// </summary>
        /// <param name="u_AppEngine">Objekt, prostredníctvom ktorého sa dostaneme k získavanie a nastaveniam analytických dát.</param>
        public Connector(LogEngine u_AppEngine)
        {
            try
            {
                _AppEngine = u_AppEngine;

                string rlc_DatabaseConnectionString = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CONST_DATABASE_NAME);
                SQLiteConnectionString lc_connectionString;
                // Create makes the file when it is missing, ReadWrite allows writes, and FullMutex
                // puts SQLite in serialized mode so this one connection can be shared across
                // threads; the third argument true stores DateTime values as ticks, and the last
                // true does the same for TimeSpan.
                lc_connectionString = new SQLiteConnectionString(rlc_DatabaseConnectionString, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, true, null, null, null, null, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff", true);

                lc_databaseConnection = new SQLiteConnection(lc_connectionString);
                // The table has to exist before the controller inserts or queries rows, so this
                // call comes first.
                Tables_Initialize();
                Controllers_Initialize();
            }
            catch (Exception ex)
            {
                // Any exception from building the path or opening the connection ends up here and
                // is replaced by one with a fixed message.
                throw new Exception("Error in creating database connection.");
            }
        }

        #endregion Konštruktory

        #region Public properties

        /// <summary>
        /// Odkaz na controller analýz.
        /// </summary>
        public CrashAnalyticsController CrashAnalyticsController { get => prp_CrashAnalyticsController; set => prp_CrashAnalyticsController = value; }

        #endregion // Public properties

        #region Metódy

        /// <summary>
        /// Inicializuje potrebné databázové tabuľky.
        /// </summary>
        private void Tables_Initialize()
        {
            try
            {
                // CreateTable keeps an existing crashanalytics table in place, so this can run on
                // every start without losing queued rows.
                lc_databaseConnection.CreateTable<CrashAnalytics.Database.Models.CrashAnalytics>(CreateFlags.None);
            }
            catch (Exception ex)
            {
                _AppEngine.LogAnalytics(ex, string.Format("{0} - Tables_Initialize: CrashAnalytics.", ex.Message), LogEngine.enm_LogTraceEventNumber.Application);
            }
        }

        /// <summary>
        /// Inicializuje potrebné databázové controllery.
        /// </summary>
        private void Controllers_Initialize()
        {
            try
            {
                this.prp_CrashAnalyticsController = new CrashAnalyticsController(_AppEngine, lc_databaseConnection);
            }
            catch (Exception ex)
            {
                _AppEngine.LogAnalytics(ex, string.Format("{0} - Controllers_Initialize: CrashAnalyticsController.", ex.Message), LogEngine.enm_LogTraceEventNumber.Application);
            }
        }

        #endregion // Metódy
    }
}
