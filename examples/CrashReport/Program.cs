// Example for both libraries as one whole: 001 keeps two logged exceptions in its queue, 002 sends
// them to the telemetry service at the address on the command line, and the service's answers,
// computed from what was sent, are printed.
using Microsoft.Extensions.DependencyInjection;
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics.AppEngine;
using Solletia.CrashAnalytics.Database.Controllers;
using Solletia.CrashAnalytics.Models;
using Solletia.ELMELIA.TelemetryClient;
using Solletia.ELMELIA.TelemetryClient.Models;
using Solletia.ELMELIA.TelemetryClient.Models.Company;
using Solletia.ELMELIA.TelemetryClient.Models.Telemetry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ClientModels = Solletia.ELMELIA.TelemetryClient.Models.CrashAnalytics;

namespace CrashReport
{
    /// <summary>
    /// Logs two exceptions through a LogEngine, reads the queued records from its controller, sends
    /// each one through the typed API and removes it from the local queue only after a successful
    /// send. The same API then loads the records back and queries the dashboard endpoints. Every
    /// service call returns a ResultModel whose ExaException says whether it worked, and Figure
    /// turns each into either the formatted data or the failure message.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 1 as soon as reading the queue or any send fails, and 0 otherwise; failed
        /// deletes, loads and dashboard calls are only printed.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            string rlc_Url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            // Guid.ToString() gives lowercase hyphenated text, the same form as this constant, so
            // the sent records and the load filter below carry identical company text.
            const string CONST_COMPANY = "3f2504e0-4f89-11d3-9a0c-0305e82c3301";

            #region 001: log two exceptions and read the queue

            LogEngine rlc_Engine = new LogEngine(new AnalyticsArgs
            {
                CompanyDBGUID = CONST_COMPANY, IdentificationNumber = "12345678", Name = "Ukážková firma s.r.o.", City = "Žilina",
                BranchName = "Centrála", AppName = "crashreport", Version = "1.0.0", APIVersion = "v1",
                DeviceID = Environment.MachineName, DeviceInfo = ".NET " + Environment.Version
            });
            rlc_Engine.LogAnalytics(new InvalidOperationException("Súbor s nastaveniami chýba."), "Nastavenia sa nepodarilo načítať.", LogEngine.enm_LogTraceEventNumber.Error);
            rlc_Engine.LogAnalytics(new TimeoutException("Tlačiareň neodpovedá."), "Tlač dokladu zlyhala.", LogEngine.enm_LogTraceEventNumber.Application);

            CrashAnalyticsController rlc_Controller = rlc_Engine.Connector.CrashAnalyticsController;
            List<CrashAnalyticsSendData> rlc_Queue = null;
            // The list starts as null and is filled through the ref argument; the returned
            // ExaException tells whether reading worked.
            ExaException rlc_Result = rlc_Controller.GetDataForWebService(ref rlc_Queue);
            if (!rlc_Result.Result) { Console.WriteLine(rlc_Result.Message); return 1; }

            #endregion

            #region 002: send each record, delete it once sent

            ServiceCollection rlc_Services = new ServiceCollection();
            rlc_Services.AddHttpClient(ELMELIATelemetryAPIClient.CONST_HTTP_CLIENT_NAME, c => c.BaseAddress = new Uri(rlc_Url.TrimEnd('/') + "/"));
            API rlc_API = new ELMELIATelemetryAPIClient(rlc_Services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>()).API;

