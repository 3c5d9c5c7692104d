using System;

namespace Solletia.ELMELIA.TelemetryClient.Models.Company
{
    /// <summary>
    /// Model pre prácu telemetry údajov
    /// </summary>
    public class CompanyModel
    {
        /// <summary>
        /// Minimálny dátum záznamu
        /// </summary>
        public DateTime MinDate { get; set; } = new DateTime();

        /// <summary>
        /// Posledný dátum záznamu
        /// </summary>
        public DateTime LastDate { get; set; } = new DateTime();

        /// <summary>
        /// Celkový počet záznamov
        /// </summary>
        public int SendCount { get; set; } = 0;

        /// <summary>
        /// Identifikátor spoločnosti(ADRESAR_DB_GUID)
        /// </summary>
        public byte[] CompanyDBGUID { get; set; } = null;

        /// <summary>
        /// IČO spoločnosti
        /// </summary>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Názov spoločnosti
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Mesto
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Názov pobočky
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Aktivačného kódu spoločnosti(ERP)
        /// </summary>
        public string ActivationCode { get; set;  }
    }
}
