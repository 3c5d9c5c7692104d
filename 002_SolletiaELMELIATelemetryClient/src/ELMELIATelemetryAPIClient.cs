/*
 * Wraps one HttpClient for the telemetry service and turns each call into a ResultAPIModel<T>. The
 * constructor chooses or builds the HttpClient, then creates the API feature set with this
 * instance. GetAsync, PostAsync and DeleteAsync build a request, optionally add a bearer header,
 * and hand it to RequestAsync, which sends it, parses a JSON body and reports failures as an
 * ExaException instead of throwing. The verb methods then deserialize that JSON with
 * JsonSerializerSetting or build the result from the ExaException.
 */
using Solletia.Basic.Exceptions;
using Solletia.ELMELIA.TelemetryClient.APIModels;
using Microsoft.Extensions.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Solletia.ELMELIA.TelemetryClient
{
    public class ELMELIATelemetryAPIClient
    {

        public const string CONST_ELMELIATelemetry_API_DOMAIN = "https://telemetry.example";
            
        public const string CONST_HTTP_CLIENT_NAME = "TelemetryHttpClient";

        /// <summary>
        /// Set by the constructor; RequestAsync sends every request through it.
        /// </summary>
        public HttpClient lc_HttpClient;

        private API prp_API;

        /// <summary>
        /// Starts empty and is not read in this class; the verb methods use only the token passed
        /// to them.
        /// </summary>
        public string JWTToken = string.Empty;

        /// <summary>
        /// With a null factory, a private HttpClient is built with strict certificate checking and
        /// the fixed base address; otherwise the named client comes from the factory. The API is
        /// created last because its features receive this instance. Any failure is rethrown as a
        /// plain Exception that carries only the message, without the original as inner exception.
        /// </summary>
        public ELMELIATelemetryAPIClient(IHttpClientFactory httpClientFactory)
        {
            try
            {
                if (httpClientFactory == null)
                {
                    // Create a custom HttpClientHandler
                    var handler = new HttpClientHandler
                    {
                        ServerCertificateCustomValidationCallback = ValidateCertificate
                    };

                    lc_HttpClient = new HttpClient(handler);
                    lc_HttpClient.BaseAddress = new Uri(CONST_ELMELIATelemetry_API_DOMAIN);
                }
                else
                {
                    lc_HttpClient = httpClientFactory.CreateClient(CONST_HTTP_CLIENT_NAME);
                }

                prp_API = new API(this);
            }
            catch (Exception ex)
            {
                throw new Exception("ELMELIATelemetryAPIClient error: " + ex.Message);
            }
        }

        public API API { get => prp_API; set => prp_API = value; }

        /// <summary>
        /// Accepts the server certificate only when no SSL policy errors were reported, so a name
        /// mismatch, chain error or missing certificate makes the send fail.
        /// </summary>
        private static bool ValidateCertificate(HttpRequestMessage requestMessage, X509Certificate2 certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Failures come back in the tuple with null JSON instead of being thrown. The request and
        /// response are both disposed in finally, so a request message cannot be sent again after
        /// this call.
        /// </summary>
        public async Task<(ExaException lr_ExaException, JObject? lr_JSON)> RequestAsync(string u_Desc, HttpRequestMessage u_Request)
        {
            ExaException myEx = ExaException.GetDefault();
            HttpResponseMessage? m_Response = null;
            JObject m_ResponseJson = null;
            string m_ResponseContentStr;
            try
            {
                // ResponseHeadersRead returns once headers arrive; the body is read below, before
                // the response is disposed.
                m_Response = await lc_HttpClient.SendAsync(u_Request, HttpCompletionOption.ResponseHeadersRead);
                // A non-success status skips the body; a 404 with an empty reason phrase, for
                // example, yields "Result code NotFound".
                if (!m_Response.IsSuccessStatusCode)
                {
                    string m_ReasonPhrase = m_Response.ReasonPhrase;
                    if (string.IsNullOrWhiteSpace(m_ReasonPhrase))
                        m_ReasonPhrase = $"Result code {m_Response.StatusCode}";
                    myEx = ExaException.Get(m_ReasonPhrase);
                    return new(myEx, null);
                }

                if (m_Response.Content != null)
                {
                    m_ResponseContentStr = await m_Response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // A missing Content-Type defaults to "/json", so such bodies are parsed.
                    // "application/json" matches; "text/plain" does not, which leaves the JSON
                    // null while the call still counts as successful.
                    string m_MediaType = m_Response.Content.Headers.ContentType?.MediaType.ToLower() ?? "/json";
                    if (!string.IsNullOrWhiteSpace(m_MediaType))
                    {
                        if (m_MediaType.Contains("/json"))
                        {
                            // JObject.Parse throws on a top-level array or malformed text, and the
                            // general catch then turns the parser's message into the ExaException.
                            m_ResponseJson = JObject.Parse(m_ResponseContentStr);

                            myEx.Result = true;
                        }
                    }
                }

                myEx.Result = true;
            }
            catch (HttpRequestException HTTPREx)
            {
                string m_ErrMsg;
                // The WebException status is read from the inner exception; without one, it comes
                // from the request's error, and any other error gives the default message.
                WebExceptionStatus m_WebExceptionStatus = (HTTPREx.InnerException as WebException)?.Status ?? HTTPREx.HttpRequestError switch
                {
                    HttpRequestError.ConnectionError => WebExceptionStatus.ConnectFailure,
                    HttpRequestError.NameResolutionError => WebExceptionStatus.NameResolutionFailure,
                    _ => WebExceptionStatus.UnknownError
                };
                // Each status picks a Slovak message; the name-resolution message includes the
                // request URI's authority, and the HttpRequestException is passed along with it.
                switch (m_WebExceptionStatus)
                {
                    case WebExceptionStatus.ConnectFailure:
                        m_ErrMsg = "Spojenie sa nepodarilo vytvoriť.";
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        m_ErrMsg = "Pre '" + u_Request.RequestUri.Authority + "' sa nepodarilo nájsť IP adresu.";
                        break;
                    default:
                        m_ErrMsg = $"Požiadavku sa nepodarilo odoslať.";
                        break;
                }
                myEx = ExaException.Get(m_ErrMsg, HTTPREx);
            }
            catch (Exception Ex)
            {
                myEx = ExaException.Get(Ex.Message);
            }
            finally
            {
                u_Request?.Dispose();
                m_Response?.Dispose();
            }

            return new(myEx, m_ResponseJson);
        }

        /// <summary>
        /// A relative u_ApiPath is resolved against the client's BaseAddress. Returned JSON is
        /// deserialized into ResultAPIModel&lt;T&gt;. Otherwise the result is built from the
        /// returned ExaException, including for a successful reply that is not JSON. Any exception
        /// becomes a result with the message "Error: " plus u_Desc and the exception message, so
        /// the shown paths never return null.
        /// </summary>
        public async Task<ResultAPIModel<T>?> GetAsync<T>(
          string u_Desc,
          string u_ApiPath,
          string? u_BearerToken = null)
        {
            try
            {
                ExaException myEx = ExaException.GetDefault();
                HttpRequestMessage u_Request = new(HttpMethod.Get, u_ApiPath);

                if (!string.IsNullOrEmpty(u_BearerToken))
                {
                    u_Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", u_BearerToken);
                }

                var result = await RequestAsync(u_Desc, u_Request);

                ResultAPIModel<T> u_Result;
                if (result.lr_JSON != null)
                {
                    u_Result = result.lr_JSON.ToObject<ResultAPIModel<T>>(JsonSerializer.Create(JsonSerializerSetting)) ?? throw new System.Exception("Response is null");
                }
                else
                {
                    myEx = result.lr_ExaException;

                    u_Result = new ResultAPIModel<T>();
                    u_Result.FromExaException(myEx);
                }

                return u_Result;
            }
            catch (System.Exception ex)
            {
                ExaException myEx = ExaException.Get("Error: " + u_Desc + ". " + ex.Message);
                ResultAPIModel<T> u_Result = new ResultAPIModel<T>();
                u_Result.FromExaException(myEx);

                return u_Result;
            }
        }
        /// <summary>
        /// Follows the same flow as GetAsync, but the body is serialized with JsonSerializerSetting
        /// and sent as UTF-8 application/json.
        /// </summary>
        public async Task<ResultAPIModel<T>?> PostAsync<T>(
          string u_Desc,
          string u_ApiPath,
          object u_Request,
          string? u_BearerToken = null)
        {
            try
            {
                ExaException myEx = ExaException.GetDefault();
                HttpRequestMessage u_ReqMsg = new(HttpMethod.Post, u_ApiPath);
               
                if (!string.IsNullOrEmpty(u_BearerToken))
                {
                    u_ReqMsg.Headers.Authorization = new AuthenticationHeaderValue("Bearer", u_BearerToken);
                }

                string requestContentStr = JsonConvert.SerializeObject(u_Request, JsonSerializerSetting);

                u_ReqMsg.Content = new StringContent(requestContentStr, Encoding.UTF8, "application/json");

                var result = await RequestAsync(u_Desc, u_ReqMsg);

                ResultAPIModel<T> u_Result;
                if (result.lr_JSON != null)
                {
                    u_Result = result.lr_JSON.ToObject<ResultAPIModel<T>>(JsonSerializer.Create(JsonSerializerSetting)) ?? throw new System.Exception("Response is null");
                }
                else
                {
                    myEx = result.lr_ExaException;

                    u_Result = new ResultAPIModel<T>();
                    u_Result.FromExaException(myEx);
                }

                return u_Result;
            }
            catch (System.Exception ex)
            {
                ExaException myEx = ExaException.Get("Error: " + u_Desc + ". " + ex.Message);
                ResultAPIModel<T> u_Result = new ResultAPIModel<T>();
                u_Result.FromExaException(myEx);

                return u_Result;
            }
        }
        /// <summary>
        /// Same as PostAsync, except the JSON body is sent on a DELETE request.
        /// </summary>
        public async Task<ResultAPIModel<T>?> DeleteAsync<T>(
          string u_Desc,
          string u_ApiPath,
          object u_Request,
          string? u_BearerToken = null)
        {
            try
            {
                HttpRequestMessage u_ReqMsg = new(HttpMethod.Delete, u_ApiPath);
                ExaException myEx = ExaException.GetDefault();

                if (!string.IsNullOrEmpty(u_BearerToken))
                {
                    u_ReqMsg.Headers.Authorization = new AuthenticationHeaderValue("Bearer", u_BearerToken);
                }

                string requestContentStr = JsonConvert.SerializeObject(u_Request, JsonSerializerSetting);

                u_ReqMsg.Content = new StringContent(requestContentStr, Encoding.UTF8, "application/json");
                var result = await RequestAsync(u_Desc, u_ReqMsg);

                ResultAPIModel<T> u_Result;
                if (result.lr_JSON != null)
                {
                    u_Result = result.lr_JSON.ToObject<ResultAPIModel<T>>(JsonSerializer.Create(JsonSerializerSetting)) ?? throw new System.Exception("Response is null");
                }
                else
                {
                    myEx = result.lr_ExaException;

                    u_Result = new ResultAPIModel<T>();
                    u_Result.FromExaException(myEx);
                }

                return u_Result;
            }
            catch (System.Exception ex)
            {
                ExaException myEx = ExaException.Get("Error: " + u_Desc + ". " + ex.Message);
                ResultAPIModel<T> u_Result = new ResultAPIModel<T>();
                u_Result.FromExaException(myEx);

                return u_Result;
            }
        }

        /// <summary>
        /// These settings are used both for writing request bodies and for reading results.
        /// IgnoreAndPopulate omits members equal to their default when writing: a
        /// TelemetryItemModel with ValueNum 0 and TelemetryType 0 is sent without those two keys.
        /// MissingMemberHandling.Error raises an error for unknown JSON members, but the handler
        /// marks every error handled, so failing members are skipped and the rest of the object is
        /// still produced.
        /// </summary>
        public static readonly JsonSerializerSettings JsonSerializerSetting = new()
        {
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Error,
            Error = (object? sender, Newtonsoft.Json.Serialization.ErrorEventArgs args) =>
            {
                args.ErrorContext.Handled = true;
            }
        };
    }
}
