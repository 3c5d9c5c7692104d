/*
 * Per-company counts of computers and of database GUIDs, keyed by identification number and name.
 */
namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    public class CompanyComputersAPIModel
    {
        public int ComputerCount { get; set; }
        public string IdentificationNumber { get; set; }
        public string CompanyName { get; set; }
        public int DBGUIDCount { get; set; }
    }
}
