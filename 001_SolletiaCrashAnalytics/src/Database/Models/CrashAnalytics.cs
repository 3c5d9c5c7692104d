using SQLite;
using System;

namespace Solletia.CrashAnalytics.Database.Models
{
    /// <summary>
    /// Row stored in the local SQLite table "crashanalytics". Each property maps to a column, so
    /// renaming a property changes the schema that CreateTable keeps in line with it.
    /// </summary>
    [Table("crashanalytics")]
    public class CrashAnalytics
    {
        /// <summary>
        /// Interné ID záznamu A.I.
        ///</summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Identifikátor firemnej databázy, v ktorej je rovnaký identifikátor ako v tabuľke Ksy_Companies a prevedený to byte array.
        /// </summary>
        [MaxLength(16)]
        public byte[] CompanyDBGUIDBytes { get; set; }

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
    }
}
