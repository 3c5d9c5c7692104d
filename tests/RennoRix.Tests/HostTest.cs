using RennoRix.Host;
using System;
using System.IO;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms' statics (Device, DependencyService, Application.Current) are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennoRix.Tests
{
    /// <summary>
    /// Starts RennoRix on the host stand-in with the local application data folder in a temporary
    /// folder, and taps lines by their text as a user reads them.
    /// </summary>
    public abstract class HostTest
    {
        protected string Folder = Path.Combine(Path.GetTempPath(), "rennorix-tests-" + Guid.NewGuid().ToString("N"));

        protected AndroidHost Host;

        protected AndroidHost Start(OSAppTheme u_Theme = OSAppTheme.Light)
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            return Host = AndroidHost.Start(u_Theme);
        }

        protected int Line(string u_Text)
        {
            int wrk_Number = Host.Lines().FindIndex(rlc_Line => rlc_Line.Contains(u_Text)) + 1;
            Assert.True(wrk_Number > 0, $"'{u_Text}' is not on {Host.Page.GetType().Name}: {string.Join(" | ", Host.Lines())}");
            return wrk_Number;
        }

        protected void Tap(string u_Text) => Host.Tap(Line(u_Text));

        protected string PageName => Host.Page.GetType().Name;

        protected bool Shows(string u_Text) => Host.Lines().Exists(rlc_Line => rlc_Line.Contains(u_Text));

        protected void Scan(string u_Code)
        {
            Tap("[button] Skenovať");
            Host.Type(Line("[entry] Text QR kódu"), u_Code);
            Tap("[button] Zosnímať");
        }

        /// <summary>
        /// From the computer list: "+", the fields, the default switch when asked, then Uložiť.
        /// </summary>
        protected void AddComputer(string u_Name, string u_Address, string u_Port, bool u_Selected = true)
        {
            Tap("[tap] +");
            Host.Type(Line("Pomenovanie počítača"), u_Name);
            Host.Type(Line("IP adresa"), u_Address);
            Host.Type(Line("Port"), u_Port);
            if (u_Selected)
                Tap("[switch off]");
            Tap("Uložiť");
        }
    }
}
