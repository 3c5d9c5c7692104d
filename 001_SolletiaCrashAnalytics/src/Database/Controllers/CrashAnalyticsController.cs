/*
 * Stores crash and app events as rows of the local crashanalytics table and hands them back for
 * sending. SaveAnalytics checks the event, copies company, app and device context from the log
 * engine's AnalyticsArgs into a new row and inserts it. GetDataForWebService reads every row and
 * wraps each one in a CrashAnalyticsSendData, and DeleteAnalytics removes a single row by Id. All
 * of these share the one SQLite connection passed in by the Connector. Instead of throwing, the
 * public methods report their outcome through an ExaException whose Result flag callers check.
 */
using SQLite;
using System;
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics.AppEngine;
using Solletia.CrashAnalytics.Database.Models;
using Solletia.CrashAnalytics.Models;
using System.Collections.Generic;
using System.Linq;

namespace Solletia.CrashAnalytics.Database.Controllers
{
    /// <summary>
    /// Holds the log engine that subclasses read their shared context from.
    /// </summary>
    public class BaseController
    {
        public LogEngine _AppEngine;

        public BaseController(LogEngine u_AppEngine)
        {
            _AppEngine = u_AppEngine;
        }

        /// <summary>
        /// Returns the runtime type's name, so for a CrashAnalyticsController instance it yields
        /// "CrashAnalyticsController" and not "BaseController".
        /// </summary>
        protected string getClassName()
        {
            return this.GetType().UnderlyingSystemType.Name;
        }
    }

    /// <summary>
    /// Only reads and writes rows through the connection it is given; it does not open or close
    /// that connection.
    /// </summary>
    public class CrashAnalyticsController : BaseController
    {
        #region Private members

        /// <summary>
        /// SQLite pripojenie k databáze.
        /// </summary>
        private SQLiteConnection lc_SQLiteConnection;

        #endregion // Private members

        #region Konštruktor

        /// <summary>
        /// Konštruktor.
        /// </summary>
        /// <param name="u_SQLiteConnection">SQLite pripojenie k databáze.</param>
        public CrashAnalyticsController(LogEngine u_AppEngine, SQLiteConnection u_SQLiteConnection) : base(u_AppEngine)
        {
            this.lc_SQLiteConnection = u_SQLiteConnection;
        }

        #endregion // Konštruktor

        #region Metódy

