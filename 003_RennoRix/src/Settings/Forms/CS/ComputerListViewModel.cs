/*
 * Backs the list of saved computers. LoadData fills ComputerList from the repository, tapping a
 * computer opens ComputerDetailsView for its Id, and the add command opens AddComputer. This class
 * sets only the navigation and repository fields of its base. Navigation failures are written to
 * the console instead of being thrown.
 */
using RennoRix.Settings.Forms.XAML;
using RennoRix.SQLite_Database;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RennoRix.Settings.Forms.CS
{
    /// <summary>
    /// Zoznam počítačov: ťuknutie na počítač otvorí jeho detail, "+" pridá nový.
    /// </summary>
    public class ComputerListViewModel : BaseComputerView
    {
        private bool prp_IsRunning;
        private Computer prp_SelectedComputerItem;

        public ICommand BackCommand { get; private set; }
        public ICommand AddCommand { get; private set; }

        public ComputerListViewModel(INavigation u_Navigation)
        {
            _navigation = u_Navigation;
            _computerRepository = new Computer_DataSource();

            BackCommand = new Command(async () => await GoBack());
            AddCommand = new Command(async () => await _navigation.PushAsync(new AddComputer()));
        }

        public bool IsRunning
        {
            get => prp_IsRunning;
            set { prp_IsRunning = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Vybraný počítač otvorí jeho detail a výber sa hneď zruší, aby sa dal otvoriť znova.
        /// </summary>
        public Computer SelectedComputerItem
        {
            get => prp_SelectedComputerItem;
            set
            {
                // Null is ignored, including the value that may come back once the selection is
                // cleared below.
                if (value == null)
                    return;

                // Clearing the selection at once lets the same computer be opened again.
                prp_SelectedComputerItem = null;
                OnPropertyChanged();
                // OpenDetails is not awaited, so the setter returns before the page is pushed.
                _ = OpenDetails(value.Id);
            }
        }

        public void LoadData()
        {
            // LoadData runs synchronously, so IsRunning is set and cleared within this one call.
            IsRunning = true;
            ComputerList = _computerRepository._Load();
            IsRunning = false;
        }

        private async Task OpenDetails(int u_Id)
        {
            try
            {
                await _navigation.PushAsync(new ComputerDetailsView(u_Id));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public async Task GoBack()
        {
            try
            {
                await _navigation.PopAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
