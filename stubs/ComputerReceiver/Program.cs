// Stand-in for the program on the computer that receives the codes RennoRix scans: listens on
// 127.0.0.1:PORT, appends each non-empty line it receives to FILE, prints it and answers OK; an empty
// line (Test komunikácie) is answered OK and not stored.
// Usage: dotnet run --project stubs/ComputerReceiver -- PORT FILE
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

if (args.Length != 2 || !int.TryParse(args[0], out int rlc_Port))
{
    Console.Error.WriteLine("Použitie: ComputerReceiver PORT FILE");
    return 1;
}
string rlc_File = Path.GetFullPath(args[1]);
object rlc_FileLock = new object();

TcpListener rlc_Listener = new TcpListener(IPAddress.Loopback, rlc_Port);
rlc_Listener.Start();
Console.WriteLine($"Počúvam na 127.0.0.1:{rlc_Port}, kódy zapisujem do {rlc_File}");

while (true)
{
    TcpClient rlc_Client = await rlc_Listener.AcceptTcpClientAsync();
    _ = Task.Run(async () =>
    {
        using (rlc_Client)
        {
            try
            {
                NetworkStream rlc_Stream = rlc_Client.GetStream();
                using StreamReader rlc_Reader = new StreamReader(rlc_Stream, Encoding.UTF8);
                using StreamWriter rlc_Writer = new StreamWriter(rlc_Stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                string wrk_Line;
                while ((wrk_Line = await rlc_Reader.ReadLineAsync()) != null)
                {
                    if (wrk_Line.Length > 0)
                    {
                        lock (rlc_FileLock)
                            File.AppendAllText(rlc_File, wrk_Line + Environment.NewLine);
                        Console.WriteLine(wrk_Line);
                    }
                    await rlc_Writer.WriteLineAsync("OK");
                }
            }
            catch (IOException ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    });
}
