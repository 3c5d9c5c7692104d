using Solletia.Basic;
using Solletia.Basic.Exceptions;
using SQLite;
using System;

namespace Solletia.CrashAnalytics.Models
{
    /// <summary>
    /// Transfer form of one stored record, sent to the server. It mirrors the table row field for
    /// field, so a column added to the table must also be added here and copied in
    /// FromCrashAnalyticsDataModel.
    /// </summary>
    public class CrashAnalyticsModel
    {
        /// <summary>
        /// Interné ID z databázovej tabuľky.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Identifikátor firemnej databázy, v ktorej je rovnaký identifikátor ako v tabuľke Ksy_Companies a prevedený to byte array.
        /// </summary>
        [MaxLength(16)]
        public byte[] CompanyDBGUIDBytes { get; set; }

        /// <summary>
        /// Dátum vytvorenia záznamu do databázovej tbuľky.
        /// </summary>
        public DateTime DateTimeCreate { get; set; }

        /// <summary>
        /// IČO firmy.
        /// </summary>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Názov firmy.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Mesto firmy.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Názov pobočky, na ktorej je firemná databáza prihlásená.
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Názov aplikácie (malé písmená) pre ktorú sú získavané analytické dáta.
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Verzia aplikácie pre ktorú sú získavané analytické dáta.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Verzia API, ktorá bola volaná v okamihu Crashu.
        /// </summary>
        public string APIVersion { get; set; }

        /// <summary>
        /// Unikátny identifikátor zariadenia.
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Popis zariadenia.
        /// </summary>
        public string DeviceInfo { get; set; }

        /// <summary>
        /// Informácie o OS zariadenia.
        /// </summary>
        public string DeviceOS { get; set; }


        /// <summary>
        /// Dátum vytvorenia analytického záznamu.
        /// </summary>
        public DateTime TelemetryDate { get; set; }

        /// <summary>
        /// Typ analytiky.
        /// <list type="bullet">
        /// <item>
        /// <term>1 - Crash log</term>
        /// <description>Spadnutie aplikácie.</description>
        /// </item>
        /// <item>
        /// <term>4 - App log</term>
        /// <description>Logovanie udalosti. Nemusí sa jednať o nič zlé, ale dá sa použiť napríklad pre sledovanie týždením nárastu nových používateľov použitia aplikácie a pod.</description>
        /// </item>
        /// </list>
        /// </summary> 
        public int TelemetryType { get; set; }

        /// <summary>
        /// Textová analytická informácia, ktorá bude skupinovaná podla tohto textu. Vhodné pre jednoduché analýzy.
        /// </summary>
        public string ValueStr { get; set; }

        /// <summary>
        /// Numerická analytická informácia, ktorá bude skupinovaná podla tohto textu. Vhodné pre jednoduché analýzy.
        /// </summary>
        public decimal ValueNum { get; set; }

        /// <summary>
        /// Stĺpec, v ktorom je uložená hodnota stĺpca ValueStr pre analytický záznam typu 4 - App log, ktorá je s uložená spolu s dátumom takto: YYYY-MM-DD.
        /// </summary>
        public string ValueGroupBy { get; set; }

        /// <summary>
        /// Uloží sa v prípade typu analýzy 1 - Crash log a jedná sa o meno zariadenia.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Uloží sa v prípade typu analýzy 1 - Crash log a jedná sa o MemberStackTrace + InnerException + ToString(). V prípade bežnej analýzy aplikácie sa posiela textová informácia, o tom, čo chceme sledovať.
        /// </summary>
        public string MessageFull { get; set; }

        /// <summary>
        /// Byte pole, obsahujúce napríklad obrázok vo forme byte[].
        /// </summary>
        public byte[] ByteData { get; set; }

        #region Metódy

        /// <summary>
        /// Copies a stored row into this model and returns the outcome as an ExaException instead
        /// of throwing. Result is true only when every field was copied. Byte arrays are assigned
        /// by reference, so the row and the model share the same array.
        /// </summary>
        internal ExaException FromCrashAnalyticsDataModel(CrashAnalytics.Database.Models.CrashAnalytics u_CrashAnalytics)
        {
            ExaException rlc_Exception = ExaException.GetDefault();

            try
            {
                // Id is copied so that the caller can delete exactly this row once the server has
                // accepted it.
                Id = u_CrashAnalytics.Id;
                CompanyDBGUIDBytes = u_CrashAnalytics.CompanyDBGUIDBytes;
                IdentificationNumber = u_CrashAnalytics.IdentificationNumber;
                Name = u_CrashAnalytics.Name;
                City = u_CrashAnalytics.City;
                BranchName = u_CrashAnalytics.BranchName;
                AppName = u_CrashAnalytics.AppName;
                Version = u_CrashAnalytics.Version;
                APIVersion = u_CrashAnalytics.APIVersion;
                DeviceID = u_CrashAnalytics.DeviceID;
                DeviceInfo = u_CrashAnalytics.DeviceInfo;
                DeviceOS = u_CrashAnalytics.DeviceOS;
                TelemetryDate = u_CrashAnalytics.TelemetryDate;
                // DateTimeCreate is not copied here and keeps its default, DateTime.MinValue.
                TelemetryType = u_CrashAnalytics.TelemetryType;
                
                ValueStr = u_CrashAnalytics.ValueStr;
                ValueNum = u_CrashAnalytics.ValueNum;
                ValueGroupBy = u_CrashAnalytics.ValueGroupBy;

                Message = u_CrashAnalytics.Message;
                MessageFull = u_CrashAnalytics.MessageFull;
                ByteData = u_CrashAnalytics.ByteData;

                // Result is set only after every assignment has run, so a failure part way through
                // never reports success.
                rlc_Exception.Result = true;
            }
            catch (Exception ex)
            {
                // An exception here is turned into a failed result. Any fields already copied stay
                // set on this instance.
                rlc_Exception = ExaException.Get($"Chyba pri konverzii analytických dát z databázy. {ex.Message}");
            }

            return rlc_Exception;
        }

        #endregion // Metódy

    }
}