        /// <summary>
        /// Runs a fixed sequence: input checks, validation, building the row, GUID conversion,
        /// insert. The first failing step's ExaException is returned as is.
        /// </summary>
        public ExaException SaveAnalytics(CrashAnalyticsEventInfo u_CrashAnalyticsEventInfo)
        {
            // Each early return below replaces this default with a failure built by
            // ExaException.Get.
            ExaException rlc_Exception = ExaException.GetDefault();

            try
            {
                //Validácia vstupných paramterov metódy
                if (_AppEngine.AnalyticsArgs == null)
                {
                    // AnalyticsArgs is checked first because every context column of the new row
                    // is copied from it.
                    return rlc_Exception = ExaException.Get($"Chyba pri uložení analytických dát. Objekt pre uloženie analytických dát nie je inicializovaný.");
                }

                if (u_CrashAnalyticsEventInfo == null)
                {
                    return rlc_Exception = ExaException.Get($"Chyba pri uložení analytických dát. Objekt pre uloženie analytických dát nie je inicializovaný.");
                }

                //Validácia vstupného objektu
                rlc_Exception = Validate_CrashAnalyticsEventInfo(u_CrashAnalyticsEventInfo);
                // Validation rejects the event when Message or MessageFull is null or empty.
                if (rlc_Exception.Result == false) return rlc_Exception;

              

                //Objekt pre uloženie analytických dát
                CrashAnalytics.Database.Models.CrashAnalytics rlc_CrashAnalytics = new CrashAnalytics.Database.Models.CrashAnalytics
                {

                    IdentificationNumber = _AppEngine.AnalyticsArgs.IdentificationNumber,
                    Name = _AppEngine.AnalyticsArgs.Name,
                    City = _AppEngine.AnalyticsArgs.City,
                    BranchName = _AppEngine.AnalyticsArgs.BranchName,
                    AppName = _AppEngine.AnalyticsArgs.AppName,
                    Version = _AppEngine.AnalyticsArgs.Version,
                    APIVersion = _AppEngine.AnalyticsArgs.APIVersion,
                    DeviceID = _AppEngine.AnalyticsArgs.DeviceID,
                    DeviceInfo = _AppEngine.AnalyticsArgs.DeviceInfo,
                    DeviceOS = _AppEngine.AnalyticsArgs.DeviceOS,
                    TelemetryDate = DateTime.Now,
                    TelemetryType = u_CrashAnalyticsEventInfo.TelemetryType,
                    ValueStr = u_CrashAnalyticsEventInfo.ValueStr,
                    ValueNum = u_CrashAnalyticsEventInfo.ValueNum,
                    Message = u_CrashAnalyticsEventInfo.Message,
                    MessageFull = u_CrashAnalyticsEventInfo.MessageFull,
                    ByteData = u_CrashAnalyticsEventInfo.ByteData
                };

                //Guid konverzia string -> byte[]
                try
                {
                    // The company GUID is optional: when it is null or empty, CompanyDBGUIDBytes
                    // stays null, and when the Guid constructor cannot parse it, the empty catch
                    // ignores the error and the row is still inserted without it.
                    if (!string.IsNullOrEmpty(_AppEngine.AnalyticsArgs.CompanyDBGUID))
                    {
                        Guid wrk_GuidTemp = new Guid(_AppEngine.AnalyticsArgs.CompanyDBGUID);
                        // ToByteArray gives 16 bytes, matching MaxLength(16) on the column, and
                        // reverses the first three groups, so
                        // "00112233-4455-6677-8899-aabbccddeeff" is stored as 33 22 11 00 55 44 77
                        // 66 88 99 aa bb cc dd ee ff.
                        rlc_CrashAnalytics.CompanyDBGUIDBytes = wrk_GuidTemp.ToByteArray();
                    }
                }
                catch { }

                //Vloženie údajov o analytike
                rlc_Exception = InsertAnalyticsData(rlc_CrashAnalytics);
                // A failed insert returns its own message, so callers can tell a database error
                // apart from a validation error.
                if (rlc_Exception.Result == false) return rlc_Exception;

                // Here rlc_Exception is the object returned by InsertAnalyticsData, which already
                // reports success.
                rlc_Exception.Result = true;
            }
            catch (Exception ex)
            {
                // Catches anything not handled above and puts the original message in single
                // quotes.
                rlc_Exception = ExaException.Get("Chyba pri uložení analytických dát. '" + ex.Message + "'");
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Vymaže dáta z databázovej tabuľky podľa ID záznamu.
        /// </summary>
        /// <param name="Id">ID záznamu v tabuľke CrashAnalytics.</param>
        /// <returns>Vráti inštanciu triedy ExaException.</returns>
        public ExaException DeleteAnalytics(int Id)
        {
            ExaException rlc_Exception = ExaException.GetDefault();
            try
            {
                // Looks the row up by its primary key and gets null when no row has that Id.
                CrashAnalytics.Database.Models.CrashAnalytics rlc_CrashAnalytics = lc_SQLiteConnection.Table<CrashAnalytics.Database.Models.CrashAnalytics>().Where(x => x.Id == Id).FirstOrDefault();
                // A missing Id is not treated as an error: nothing is deleted and the method still
                // reports success.
                if (rlc_CrashAnalytics != null)
                {
                    rlc_Exception = DeleteAnalyticsData(rlc_CrashAnalytics);
                    if (rlc_Exception.Result == false) return rlc_Exception;
                }

                rlc_Exception.Result = true;
            }
            catch (Exception ex)
            {
                rlc_Exception = ExaException.Get($"Chyba pri vymazaní už odoslaných analytických dát. {ex.Message}");
            }
            return rlc_Exception;
        }

        /// <summary>
        /// Metóda vráti informáciu, či je už na odoslanie prázdne.
        /// </summary>
        /// <returns>Vráti true, ak je fronta prázdna.</returns>
        public bool CrashAnalyticsTableIsEmpty()
        {
            try
            {
                // Loads the whole table into memory only to count it.
                List<Database.Models.CrashAnalytics>  rlc_CrashAnalyticsList = CrashAnalyticsList();
                if (rlc_CrashAnalyticsList == null || rlc_CrashAnalyticsList.Count == 0)
                {
                    return true;
                }
            }
            catch
            {
                // A read error is reported as "not empty", so a caller that waits for an empty
                // queue keeps waiting and does not stop early.
                return false;
            }

            // Reached only when at least one row was read.
            return false;
        }

        /// <summary>
        /// Vráti list pre odoslanie na server.
        /// </summary>
        /// <param name="urf_CrashAnalyticsSendDataList">Odkaz na list pre odoslanie na server.</param>
        /// <returns>Vráti inštanciu triedy ExaException.</returns>
        public ExaException GetDataForWebService(ref List<CrashAnalyticsSendData> urf_CrashAnalyticsSendDataList)
        {
            ExaException rlc_Exception = ExaException.GetDefault();
            try
            {
                // Reads every row, with no filter and no explicit order.
                List<CrashAnalytics.Database.Models.CrashAnalytics> rlc_CrashAnalyticsList = CrashAnalyticsList();
                if (rlc_CrashAnalyticsList == null || rlc_CrashAnalyticsList.Count == 0)
                {
                    // An empty table is reported as a failure and leaves the caller's list as it
                    // was, not replaced by an empty list.
                    return rlc_Exception = ExaException.Get($"Chyba pri načítaní dát pre odoslanie na server. Záznamy pre odoslanie neboli nájdené.");
                }

                // The caller's list is replaced by a new one, so anything it held before is
                // dropped.
                urf_CrashAnalyticsSendDataList = new List<CrashAnalyticsSendData>();
                foreach (var rli_CrashAnalytics in rlc_CrashAnalyticsList ?? new List<CrashAnalytics.Database.Models.CrashAnalytics>())
                {
                    CrashAnalyticsSendData rlc_CrashAnalyticsSendData = new CrashAnalyticsSendData();
                    CrashAnalyticsModel rlc_CrashAnalyticsModel = new CrashAnalyticsModel();
                    // When a conversion fails, the method returns at once and the caller keeps the
                    // list filled up to the row before.
                    rlc_Exception = rlc_CrashAnalyticsModel.FromCrashAnalyticsDataModel(rli_CrashAnalytics);
                    if (rlc_Exception.Result == false) return rlc_Exception;

                    // Replaces the empty model that the CrashAnalyticsSendData constructor
                    // created.
                    rlc_CrashAnalyticsSendData.CrashAnalytics = rlc_CrashAnalyticsModel;
                    urf_CrashAnalyticsSendDataList.Add(rlc_CrashAnalyticsSendData);
                }

                rlc_Exception.Result = true;
            }
            catch (Exception ex)
            {
                // This path also leaves the caller with whatever part of the list was built before
                // the exception.
                rlc_Exception = ExaException.Get($"Chyba pri konverzii údajov analytických dát na odoslanie. {ex.Message}");
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Validácia prichádzajúcich dát pred uložením analytických dát.
        /// </summary>
        /// <param name="u_CrashAnalyticsEventInfo">Objekt s údajmi o uskutočnenej analytike.</param>
        /// <returns>Vráti true v prípade, ak je validácia v poriadku.</returns>
        private ExaException Validate_CrashAnalyticsEventInfo(CrashAnalyticsEventInfo u_CrashAnalyticsEventInfo)
        {
            ExaException rlc_Exception = ExaException.GetDefault();

            try
            {
                // Message is checked before MessageFull, so when both are empty only the Message
                // error is returned.
                if (string.IsNullOrEmpty(u_CrashAnalyticsEventInfo.Message))
                {
                    return rlc_Exception = ExaException.Get("Chyba pri uložení analytických dát. Chýba popis chyby.");
                }

                if (string.IsNullOrEmpty(u_CrashAnalyticsEventInfo.MessageFull))
                {
                    return rlc_Exception = ExaException.Get("Chyba pri uložení analytických dát. Chýba detailný popis chyby.");
                }

                // Only Message and MessageFull are required; TelemetryType, ValueStr, ValueNum and
                // ByteData are accepted with any value.
                rlc_Exception.Result = true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this catch returns directly, with the exception text
                // in single quotes.
                return rlc_Exception = ExaException.Get("Chyba pri uložení analytických dát. Chyba pri validácii dát. '" + ex.Message + "'");
            }

            return rlc_Exception;
        }

        /// <summary>
        /// Vloží analytickú informáciu do databázovej tabuľky.
        /// </summary>
        /// <param name="u_CrashAnalytics">Inštancia analytického záznamu.</param>
        /// <returns>Vráti inštanciu triedy ExaException.</returns>
        private ExaException InsertAnalyticsData(CrashAnalytics.Database.Models.CrashAnalytics u_CrashAnalytics)
        {
            ExaException rlc_Exception = ExaException.GetDefault();

            try
            {
                // Insert returns the number of rows added, and because Id is marked AutoIncrement,
                // sqlite-net writes the new key back into u_CrashAnalytics.
                int wrk_insertedRecCount = lc_SQLiteConnection.Insert(u_CrashAnalytics);
                // Only exactly one inserted row counts as success; any other count gives the
                // generic insert error.
                if (wrk_insertedRecCount == 1)
                {
                    rlc_Exception.Result = true;
                }
                else
                {
                    rlc_Exception = ExaException.Get($"Chyba pri uložení analytických dát do databázy.");
                }
            }
            catch (Exception ex)
            {
                rlc_Exception = ExaException.Get($"Chyba pri uložení analytických dát do databázy. {ex.Message}");
            }

            return rlc_Exception;
        }

    

    /// <summary>
    /// Vráti list záznamov.
    /// </summary>
    /// <returns>List záznamov.</returns>
    private List<Database.Models.CrashAnalytics> CrashAnalyticsList()
        {

            // Returns a new list on every call, so callers such as CrashAnalyticsTableIsEmpty and
            // GetDataForWebService each read the table afresh.
            return lc_SQLiteConnection.Table<CrashAnalytics.Database.Models.CrashAnalytics>().ToList();

        }

        /// <summary>
        /// Vymaže dáta o analytickej informácii z databázovej tabuľky.
        /// </summary>
        /// <param name="u_CrashAnalytics">Inštancia analytického záznamu.</param>
        /// <returns>Vráti inštanciu triedy ExaException.</returns>
        private ExaException DeleteAnalyticsData(CrashAnalytics.Database.Models.CrashAnalytics u_CrashAnalytics)
        {
            ExaException rlc_Exception = ExaException.GetDefault();

            try
            {
                // Delete matches on the primary key Id and returns the number of rows removed.
                int wrk_deletedRecCount = lc_SQLiteConnection.Delete(u_CrashAnalytics);
                if (wrk_deletedRecCount == 1)
                {
                    rlc_Exception.Result = true;
                }
                else
                {
                    // A count other than one, for example 0 when the row was removed between
                    // lookup and delete, is reported as a failure.
                    rlc_Exception = ExaException.Get($"Chyba pri vymazaní analytických dát do databázy.");
                }
            }
            catch (Exception ex)
            {
                rlc_Exception = ExaException.Get($"Chyba pri vymazaní analytických dát do databázy. {ex.Message}");
            }

            return rlc_Exception;
        }

        #endregion Metódy
    }
}
