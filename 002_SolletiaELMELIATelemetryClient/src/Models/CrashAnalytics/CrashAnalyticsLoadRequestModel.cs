/*
 * Request body for loading crash records. Only IdentificationNumber and Name are marked nullable,
 * and CompanyDBGUID is a string here rather than a Guid.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.Models.CrashAnalytics
{
    public class CrashAnalyticsLoadRequestModel
    {
        public string CompanyDBGUID { get; set; }
        public DateTime DateTime {  set; get; }
        public string? IdentificationNumber { get; set; }
        public string? Name { get; set; }
        public string AppName { get; set; }
        public string DeviceId { get; set; }
        public string Message { get; set; }

    }
}
