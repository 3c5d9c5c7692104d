// Stands in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): the services that
// Forms.Init installs in Device.PlatformServices, and the system resources that Application asks
// DependencyService for. RuntimePlatform is "Android"; main-thread calls run inline.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RennoRix.Host
{
    public class PlatformServices : IPlatformServices
    {
        private readonly OSAppTheme lc_Theme;

        public PlatformServices(OSAppTheme u_Theme)
        {
            lc_Theme = u_Theme;
        }

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => lc_Theme;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action u_Action) => u_Action();

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string u_Input) => throw new NotSupportedException();

        public string GetMD5Hash(string u_Input) => throw new NotSupportedException();

        public double GetNamedSize(NamedSize u_Size, Type u_TargetElementType, bool u_UseOldSizes) => 14;

        public Color GetNamedColor(string u_Name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri u_Uri, CancellationToken u_CancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri u_Uri) => Console.WriteLine($"Device.OpenUri: {u_Uri}");

        /// <summary>
        /// Calls u_Callback every u_Interval, off the host's command loop, until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan u_Interval, Func<bool> u_Callback) => Task.Run(async () =>
        {
            do await Task.Delay(u_Interval);
            while (u_Callback());
        });

        /// <summary>
        /// As on Android, where Application.Quit has no effect: only a warning is written.
        /// </summary>
        public void QuitApplication() => Console.WriteLine("Platform doesn't implement QuitApp");

        public SizeRequest GetNativeSize(VisualElement u_View, double u_WidthConstraint, double u_HeightConstraint) => new SizeRequest(Size.Zero);

        /// <summary>
        /// Drives Forms' animations at about 60 frames a second while any runs.
        /// </summary>
        private class HostTicker : Ticker
        {
            private Timer lc_Timer;

            protected override void EnableTimer() => lc_Timer = new Timer(_ => SendSignals(), null, 0, 16);

            protected override void DisableTimer() => lc_Timer?.Dispose();
        }
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
