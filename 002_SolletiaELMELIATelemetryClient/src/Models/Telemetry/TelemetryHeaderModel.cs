/*
 * Shapes a telemetry upload: a header identifying the company and branch, and a list of dated
 * items, each with a numeric type, a string value and a decimal value. The sums model carries a
 * grouping key, an optional string value and an integer total.
 */
using System;
using System.Collections.Generic;

namespace Solletia.ELMELIA.TelemetryClient.Models.Telemetry
{
    public class TelemetryHeaderModel
    {
        public string CompanyDBGUID { get; set; }
        public string? IdentificationNumber { get; set; }
        public string? Name { get; set; }
        public string? City { get; set; }
        public string? BranchName { get; set; }
        public string? ActivationCode { get; set; }
    }

    public class TelemetryItemModel
    {
        public DateTime TelemetryDate { get; set; }
        public int TelemetryType { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueNum { get; set; }
    }

    public class TelemetryItemsSumModel
    {
        public string ValueGroupBy { get; set; }
        public string? ValueStr { get; set; }
        public int Summary { get; set; }
    }

    /// <summary>
    /// The member names are lower camel case, so Newtonsoft.Json writes the keys as telemetryHeader
    /// and telemetryItems.
    /// </summary>
    public class TelemetrySendRequestModel
    {
        public TelemetryHeaderModel telemetryHeader { get; set; }
        public List<TelemetryItemModel> telemetryItems { get; set; }
    }
}
