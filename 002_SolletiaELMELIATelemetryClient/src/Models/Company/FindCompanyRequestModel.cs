namespace Solletia.ELMELIA.TelemetryClient.Models.Company
{
    /// <summary>
    /// Unlike CompanyModel, the identification number is an int here, so leading zeros are lost and
    /// 0 is the default when it is not set.
    /// </summary>
    public class FindCompanyRequestModel
    {
        /// <summary>
        /// Identifikátor spoločnosti (IČO)
        /// </summary>
        public int IdentificationNumber { get; set; } = 0;

        /// <summary>
        /// Názov spoločnosti
        /// </summary>
        public string Name { get; set; }
    }
}
