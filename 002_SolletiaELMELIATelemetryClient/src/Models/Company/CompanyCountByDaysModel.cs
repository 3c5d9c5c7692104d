/*
 * Pairs a company count with the date it belongs to.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.Models.Company
{
    public class CompanyCountByDaysModel
    {
        public int CompanyCount { get; set; }
        public DateTime HeaderDate { get; set; }
    }
}
