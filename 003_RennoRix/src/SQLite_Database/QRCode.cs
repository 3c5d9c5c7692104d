using SQLite;
using System;

namespace RennoRix.SQLite_Database
{
    /// <summary>
    /// Zosnímaný kód (bloček) s časom zosnímania a príznakom odoslania.
    /// </summary>
    [Table("QRCode")]
    public class QRCode
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Text zosnímaného kódu.
        /// </summary>
        public string UId { get; set; }

        public DateTime ScanTime { get; set; }

        /// <summary>
        /// True, keď počítač kód prijal.
        /// </summary>
        public bool Sended { get; set; }

        [Ignore]
        public string TimeText => ScanTime.ToString("dd.MM.yyyy HH:mm:ss");
    }
}
