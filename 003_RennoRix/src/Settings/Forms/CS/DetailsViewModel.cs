/*
 * Backs the detail page of one saved computer. Edits go into the loaded Computer through the
 * base-class properties, and the commands save, delete or test it before returning to the previous
 * page. Saving validates with ComputerValidation and refuses rows that no longer exist. Deleting
 * removes the row without asking. The communication test uses the values currently typed, even
 * unsaved ones.
 */
using FluentValidation.Results;
using RennoRix.Network.Client;
using RennoRix.SQLite_Database;
using Solletia.Basic.Exceptions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RennoRix.Settings.Forms.CS
{
    /// <summary>
    /// Detail počítača: uloženie zmien, zmazanie a test komunikácie s ním.
    /// </summary>
    public class DetailsViewModel : BaseComputerView
    {
        public ICommand BackCommand { get; private set; }
        public ICommand UpdateComputerCommand { get; private set; }
        public ICommand DeleteComputerCommand { get; private set; }
        public ICommand TestCommunicationCommand { get; private set; }

        /// <summary>
        /// Počítač, ktorý už neexistuje, sa zobrazí s prázdnymi poľami a uložiť sa nedá.
        /// </summary>
        public DetailsViewModel(INavigation u_Navigation, int u_ComputerId)
        {
            _navigation = u_Navigation;
            _computerValidation = new ComputerValidation();
            _computerRepository = new Computer_DataSource();
            // An unknown id gives an empty Computer with Id 0, which UpdateComputer refuses
            // because SQLite autoincrement ids start at 1.
            _computer = _computerRepository._LoadComputer(u_ComputerId) ?? new Computer();

            BackCommand = new Command(async () => await GoBack());
            UpdateComputerCommand = new Command(async () => await UpdateComputer());
            DeleteComputerCommand = new Command(async () => await DeleteComputer());
            TestCommunicationCommand = new Command(async () => await TestCommunication());
        }

        public string GetIPAddress
        {
            get
            {
                // Only iOS and Android ask the IWifi service; other platforms get a fixed text.
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
                    return DependencyService.Get<Network.IWifi>().Get_WifiInfo();

                return "Nepodporované.";
            }
        }

        private async Task UpdateComputer()
        {
            ValidationResult rlc_ValidationResult = _computerValidation.Validate(_computer);
            if (!rlc_ValidationResult.IsValid)
            {
                // Only the first failing rule's message is shown, so errors are fixed one at a
                // time.
                await Application.Current.MainPage.DisplayAlert("Oprava záznamu", rlc_ValidationResult.Errors[0].ErrorMessage, "Ok");
                return;
            }
            // Checked after validation, so an invalid form is reported before a missing row.
            if (_computerRepository._LoadComputer(_computer.Id) == null)
            {
                await Application.Current.MainPage.DisplayAlert("Oprava záznamu", "Počítač už neexistuje.", "Ok");
                return;
            }

            // _Update also clears Selected on every other computer when this one is marked
            // selected.
            _computerRepository._Update(_computer);
            await GoBack();
        }

        private async Task DeleteComputer()
        {
            // Deletes by Id without confirmation. If this was the selected computer, no computer
            // stays selected.
            _computerRepository._DeleteComputer(_computer.Id);
            await GoBack();
        }

        private async Task TestCommunication()
        {
            // Uses _computer as edited, so an address can be tested before it is saved. The empty
            // string makes Send transmit only a newline.
            ExaException rlc_Result = await ComputerClient.Send(_computer, string.Empty);
            string wrk_Message = rlc_Result.Result ? $"Počítač {_computer.IPAddress}:{_computer.Port} odpovedá." : rlc_Result.Message;
            await Application.Current.MainPage.DisplayAlert("Test komunikácie", wrk_Message, "Ok");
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
