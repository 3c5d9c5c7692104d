/*
 * Code-behind for a page that binds to an AddComputerModel built with the page's navigation, keeps
 * its button grid square, and routes Android back presses to the model.
 */
using System;
using RennoRix.Settings.Forms.CS;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Settings.Forms.XAML
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddComputer : ContentPage
    {
        private AddComputerModel _AddComputerModel;

        public AddComputer()
        {
            InitializeComponent();
            // Setting the height request to the current width keeps the grid square, so a 300-wide
            // grid asks for 300 high.
            GridButtons.SizeChanged += (sender, e) =>
            {
                var grid = (Grid)sender;
                grid.HeightRequest = grid.Width;
            };
            _AddComputerModel = new AddComputerModel(Navigation);
            BindingContext = _AddComputerModel;
        }

        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _AddComputerModel.GoBack();
                });
            }

            // Returning true always cancels the default back navigation; only Android then awaits
            // the model's GoBack.
            return true;
        }
    }
}
