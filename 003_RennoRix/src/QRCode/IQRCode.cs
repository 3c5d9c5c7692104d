/*
 * Declares storage operations for QRCode records: load all or one by id, save, update, and delete
 * one or all.
 */
using System.Collections.Generic;
using RennoRix.SQLite_Database;

namespace RennoRix.QRCode {
    public interface IQRCode {
        List<SQLite_Database.QRCode> _Load();
        SQLite_Database.QRCode _LoadQRCode(int u_id);
        void _DeleteALL();
        void _DeleteQRCode(int u_id);
        void _Save(SQLite_Database.QRCode u_QRCode);
        void _Update(SQLite_Database.QRCode u_QRCode);
    }
}
