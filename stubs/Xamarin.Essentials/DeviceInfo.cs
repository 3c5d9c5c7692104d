// Stand-in for Xamarin.Essentials' DeviceInfo (the served package only throws off a device): the
// Name and Model that RennoRix reads, taken from this machine (its host name and operating system).
using System;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Name => Environment.MachineName;

        public static string Model => RuntimeInformation.OSDescription;
    }
}
