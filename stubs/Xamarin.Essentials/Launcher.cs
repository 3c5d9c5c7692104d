// Stand-in for Xamarin.Essentials' Launcher (the served package only throws off a device): OpenAsync
// prints the address that a device would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string u_Uri)
        {
            Console.WriteLine($"Launcher.OpenAsync: {u_Uri}");
            return Task.CompletedTask;
        }
    }
}
