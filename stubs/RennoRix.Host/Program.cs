// Stands in for the Android device running RennoRix: starts the host (argument "dark" for the
// system's dark theme), prints the current page and reads commands from standard input:
// tap N, type N text, back, quit.
using RennoRix.Host;
using System;
using System.Linq;
using Xamarin.Forms;

AndroidHost rlc_Host = AndroidHost.Start(args.Contains("dark") ? OSAppTheme.Dark : OSAppTheme.Light);
string wrk_Command = "";
while (!rlc_Host.Closed && wrk_Command != "quit")
{
    Console.WriteLine($"== {rlc_Host.Page.GetType().Name} ==");
    rlc_Host.Lines().ForEach(Console.WriteLine);
    Console.Write("> ");
    wrk_Command = Console.ReadLine() ?? "quit";
    if (Console.IsInputRedirected)
        Console.WriteLine(wrk_Command);
    string[] wrk_Parts = wrk_Command.Split(' ', 3);
    try
    {
        switch (wrk_Parts[0])
        {
            case "tap": rlc_Host.Tap(int.Parse(wrk_Parts[1])); break;
            case "type": rlc_Host.Type(int.Parse(wrk_Parts[1]), wrk_Parts.Length > 2 ? wrk_Parts[2] : ""); break;
            case "back": rlc_Host.Back(); break;
            case "quit": break;
            default: Console.WriteLine("Príkazy: tap N, type N text, back, quit"); break;
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
    }
}
