using System;

namespace Solletia.CrashAnalytics.Models
{
    /// <summary>
    /// Event data supplied by the caller for one record; the company, branch, app and device fields
    /// are filled in from AnalyticsArgs when the record is saved, so they are not carried here.
    /// Message and MessageFull must both be non-empty or the save is rejected.
    /// </summary>
    public class CrashAnalyticsEventInfo
    {
        #region Public properties

        /// <summary>
        /// Typ analytiky.
        /// </summary>
        public int TelemetryType { get; set; }

        /// <summary>
        /// Textová hodnota analytiky.
        /// </summary>
        public string ValueStr { get; set; }

        /// <summary>
        /// Numerická hodnota analytiky.
        /// </summary>
        public decimal ValueNum { get; set; }

        /// <summary>
        /// Skrátený popis analytiky.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Celý popis analytiky.
        /// </summary>
        public string MessageFull { get; set; }

        /// <summary>
        /// Byte pole, obsahujúce napríklad obrázok vo forme byte[].
        /// </summary>
        public byte[] ByteData { get; set; }

        #endregion //Public properties
    }
}
