/*
 * Sends codes and Test komunikácie from the app's pages to a receiver process listening on
 * loopback, then checks what it received, the item colours and the alerts. One Receiver is shared
 * by the whole class, and each test's constructor empties its file, so the file holds only that
 * test's codes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace RennoRix.Tests
{
    /// <summary>
    /// The computer's receiver stand-in on a free loopback port; its file holds the codes it got.
    /// </summary>
    public sealed class Receiver : IDisposable
    {
        public readonly string File = Path.GetTempFileName();
        public readonly string Port = FreePort();
        private readonly Process lc_Process;

        public Receiver()
        {
            lc_Process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "ComputerReceiver.dll"), Port, File }, RedirectStandardOutput = true });
            // Blocks until the receiver writes its first output line, so no test sends before
            // that.
            lc_Process.StandardOutput.ReadLine();
        }

        public static string FreePort()
        {
            // Port 0 lets the system pick an unused port; stopping the listener frees it, so
            // nothing listens there until the receiver binds it.
            TcpListener rlc_Listener = new TcpListener(IPAddress.Loopback, 0);
            rlc_Listener.Start();
            int wrk_Port = ((IPEndPoint)rlc_Listener.LocalEndpoint).Port;
            rlc_Listener.Stop();
            return wrk_Port.ToString();
        }

        public void Dispose()
        {
            lc_Process.Kill();
            lc_Process.WaitForExit();
        }
    }

    /// <summary>
    /// Issue 5's jobs 17 and 21: codes and Test komunikácie sent from the pages to the receiver.
    /// </summary>
    public class SendTests : HostTest, IClassFixture<Receiver>
    {
        private readonly Receiver lc_Receiver;

        public SendTests(Receiver u_Receiver)
        {
            lc_Receiver = u_Receiver;
            System.IO.File.WriteAllText(lc_Receiver.File, "");
        }

        private void StartWithComputer(string u_Port)
        {
            Start();
            Tap("[tap] Vyberte počítač");
            AddComputer("PC1", "127.0.0.1", u_Port);
            Host.Back();
        }

        [Fact]
        public void Send_ATappedCode_AndAtOnceAfterAScanWhenSet()
        {
            StartWithComputer(lc_Receiver.Port);
            // A-1 is scanned while send-after-scan is off, so it stays White until the tap sends
            // it; with the switch then on, B-2 is sent as soon as it is scanned.
            Scan("A-1");
            Assert.True(Shows("[item White]"));

            Tap("A-1");
            Tap("[tap] {s}");
            Tap("[switch off]");
            Host.Back();
            Scan("B-2");

            Assert.Equal(new[] { "A-1", "B-2" }, System.IO.File.ReadAllLines(lc_Receiver.File));
            Assert.Contains("[item Green]", Host.Lines()[Line("A-1") - 1]);
            Assert.Contains("[item Green]", Host.Lines()[Line("B-2") - 1]);
            Assert.Empty(Host.Alerts);
        }

        [Fact]
        public void TestCommunication_ReportsTheAnswer()
        {
            StartWithComputer(lc_Receiver.Port);
            Tap("[tap] PC1");
            Tap("PC1");

            Tap("Test komunikácie");

            Assert.Equal(new[] { $"Test komunikácie: Počítač 127.0.0.1:{lc_Receiver.Port} odpovedá." }, Host.Alerts);
            // The receiver's file stays empty, so the communication test sends no code.
            Assert.Equal("", System.IO.File.ReadAllText(lc_Receiver.File));
        }

        [Fact]
        public void Send_ToNothingListening_AlertsAndKeepsTheCodeUnsent()
        {
            // A fresh free port has nothing listening, so the send fails, A-1 stays White, and the
            // communication test gives the second alert.
            StartWithComputer(Receiver.FreePort());
            Scan("A-1");

            Tap("A-1");
            Assert.Contains("Odoslanie: Kód sa nepodarilo odoslať.", Host.Alerts[0]);
            Assert.True(Shows("[item White]"));
            Tap("[tap] PC1");
            Tap("PC1");
            Tap("Test komunikácie");

            Assert.StartsWith("Test komunikácie: Spojenie s počítačom", Host.Alerts[1]);
        }

        [Fact]
        public void Send_WithNoSelectedComputer_AlertsAndKeepsTheCodeUnsent()
        {
            // No computer is added, so there is no default to send to.
            Start();
            Scan("A-1");

            Tap("A-1");

            Assert.Equal(new[] { "Odoslanie: Nie je vybraný predvolený počítač." }, Host.Alerts);
            Assert.True(Shows("[item White]"));
        }
    }
}
