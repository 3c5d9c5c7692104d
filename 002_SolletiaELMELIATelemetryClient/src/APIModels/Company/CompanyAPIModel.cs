/*
 * Holds one company as the telemetry service returns it: identification number, name, city and
 * branch, an activation code, the MinDate and LastDate dates, a send count, and the database GUID
 * as raw bytes.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    /// <summary>
    /// One company found by the service.
    /// </summary>
    public class CompanyAPIModel
    {
        public DateTime MinDate { get; set; }
        public DateTime LastDate { get; set; }
        public int SendCount { get; set; }
        public byte[] CompanyDBGUID { get; set; }
        public string IdentificationNumber { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string BranchName { get; set; }
        public string ActivationCode { get; set; }
    }
}
