/*
 * Stores computers in the Computer table through the platform's sqlite-net connection. _Save and
 * _Update keep at most one row with Selected set: storing a selected computer clears the flag on
 * every other row. Example: with row 1 selected, updating row 2 with Selected true sets row 1 to
 * 0. A computer stored unselected leaves the other rows as they are.
 */
using RennoRix.SQLite_Database;
using SQLite;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace RennoRix.Settings
{
    /// <summary>
    /// Počítače v databáze platformy (ISQLiteInterface); predvolený môže byť len jeden.
    /// </summary>
    public class Computer_DataSource : IComputer
    {
        private SQLiteConnection lc_Connection;

        public Computer_DataSource()
        {
            lc_Connection = DependencyService.Get<ISQLiteInterface>().GetSQLiteConnection();
            lc_Connection.CreateTable<Computer>();
        }

        public ObservableCollection<Computer> _Load() => new ObservableCollection<Computer>(lc_Connection.Table<Computer>().ToList());

        /// <summary>
        /// Vráti null, keď počítač s daným id neexistuje.
        /// </summary>
        public Computer _LoadComputer(int u_id) => lc_Connection.Find<Computer>(u_id);

        public void _DeleteALL() => lc_Connection.DeleteAll<Computer>();

        public void _DeleteComputer(int u_id) => lc_Connection.Delete<Computer>(u_id);

        public void _Save(Computer u_Computer)
        {
            lc_Connection.Insert(u_Computer);
            // Runs after Insert because only then does u_Computer hold its new Id, which the
            // clearing query must exclude.
            ClearOtherSelected(u_Computer);
        }

        public void _Update(Computer u_Computer)
        {
            lc_Connection.Update(u_Computer);
            ClearOtherSelected(u_Computer);
        }

        /// <summary>
        /// Returns the first selected row, or null when none is selected, for example after the
        /// selected computer is deleted.
        /// </summary>
        public Computer _Get_SelectedComputer() => lc_Connection.Table<Computer>().Where(c => c.Selected).FirstOrDefault();

        private void ClearOtherSelected(Computer u_Computer)
        {
            if (u_Computer.Selected)
                lc_Connection.Execute("UPDATE Computer SET Selected = 0 WHERE Id <> ?", u_Computer.Id);
        }
    }
}
