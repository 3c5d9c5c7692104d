/*
 * Declares storage operations for Computer records: load all into an observable collection or one
 * by id, save, update, delete, and get the selected computer.
 */
using SQLite;
using System.Collections.ObjectModel;
using RennoRix.SQLite_Database;

namespace RennoRix.Settings {
    public interface IComputer {

        ObservableCollection<Computer> _Load();
        Computer _LoadComputer(int u_id);
        void _DeleteALL();
        void _DeleteComputer(int u_id);
        void _Save(Computer u_Computer);
        void _Update(Computer u_Computer);
        Computer _Get_SelectedComputer();


    }
    
    
}
