/*
 * A settings view model that fills the inherited ComputerList from a Computer_DataSource while it
 * is being built. It also offers a command that pushes a ComputerListView onto the navigation
 * stack.
 */
using RennoRix.Settings;
using RennoRix.Settings.Forms.CS;
using RennoRix.Settings.Forms.XAML;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RennoRix.Forms.CS.PanelNavigation
{
    public class SettingsListViewModel : BaseComputerView
    {
        public ICommand OpenComputerList { get; private set; }
        
        public SettingsListViewModel(INavigation navigation)
        {
            _navigation = navigation;
            
            _computerRepository = new Computer_DataSource();
            
            
            OpenComputerList = new Command(async () =>
            {
                await OpenComputerLst();
            });
            
            // Runs after the repository is assigned, because FetchComputers reads from it.
            FetchComputers();
        }

        private void FetchComputers()
        {
            ComputerList = _computerRepository._Load();
        }

        
        private async Task OpenComputerLst()
        {
            await _navigation.PushAsync(new ComputerListView());
        }
    }
}
