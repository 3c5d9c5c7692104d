/*
 * Each telemetry entry carries its date, a TelemetryType number, a text value, a decimal value and
 * a ValueGroupBy string.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    /// <summary>
    /// One telemetry entry of a company.
    /// </summary>
    public class CompanyPropertyAPIModel
    {
        public DateTime TelemetryDate { get; set; }
        public int TelemetryType { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueNum { get; set; }
        public string ValueGroupBy { get; set; }
    }
}
