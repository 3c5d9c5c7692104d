/*
 * View model for the add-computer page. AddComputerCommand validates the Computer created in the
 * constructor, saves it through the data source and pops the page if it passes; otherwise it shows
 * the first validation error in an alert. ViewAllComputersCommand pushes the computer list page.
 * BackCommand pops the page and writes any exception message to the console. IsViewAll tells
 * whether any computers can be listed.
 */
using FluentValidation.Results;
using RennoRix.Settings.ComputerValidation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using RennoRix.SQLite_Database;
using RennoRix.Forms.XAML.PanelNavigation;

namespace RennoRix.Settings.Forms.CS
{
    public class AddComputerModel : BaseComputerView
    {
        public ICommand BackCommand { get; private set; }
        public ICommand AddComputerCommand { get; private set; }
        public ICommand ViewAllComputersCommand { get; private set; }

        public AddComputerModel(INavigation navigation)
        {
            _navigation = navigation;

            _computer = new Computer();
            _computerValidation = new ComputerValidation();
            _computerRepository = new Computer_DataSource();

            AddComputerCommand = new Command(async () => await AddComputer());
            ViewAllComputersCommand = new Command(async () => await ShowComputerList());

            BackCommand = new Command(async () =>
            {
                try { await GoBack(); }
                catch (Exception e) { Console.WriteLine(e.Message); }
            });
        }

        private async Task AddComputer()
        {
            ValidationResult validationResult = _computerValidation.Validate(_computer);

            if (validationResult.IsValid)
            {
                // Saving runs only after validation passes, so an invalid computer is never
                // stored.
                _computerRepository._Save(_computer);

                await _navigation.PopAsync();
            }
            else
            {
                // Only the first error is shown, even when several rules fail.
                await Application.Current.MainPage.DisplayAlert("Nový počítač", validationResult.Errors[0].ErrorMessage, "Ok");
            }
        }

        private async Task ShowComputerList() => await _navigation.PushAsync(new ComputerSettings());
        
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

        /// <summary>
        /// Calls _Load on every read and is true only when it returns at least one computer.
        /// </summary>
        public bool IsViewAll => _computerRepository._Load().Count > 0;
    }
}
