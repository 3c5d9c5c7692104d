namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    /// <summary>
    /// Company search; 0 and an empty name mean no filter.
    /// </summary>
    public class FindCompanyRequestAPIModel
    {
        public int IdentificationNumber { get; set; }
        public string Name { get; set; }
    }
}
