/*
 * Drives the app on AndroidHost as a user would, finding lines by their text, and checks the page,
 * the lines, the alerts and what is stored. xUnit makes a new instance for each test, so each test
 * has its own Folder and starts with empty storage. A second Start in one test relaunches the app
 * over that same Folder, which is how a test checks what survives a restart.
 */
using RennoRix.Host;
using RennoRix.Settings;
using Solletia.CrashAnalytics.AppEngine;
using Solletia.CrashAnalytics.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace RennoRix.Tests
{
    /// <summary>
    /// 003's jobs 15, 16, 18 to 20 and 22 to 25 through the pages that App builds on the host.
    /// </summary>
    public class AppTests : HostTest
    {
        [Fact]
        public void Start_ShowsTheSelectedComputerAndTheScannedCodes()
        {
            Start();
            Assert.Equal("Home", PageName);
            Tap("[tap] Vyberte počítač");
            AddComputer("PC1", "127.0.0.1", "9100");
            Host.Back();
            Scan("A-1");

            // After the restart the home page names PC1 in place of Vyberte počítač, since PC1 was
            // saved as the default.
            Start();

            Assert.Equal("Home", PageName);
            Assert.True(Shows("[tap] PC1"));
            Assert.True(Shows("[item White]") && Shows("A-1"));
        }

        [Fact]
        public void Scan_KeepsTheCodeWithItsTime()
        {
            Start();

            Scan("QR-42");

            Assert.Equal("Home", PageName);
            Assert.Contains($"{DateTime.Now:dd.MM.yyyy}", Host.Lines()[Line("QR-42") - 1]);
        }

        [Fact]
        public void Scan_OfNothing_KeepsNoCode()
        {
            Start();
            Tap("[button] Skenovať");

            Tap("[button] Zosnímať");

            Assert.Equal("ZXingScannerPage", PageName);
            Host.Back();
            Assert.Equal("Home", PageName);
            Assert.False(Shows("[item"));
        }

        [Fact]
        public void DeleteAll_EmptiesTheList()
        {
            Start();
            Scan("A-1");
            Scan("A-2");

            Tap("[tap] {D}");

            Assert.False(Shows("[item"));
            // The restart shows that the deletion reached storage.
            Start();
            Assert.False(Shows("[item"));
        }

        [Fact]
        public void AddComputer_FromSettings_ListsTheValidatedComputer()
        {
            Start();
            Tap("[tap] {s}");
            Tap("Zoznam počítačov");

            // With false the default switch stays off, so the computer shows as a White item.
            AddComputer("Pokladňa", "192.168.1.10", "9100", false);

            Assert.Equal("ComputerListView", PageName);
            Assert.True(Shows("[item White] {s} 192.168.1.10 Pokladňa 9100"));
            Assert.Empty(Host.Alerts);
        }

        [Fact]
        public void AddComputer_WithAComputerSaved_OpensTheListThroughComputerSettings()
        {
            Start();
            Tap("[tap] Vyberte počítač");
            Tap("[tap] +");
            // Before any computer is saved, the page that + opens offers no Zoznam počítačov;
            // after PC1 is saved, the same + leads through it to ComputerSettings.
            Assert.False(Shows("Zoznam počítačov"));
            Host.Back();
            AddComputer("PC1", "127.0.0.1", "9100");

            Tap("[tap] +");
            Tap("Zoznam počítačov");

            Assert.Equal("ComputerSettings", PageName);
            Tap("[button] Zoznam počítačov");
            Assert.Equal("ComputerListView", PageName);
            Assert.True(Shows("PC1"));
        }

        /// <summary>
        /// Only the first failing check is alerted: the second row has a bad address and also port
        /// 0, yet only the address error is expected.
        /// </summary>
        [Theory]
        [InlineData("", "127.0.0.1", "9100", "Zadajte pomenovanie počítača.")]
        [InlineData("PC", "1.2.300", "0", "Zadajte platnú IP adresu.")]
        [InlineData("PC", "127.0.0.1", "70000", "Zadajte port od 1 do 65535.")]
        public void AddComputer_Invalid_AlertsTheFirstErrorAndSavesNothing(string u_Name, string u_Address, string u_Port, string u_Error)
        {
            Start();
            Tap("[tap] Vyberte počítač");

            AddComputer(u_Name, u_Address, u_Port);

            Assert.Equal(new[] { "Nový počítač: " + u_Error }, Host.Alerts);
            Assert.Equal("AddComputer", PageName);
            // The list has no item, so the invalid computer was not saved.
            Host.Back();
            Assert.False(Shows("[item"));
        }

        [Fact]
        public void Details_EditSetAsDefaultAndDelete()
        {
            Start();
            Tap("[tap] Vyberte počítač");
            AddComputer("PC1", "127.0.0.1", "9100");
            AddComputer("PC2", "127.0.0.2", "9101", false);

            Tap("PC2");
            Host.Type(Line("Pomenovanie počítača"), "PC3");
            // Turning the switch on for PC2, renamed PC3, makes it the Green item and turns PC1,
            // the earlier default, White, so there is one default at a time.
            Tap("[switch off]");
            Tap("Uložiť");

            Assert.True(Shows("[item Green] {s} 127.0.0.2 9101 PC3"));
            Assert.True(Shows("[item White] {s} 127.0.0.1 PC1 9100"));
            Tap("PC3");
            Tap("Zmazať");
            Assert.Equal("ComputerListView", PageName);
            Assert.False(Shows("PC3"));
            // With the default deleted, the home page asks for a computer again even though PC1 is
            // still saved.
            Host.Back();
            Assert.True(Shows("[tap] Vyberte počítač"));
        }

        [Fact]
        public void Details_OfAComputerThatIsGone_SaveAlerts()
        {
            Start();
            Tap("[tap] Vyberte počítač");
            AddComputer("PC1", "127.0.0.1", "9100");
            Tap("PC1");

            // Empties the computer store under the open details page; the last assert shows that
            // the failed save did not put PC1 back.
            new Computer_DataSource()._DeleteALL();
            Tap("Uložiť");

            Assert.Equal(new[] { "Oprava záznamu: Počítač už neexistuje." }, Host.Alerts);
            Assert.Equal("ComputerDetailsView", PageName);
            Assert.Empty(new Computer_DataSource()._Load());
        }

        [Fact]
        public void Settings_SendAfterScanIsKeptAcrossStarts_AndShowsTheDeviceAddress()
        {
            Start();
            Tap("[tap] {s}");

            Tap("[switch off]");
            Start();
            Tap("[tap] {s}");

            Assert.True(Shows("[switch on]"));
            Assert.True(Shows(new Wifi().Get_WifiInfo()));
            Tap("O aplikácii");
            Assert.Equal("About", PageName);
            Tap("[tap] {1} O aplikácii");
            Tap("[tap] {1} Nastavenia");
            Assert.Equal("Home", PageName);
        }

        [Fact]
        public void Settings_Exit_ClosesTheApp()
        {
            Start();
            // Both line numbers are read from this in-process host; the child gets the same Folder
            // through XDG_DATA_HOME.
            int wrk_Settings = Line("[tap] {s}");
            Tap("[tap] {s}");
            // The app ends its own process, so the tap is made in a host of its own.
            Process rlc_Process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "RennoRix.Host.dll") }, RedirectStandardInput = true, RedirectStandardOutput = true, Environment = { ["XDG_DATA_HOME"] = Folder } });
            rlc_Process.StandardInput.WriteLine($"tap {wrk_Settings}");
            rlc_Process.StandardInput.WriteLine($"tap {Line("Ukončiť aplikáciu")}");

            bool wrk_Exited = rlc_Process.WaitForExit(20000);
            if (!wrk_Exited)
                rlc_Process.Kill();
            Assert.True(wrk_Exited);
        }

        [Fact]
        public void About_OpensTheHelpLink_AndGoesBack()
        {
            Start();
            Tap("[tap] {s}");
            Tap("O aplikácii");
            StringWriter rlc_Out = new StringWriter();
            TextWriter rlc_Console = Console.Out;
            Console.SetOut(rlc_Out);
            try
            {
                Tap("Online pomocníka ELMELIA");
            }
            finally
            {
                Console.SetOut(rlc_Console);
            }

            Assert.Contains("https://vendor.example/help/elmelia/", rlc_Out.ToString());
            Assert.True(Shows("Verzia: " + LogEngine.AnalyticsEngine.AnalyticsArgs.Version));
            Host.Back();
            Assert.Equal("Settings", PageName);
            // Settings goes back to Home, and Back on Home closes the host.
            Host.Back();
            Host.Back();
            Assert.True(Host.Closed);
        }

        [Fact]
        public void Start_PutsTheDeviceIdentityInTheAnalyticsContext()
        {
            Start();

            AnalyticsArgs rlc_Args = LogEngine.AnalyticsEngine.AnalyticsArgs;
            Assert.Equal(Preferences.Get("SoftDeviceIdentifier", ""), rlc_Args.DeviceID);
            Assert.True(Guid.TryParse(rlc_Args.DeviceID, out _));
            Assert.StartsWith(Environment.MachineName, rlc_Args.DeviceInfo);
            Assert.Equal("rennorix", rlc_Args.AppName);
        }

        [Fact]
        public void Start_WithUnreadablePreferences_LogsTheErrorThroughLogEngine()
        {
            Directory.CreateDirectory(Folder);
            // Written before Start so that the app reads it at startup; "{" is not valid JSON, so
            // reading the preferences throws.
            File.WriteAllText(Path.Combine(Folder, "xamarin.essentials.preferences.json"), "{");

            Start();

            List<CrashAnalyticsSendData> rlc_Queue = null;
            Assert.True(LogEngine.AnalyticsEngine.Connector.CrashAnalyticsController.GetDataForWebService(ref rlc_Queue).Result);
            // The failure is queued as a telemetry row of type 1 naming SerialNumberSoftware, and
            // the app still reaches Home.
            Assert.Contains(rlc_Queue, rlc_Row => rlc_Row.CrashAnalytics.TelemetryType == 1 && rlc_Row.CrashAnalytics.Message.Contains("SerialNumberSoftware"));
            Assert.Equal("Home", PageName);
        }

        [Theory]
        [InlineData(OSAppTheme.Dark, "#FF000000")]
        [InlineData(OSAppTheme.Light, "#FFFFFFFF")]
        public void Start_MergesTheThemeOfTheSystem(OSAppTheme u_Theme, string u_Background)
        {
            Start(u_Theme);

            // ToHex gives #AARRGGBB, so opaque black reads #FF000000.
            Assert.Equal(u_Background, ((Color)Application.Current.Resources["PageBackgroundColor"]).ToHex());
        }
    }
}
