/*
 * Filter sent when loading crash records: a company GUID as text, a DateTime, an optional
 * identification number and name, and application, device and message values.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.CrashAnalytics
{
    /// <summary>
    /// Filter of the crash records to load.
    /// </summary>
    public class CrashAnalyticsLoadRequestAPIModel
    {
        public string CompanyDBGUID { get; set; }
        public DateTime DateTime { set; get; }
        public string? IdentificationNumber { get; set; }
        public string? Name { get; set; }
        public string AppName { get; set; }
        public string DeviceId { get; set; }
        public string Message { get; set; }
    }
}
