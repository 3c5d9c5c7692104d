/*
 * A view model for an about page that keeps the INavigation given at construction. It offers one
 * command that pops the current page and one that opens a URL string with the platform launcher.
 * Exceptions are caught and only their message is written to the console.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RennoRix.Forms.CS.PanelNavigation
{
    public class AboutViewModel
    {
        private  INavigation _Navigation;
        
        public ICommand BackCommand { get; private set; }

        public AboutViewModel(INavigation u_Navigation)
        {
            _Navigation = u_Navigation;


            BackCommand = new Command(async () =>
            {
                try
                {
                    await GoBack();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            });
            
        }

        public ICommand OpenLinkCommand
        {
            get
            {
                // Each read of this property builds a new Command, and the command parameter is
                // used as the URL.
                return new Command<string>((url) =>
                {
                    try
                    {
                        Launcher.OpenAsync(url);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    
                });
            }
        }

        public async Task GoBack()
        {
            try
            {
                // Navigation errors are logged here, so callers such as BackCommand see the task
                // complete normally.
                await _Navigation.PopAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
    
}
