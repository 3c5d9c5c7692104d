/*
 * Describes one crash record: company and branch identity, app and API versions, device details, a
 * timestamp, typed values, short and full message texts, and raw bytes. The send request wraps a
 * single record under its CrashAnalytics member.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.Models.CrashAnalytics
{
    public class CrashAnalyticsModel
    {
        public string? CompanyDBGUID { get; set; }
        public string? IdentificationNumber { get; set; }
        public string? Name { get; set; }
        public string? City { get; set; }
        public string? BranchName { get; set; }
        public string? AppName { get; set; }
        public string? Version { set; get; }
        public string? APIVersion { set; get; }
        public string? DeviceID { set; get; }
        public string? DeviceInfo { set; get; }
        public string? DeviceOS { set; get; }
        public DateTime TelemetryDate { get; set; }
        /// <summary>
        /// Under the client's shared settings, a zero TelemetryType or ValueNum is left out of the
        /// JSON body.
        /// </summary>
        public int TelemetryType { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueNum { get; set; }
        public string ValueGroupBy { get; set; }
        public string Message { get; set; }
        public string MessageFull { get; set; }
        /// <summary>
        /// Newtonsoft.Json writes a byte array as one base64 string, and with the shared settings a
        /// null array is omitted.
        /// </summary>
        public byte[] ByteData { set; get; }
    }

    public class CrashAnalyticsSendRequestModel
    {
        public CrashAnalyticsModel CrashAnalytics { get; set; }
    }
}
