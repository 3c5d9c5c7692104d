/*
 * Stores scanned codes in the QRCode table through the sqlite-net connection from the platform's
 * ISQLiteInterface service. Each method is one sqlite-net call.
 */
using SQLite;
using System.Collections.Generic;
using RennoRix.SQLite_Database;
using Xamarin.Forms;

namespace RennoRix.QRCode
{
    /// <summary>
    /// Zosnímané kódy v databáze platformy (ISQLiteInterface).
    /// </summary>
    public class QRCode_DataSource : IQRCode
    {
        private SQLiteConnection lc_Connection;

        public QRCode_DataSource()
        {
            lc_Connection = DependencyService.Get<ISQLiteInterface>().GetSQLiteConnection();
            // Creates the QRCode table if it is missing, so the methods below work on a fresh
            // database.
            lc_Connection.CreateTable<SQLite_Database.QRCode>();
        }

        public List<SQLite_Database.QRCode> _Load() => lc_Connection.Table<SQLite_Database.QRCode>().ToList();

        /// <summary>
        /// Find returns null when no row has the id.
        /// </summary>
        public SQLite_Database.QRCode _LoadQRCode(int u_id) => lc_Connection.Find<SQLite_Database.QRCode>(u_id);

        public void _DeleteALL() => lc_Connection.DeleteAll<SQLite_Database.QRCode>();

        public void _DeleteQRCode(int u_id) => lc_Connection.Delete<SQLite_Database.QRCode>(u_id);

        /// <summary>
        /// Insert sets the new autoincrement Id on u_QRCode, and _Update later matches the row by
        /// that Id.
        /// </summary>
        public void _Save(SQLite_Database.QRCode u_QRCode) => lc_Connection.Insert(u_QRCode);

        public void _Update(SQLite_Database.QRCode u_QRCode) => lc_Connection.Update(u_QRCode);
    }
}