            foreach (CrashAnalyticsSendData e_Data in rlc_Queue)
            {
                CrashAnalyticsModel m = e_Data.CrashAnalytics;
                ResultModel<string> rlc_Sent = await rlc_API.CrashAnalytics.CrashAnalyticsSend(new ClientModels.CrashAnalyticsSendRequestModel
                {
                    CrashAnalytics = new ClientModels.CrashAnalyticsModel
                    {
                        CompanyDBGUID = m.CompanyDBGUIDBytes == null ? null : new Guid(m.CompanyDBGUIDBytes).ToString(),
                        IdentificationNumber = m.IdentificationNumber, Name = m.Name, City = m.City, BranchName = m.BranchName,
                        AppName = m.AppName, Version = m.Version, APIVersion = m.APIVersion, DeviceID = m.DeviceID, DeviceInfo = m.DeviceInfo,
                        DeviceOS = m.DeviceOS, TelemetryDate = m.TelemetryDate, TelemetryType = m.TelemetryType, ValueStr = m.ValueStr,
                        ValueNum = m.ValueNum, ValueGroupBy = m.ValueGroupBy, Message = m.Message, MessageFull = m.MessageFull, ByteData = m.ByteData
                    }
                });
                // Returning here leaves the failed record and every later one in the queue, while
                // the records sent before it are already deleted.
                if (!rlc_Sent.ExaException.Result) { Console.WriteLine(rlc_Sent.ExaException.Message); return 1; }

                // Deleting only after a successful send keeps unsent records queued; a failed
                // delete is only reported, and that record stays in the queue.
                rlc_Result = rlc_Controller.DeleteAnalytics(m.Id);
                Console.WriteLine($"Záznam {m.Id} odoslaný (v službe č. {rlc_Sent.data}){(rlc_Result.Result ? ", z fronty vymazaný" : ": " + rlc_Result.Message)}: {m.Message}");
            }
            Console.WriteLine($"Fronta prázdna: {rlc_Controller.CrashAnalyticsTableIsEmpty()}");

            #endregion

            #region What the service computed from it

            // Filters on the company GUID and machine name that were logged, so only this device's
            // records for this company are requested.
            ResultModel<List<ClientModels.CrashAnalyticsModel>> rlc_Loaded = await rlc_API.CrashAnalytics.CrashAnalyticsLoad(
                new ClientModels.CrashAnalyticsLoadRequestModel { CompanyDBGUID = CONST_COMPANY, DeviceId = Environment.MachineName });
            Console.WriteLine("Záznamy v službe pre túto firmu a zariadenie:");
            // Only the first line of MessageFull is shown, and Trim drops the carriage return that
            // CRLF text leaves: "a\r\nb" gives "a".
            Console.WriteLine(Figure(rlc_Loaded, l => string.Join(Environment.NewLine, l.Select(r =>
                $"  {r.TelemetryDate:yyyy-MM-dd HH:mm:ss}  typ {r.TelemetryType}  {r.AppName} {r.Version}  {r.Message}  ({r.MessageFull.Split('\n')[0].Trim()})"))));

            Console.WriteLine("Počet firiem: " + Figure(await rlc_API.DashboardData.CompanyCount(), n => n.ToString()));
            Console.WriteLine("Počet počítačov: " + Figure(await rlc_API.DashboardData.ComputersCount(), n => n.ToString()));
            Console.WriteLine("Firma: " + Figure(await rlc_API.DashboardData.FindCompany(new FindCompanyRequestModel { IdentificationNumber = 12345678 }),
                l => string.Join("; ", l.Select(c => $"{c.Name}, {c.City}: {c.SendCount} záznamov od {c.MinDate:yyyy-MM-dd HH:mm:ss} do {c.LastDate:yyyy-MM-dd HH:mm:ss}"))));
            Console.WriteLine("Zariadenia: " + Figure(await rlc_API.DashboardData.DevicesDetail(), Sums));
            Console.WriteLine("Verzie: " + Figure(await rlc_API.DashboardData.Versions(), Sums));

            #endregion

            return 0;
        }

        /// <summary>
        /// The figure, or the failure's message.
        /// </summary>
        private static string Figure<T>(ResultModel<T> u_Result, Func<T, string> u_Text) =>
            u_Result.ExaException.Result ? u_Text(u_Result.data) : u_Result.ExaException.Message;

        /// <summary>
        /// Formats each group as "ValueStr: Summary", so items ("A", 2) and ("B", 1) give "A: 2, B:
        /// 1", and an empty list gives an empty string.
        /// </summary>
        private static string Sums(List<TelemetryItemsSumModel> u_Sums) => string.Join(", ", u_Sums.Select(s => $"{s.ValueStr}: {s.Summary}"));
    }
}
