using System;

namespace Solletia.ELMELIA.TelemetryClient.APIModels.Company
{
    /// <summary>
    /// Number of companies for one HeaderDate.
    /// </summary>
    public class CompanyCountByDaysAPIModel
    {
        public int CompanyCount { get; set; }
        public DateTime HeaderDate { get; set; }
    }

    /// <summary>
    /// How many days back to count.
    /// </summary>
    public class CompanyCountByDaysRequestAPIModel
    {
        public int DaysCount { get; set; }
    }
}
