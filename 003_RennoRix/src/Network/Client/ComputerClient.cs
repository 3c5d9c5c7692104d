/*
 * Sends one line of text to a computer over TCP and returns the outcome as an ExaException instead
 * of throwing. Each call opens its own connection, writes the line in UTF-8 with a trailing
 * newline, and waits for one reply line. Only the exact reply OK counts as success. Every failure,
 * including the timeout, becomes a message that names the address and port.
 */
using RennoRix.SQLite_Database;
using Solletia.Basic.Exceptions;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RennoRix.Network.Client
{
    /// <summary>
    /// Odošle jeden riadok počítaču cez TCP: jedno spojenie na odoslanie, text ako riadok v UTF-8;
    /// úspech, keď počítač do CONST_TimeoutSeconds odpovie riadkom OK.
    /// </summary>
    public static class ComputerClient
    {
        private const int CONST_TimeoutSeconds = 5;

        /// <summary>
        /// Odošle u_Line na IP adresu a port počítača; prázdny riadok slúži ako test komunikácie.
        /// </summary>
        public static async Task<ExaException> Send(Computer u_Computer, string u_Line)
        {
            ExaException rlc_Result = ExaException.GetDefault();
            try
            {
                // A single token covers connect, write and read together, so the 5 seconds is the
                // budget for the whole exchange, not for each step.
                using (CancellationTokenSource rlc_Timeout = new CancellationTokenSource(TimeSpan.FromSeconds(CONST_TimeoutSeconds)))
                using (TcpClient rlc_Client = new TcpClient())
                {
                    await rlc_Client.ConnectAsync(u_Computer.IPAddress, u_Computer.Port, rlc_Timeout.Token);
                    NetworkStream rlc_Stream = rlc_Client.GetStream();

                    // UTF8Encoding(false) writes no byte order mark, so the receiver gets only the
                    // text and the newline. An empty u_Line sends just the newline.
                    byte[] wrk_Data = new UTF8Encoding(false).GetBytes(u_Line + "\n");
                    await rlc_Stream.WriteAsync(wrk_Data, rlc_Timeout.Token);

                    using (StreamReader rlc_Reader = new StreamReader(rlc_Stream, Encoding.UTF8))
                    {
                        // ReadLineAsync strips the line ending, so OK followed by \n or \r\n both
                        // match. Null from a closed connection, or any other text such as ok,
                        // fails the exact, case-sensitive comparison.
                        string wrk_Answer = await rlc_Reader.ReadLineAsync(rlc_Timeout.Token);
                        if (wrk_Answer == "OK")
                            rlc_Result.Result = true;
                        else
                            rlc_Result = ExaException.Get($"Počítač {u_Computer.IPAddress}:{u_Computer.Port} neodpovedal OK.");
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                rlc_Result = ExaException.Get($"Počítač {u_Computer.IPAddress}:{u_Computer.Port} neodpovedal do {CONST_TimeoutSeconds} sekúnd.", ex);
            }
            catch (Exception ex)
            {
                rlc_Result = ExaException.Get($"Spojenie s počítačom {u_Computer.IPAddress}:{u_Computer.Port} zlyhalo: {ex.Message}", ex);
            }
            return rlc_Result;
        }
    }
}
