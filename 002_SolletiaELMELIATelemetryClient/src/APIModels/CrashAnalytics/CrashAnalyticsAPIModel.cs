/*
 * One flat crash record carries the company fields, the application and device fields, and the
 * telemetry entry with its messages and raw ByteData. The send request wraps exactly one such
 * record. CompanyDBGUID is text here, while CompanyAPIModel carries it as bytes.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.CrashAnalytics
{
    /// <summary>
    /// Crash record as the service takes and gives it.
    /// </summary>
    public class CrashAnalyticsAPIModel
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
        public int TelemetryType { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueNum { get; set; }
        public string Message { get; set; }
        public string MessageFull { get; set; }
        public byte[] ByteData { set; get; }
    }

    public class CrashAnalyticsSendRequestAPIModel
    {
        public CrashAnalyticsAPIModel CrashAnalytics { get; set; }
    }
}
