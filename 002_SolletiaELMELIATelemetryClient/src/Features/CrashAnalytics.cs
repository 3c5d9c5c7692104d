/*
 * Sends crash analytics records to the telemetry API and loads them back, translating between the
 * library's models and the API models. Each public method copies the caller's model into an API
 * request model and hands it to a private wrapper. The wrapper posts it through the shared
 * _TelemetryClient with that client's JWTToken. The public method then turns the wrapper's
 * ResultAPIModel into a ResultModel whose ExaException reports success or carries a Slovak error
 * message. The wrappers turn exceptions from the post into result = false, and the public methods
 * catch exceptions from their own mapping. A null client from the base constructor therefore
 * surfaces as an error result on every call.
 */
using Solletia.ELMELIA.TelemetryClient.APIModels;
using Solletia.ELMELIA.TelemetryClient.APIModels.CrashAnalytics;
using Solletia.ELMELIA.TelemetryClient.Models;
using Solletia.ELMELIA.TelemetryClient.Models.CrashAnalytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solletia.ELMELIA.TelemetryClient.Features
{
    /// <summary>
    /// Feature na prácu so ebjektom CrashAnalytics
    /// </summary>
    public class CrashAnalytics : BaseFeatures
    {
        #region Constanst, Constructors

        /// <summary>
        /// Cesty API - odoslanie a načítanie analytických dát
        /// </summary>
        private const string CONST_CRASHANALYTICSSEND = "v1/crashAnalyticsData/crashAnalyticsSend";
        /// <summary>
        /// Relative endpoint paths given to PostAsync. Both sending and loading are done as POST
        /// requests, each with its own path.
        /// </summary>
        private const string CONST_CRASHANALYTICSLOAD = "v1/crashAnalyticsData/crashAnalyticsLoad";

        /// <summary>
        /// Feature na CrashAnalytics
        /// </summary>
        public CrashAnalytics(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient) : base(u_ELMELIATelemetryAPIClient)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Console.WriteLine("CrashAnalytics error: " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Odoslanie Crash reportu
        /// </summary>
        /// <param name="u_CrashAnalyticsSendRequestModel">Objekt report</param>
        public async Task<ResultModel<string>> CrashAnalyticsSend(CrashAnalyticsSendRequestModel u_CrashAnalyticsSendRequestModel)
        {
            // The success paths set Result to true on this default object. The failure paths
            // replace it with ExaException.Get(message), so callers check ExaException rather than
            // catching exceptions.
            ResultModel<string> excResult = new ResultModel<string>() { ExaException = Basic.Exceptions.ExaException.GetDefault() };
            try
            {
                CrashAnalyticsSendRequestAPIModel tmp_CrashAnalyticsSendRequestAPIModel = new CrashAnalyticsSendRequestAPIModel()
                { CrashAnalytics = new CrashAnalyticsAPIModel() };
                // Rejects a request without a record before anything is posted. A null request
                // model itself throws a NullReferenceException on this line, which the outer catch
                // turns into an error result.
                if (u_CrashAnalyticsSendRequestModel.CrashAnalytics == null)
                {
                    return new ResultModel<string>()
                    {
                        ExaException = Basic.Exceptions.ExaException.Get("Chyba pri odosielaní analytických údajov. Objekt s údajmi je prázdny.")
                    };
                }
                // Exceptions from the CompanyDBGUID copy are swallowed. If the GUID is null or
                // empty, the API model keeps its own default value instead of receiving an empty
                // string.
                try
                {
                    if (!string.IsNullOrEmpty(u_CrashAnalyticsSendRequestModel.CrashAnalytics.CompanyDBGUID))
                    {
                        tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.CompanyDBGUID = u_CrashAnalyticsSendRequestModel.CrashAnalytics.CompanyDBGUID;
                    }
                } catch (Exception) { }
                // A field-by-field copy. A property added to the record model is not sent unless
                // it is also copied here, and it is not loaded back unless it is added to the
                // mapping in CrashAnalyticsLoad as well.
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.Name = u_CrashAnalyticsSendRequestModel.CrashAnalytics.Name;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.BranchName = u_CrashAnalyticsSendRequestModel.CrashAnalytics.BranchName;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.City = u_CrashAnalyticsSendRequestModel.CrashAnalytics.City;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.IdentificationNumber = u_CrashAnalyticsSendRequestModel.CrashAnalytics.IdentificationNumber;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.AppName = u_CrashAnalyticsSendRequestModel.CrashAnalytics.AppName;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.Version = u_CrashAnalyticsSendRequestModel.CrashAnalytics.Version;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.APIVersion = u_CrashAnalyticsSendRequestModel.CrashAnalytics.APIVersion;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.DeviceID = u_CrashAnalyticsSendRequestModel.CrashAnalytics.DeviceID;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.DeviceInfo = u_CrashAnalyticsSendRequestModel.CrashAnalytics.DeviceInfo;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.DeviceOS = u_CrashAnalyticsSendRequestModel.CrashAnalytics.DeviceOS;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.TelemetryDate = u_CrashAnalyticsSendRequestModel.CrashAnalytics.TelemetryDate;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.TelemetryType = u_CrashAnalyticsSendRequestModel.CrashAnalytics.TelemetryType;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.ValueNum = u_CrashAnalyticsSendRequestModel.CrashAnalytics.ValueNum;

                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.ValueStr = u_CrashAnalyticsSendRequestModel.CrashAnalytics.ValueStr;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.ByteData = u_CrashAnalyticsSendRequestModel.CrashAnalytics.ByteData;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.Message = u_CrashAnalyticsSendRequestModel.CrashAnalytics.Message;
                tmp_CrashAnalyticsSendRequestAPIModel.CrashAnalytics.MessageFull = u_CrashAnalyticsSendRequestModel.CrashAnalytics.MessageFull;

                // The API wrapper returns result = false on exceptions instead of throwing.
                ResultAPIModel<string> tmp_result = await CrashAnalyticsSendAPI(tmp_CrashAnalyticsSendRequestAPIModel);
                // On failure, the wrapper's description is quoted inside the Slovak message and
                // data stays unset. For example, an exception "X" in the wrapper becomes the
                // description "CrashAnalyticsSendAPI error: X". The final message is then "Chyba
                // pri odosielaní analytických údajov. 'CrashAnalyticsSendAPI error: X'".
                if (!tmp_result.result)
                {
                    excResult.ExaException = Basic.Exceptions.ExaException.Get("Chyba pri odosielaní analytických údajov. '" + tmp_result.description + "'");
                    return excResult;
                }
                // Success passes the API's string response through unchanged as data.
                excResult.ExaException.Result = true;
                excResult.data = tmp_result.data;
                return excResult;
            }
            catch (Exception ex)
            {
                // Catches exceptions from the mapping above, such as a null request. The result is
                // a fresh ResultModel with no data.
                return new ResultModel<string>()
                {
                    ExaException = Basic.Exceptions.ExaException.Get("Chyba pri odosielaní analytických údajov. '" + ex.Message + "'")
                };
            }
        }
        /// <summary>
        /// Načítanie záznamov
        /// </summary>
        /// <param name="u_CrashAnalyticsLoadRequestModel">Request model</param>
        public async Task<ResultModel<List<CrashAnalyticsModel>>> 
            CrashAnalyticsLoad(CrashAnalyticsLoadRequestModel u_CrashAnalyticsLoadRequestModel)
        {
            ResultModel<List<CrashAnalyticsModel>> excResult = new ResultModel<List<CrashAnalyticsModel>>() { ExaException = Basic.Exceptions.ExaException.GetDefault() };
            try
            {
                // Only these seven filter fields are forwarded to the load endpoint. Any other
                // property on the request model has no effect on which records are returned.
                CrashAnalyticsLoadRequestAPIModel tmp_CrashAnalyticsLoadRequestAPIModel = new CrashAnalyticsLoadRequestAPIModel()
                {
                    CompanyDBGUID = u_CrashAnalyticsLoadRequestModel.CompanyDBGUID,
                    DateTime = u_CrashAnalyticsLoadRequestModel.DateTime,
                    IdentificationNumber = u_CrashAnalyticsLoadRequestModel.IdentificationNumber,
                    Name = u_CrashAnalyticsLoadRequestModel.Name,
                    AppName = u_CrashAnalyticsLoadRequestModel.AppName,
                    DeviceId = u_CrashAnalyticsLoadRequestModel.DeviceId,
                    Message = u_CrashAnalyticsLoadRequestModel.Message
                };
                // The wrapper never throws for a failed post: errors come back as result = false
                // with a description prefixed "CrashAnalyticsLoadAPI error: ".
                ResultAPIModel<List<CrashAnalyticsAPIModel>> tmp_result = await CrashAnalyticsLoadAPI(tmp_CrashAnalyticsLoadRequestAPIModel);
                if (!tmp_result.result)
                {
                    excResult.ExaException = Basic.Exceptions.ExaException.Get("Chyba pri načítaní analytických údajov. '" + tmp_result.description + "'");
                    return excResult;
                }
                List<CrashAnalyticsModel> tmp_CrashAnalyticsModelList = new List<CrashAnalyticsModel>();
                // A null data list is treated as empty. A successful load with no records
                // therefore returns an empty list, not null, and callers can iterate it without a
                // null check.
                foreach (var e_CrashAnalyticsAPIModel in tmp_result.data ?? Enumerable.Empty<CrashAnalyticsAPIModel>())
                {
                    // Each API record is copied into a new CrashAnalyticsModel, keeping the order
                    // in which the API returned them.
                    CrashAnalyticsModel tmp_CrashAnalyticsModel = new CrashAnalyticsModel()
                    {
                        CompanyDBGUID = e_CrashAnalyticsAPIModel.CompanyDBGUID,
                        Name = e_CrashAnalyticsAPIModel.Name,
                        BranchName = e_CrashAnalyticsAPIModel.BranchName,
                        City = e_CrashAnalyticsAPIModel.City,
                        IdentificationNumber = e_CrashAnalyticsAPIModel.IdentificationNumber,
                        AppName = e_CrashAnalyticsAPIModel.AppName,
                        Version = e_CrashAnalyticsAPIModel.Version,
                        APIVersion = e_CrashAnalyticsAPIModel.APIVersion,
                        DeviceID = e_CrashAnalyticsAPIModel.DeviceID,
                        DeviceInfo = e_CrashAnalyticsAPIModel.DeviceInfo,
                        DeviceOS = e_CrashAnalyticsAPIModel.DeviceOS,
                        TelemetryDate = e_CrashAnalyticsAPIModel.TelemetryDate,
                        TelemetryType = e_CrashAnalyticsAPIModel.TelemetryType,
                        ValueNum = e_CrashAnalyticsAPIModel.ValueNum,
                        ValueStr = e_CrashAnalyticsAPIModel.ValueStr,
                        ByteData = e_CrashAnalyticsAPIModel.ByteData,
                        Message = e_CrashAnalyticsAPIModel.Message,
                        MessageFull = e_CrashAnalyticsAPIModel.MessageFull
                    };
                    tmp_CrashAnalyticsModelList.Add(tmp_CrashAnalyticsModel);
                }
                // Result is set to true only after every record has been mapped. An exception
                // during mapping skips this and falls to the catch below.
                excResult.ExaException.Result = true;
                excResult.data = tmp_CrashAnalyticsModelList;
                return excResult;
            }
            catch (Exception ex)
            {
                // Errors during mapping or request building produce a new result with no data, not
                // a partial list.
                return new ResultModel<List<CrashAnalyticsModel>>()
                {
                    ExaException = Basic.Exceptions.ExaException.Get("Chyba pri načítaní analytických údajov. '" + ex.Message + "'")
                };
            }
        }
        /// <summary>
        /// Metóda na zápis údajov analytických dát je systéme
        /// </summary>
        /// <param name="u_CrashAnalyticsSendRequestAPIModel">Request model</param>
        private async Task<ResultAPIModel<string>> CrashAnalyticsSendAPI(CrashAnalyticsSendRequestAPIModel u_CrashAnalyticsSendRequestAPIModel)
        {
            try
            {
                // Posts the request to the send path, expecting a string response. The token is
                // read from the client at each call. The first argument is the Slovak label
                // "Odoslanie údajov analytických dát." passed to PostAsync with the request.
                return await _TelemetryClient.PostAsync<string>("Odoslanie údajov analytických dát.", CONST_CRASHANALYTICSSEND,
                    u_CrashAnalyticsSendRequestAPIModel, _TelemetryClient.JWTToken);
            }
            catch (Exception ex)
            {
                // Converts any exception, including a NullReferenceException from a null client,
                // into result = false. The exception message is prefixed with this method's name
                // so the caller can show where the failure occurred.
                return new ResultAPIModel<string>() { result = false, description = "CrashAnalyticsSendAPI error: " + ex.Message };
            }
        }
        /// <summary>
        /// Načítanie analytických dát
        /// </summary>
        /// <param name="u_CrashAnalyticsLoadRequestAPIModel">Request model</param>
        private async Task<ResultAPIModel<List<CrashAnalyticsAPIModel>>> CrashAnalyticsLoadAPI(
            CrashAnalyticsLoadRequestAPIModel u_CrashAnalyticsLoadRequestAPIModel)
        {
            try
            {
                // Posts the filter model to the load path and expects a list of
                // CrashAnalyticsAPIModel back. It uses the same client and token as the send
                // wrapper.
                return await _TelemetryClient.PostAsync<List<CrashAnalyticsAPIModel>>("Načítanie analytických dát.",
                    CONST_CRASHANALYTICSLOAD, u_CrashAnalyticsLoadRequestAPIModel, _TelemetryClient.JWTToken);
            }
            catch (Exception ex)
            {
                // Mirrors the send wrapper: an exception becomes result = false with its message,
                // and data stays unset. CrashAnalyticsLoad checks result before it touches data.
                return new ResultAPIModel<List<CrashAnalyticsAPIModel>>() { result = false, description = "CrashAnalyticsLoadAPI error: " + ex.Message };
            }
        }
    }
}
