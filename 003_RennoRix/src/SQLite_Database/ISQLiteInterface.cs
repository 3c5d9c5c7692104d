/*
 * Declares one call that supplies a connection from the sqlite-net library.
 */
using SQLite;

namespace RennoRix.SQLite_Database {
    public interface ISQLiteInterface {
        SQLiteConnection GetSQLiteConnection();
    }
}
