using System;

namespace Solletia.ELMELIA.TelemetryClient.Models.Company
{
    /// <summary>
    /// Model pre prácu telemetry údajov
    /// </summary>
    public class CompanyPropertyModel
    {
        /// <summary>
        /// Dátum záznamu
        /// </summary>
        public DateTime TelemetryDate { get; set; }

        /// <summary>
        /// Typ telemetry záznamu: 
        ///0 - Info
        ///1 - Upozornenie
        ///2 - chyba
        ///3 - Detailný popis
        /// </summary>
        public int TelemetryType { get; set; } = 0;

        /// <summary>
        /// TELEMETRY_VALUE_STR
        /// </summary>
        public string ValueStr { get; set; }

        /// <summary>
        /// TELEMETRY_VALUE_NUM
        /// </summary>
        public decimal ValueNum { get; set; }

        /// <summary>
        /// TELEMETRY_VALUE_GROUPBY
        /// </summary>
        public string ValueGroupBy { get; set; }
    }
}
