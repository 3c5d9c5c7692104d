// Stands in for the ELMELIA telemetry service, which can't be had: an in-memory ASP.NET Core app on
// loopback that keeps the crash-analytics records it receives and computes every answer from them.
// Sign-in is not rebuilt: a Bearer token is taken as it is.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Solletia.ELMELIA.TelemetryClient.APIModels.Company;
using Solletia.ELMELIA.TelemetryClient.APIModels.CrashAnalytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ELMELIATelemetryServer
{
    /// <summary>
    /// Serves each telemetry route from one in-memory list that all handlers share, guarded by a
    /// lock inside Answer. Every success is wrapped as { result = true, description, data }, and
    /// every unreadable or rejected body gets { result = false, description }. Records count as
    /// belonging to a company only when their CompanyDBGUID parses as a GUID, and the send endpoint
    /// answers with the store's new record count.
    /// </summary>
    public static class TelemetryServer
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Builds the app with its own empty store; the address comes from --urls.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplication app = WebApplication.CreateBuilder(args).Build();
            List<CrashAnalyticsAPIModel> lc_Records = new();

            // Computes under the store's lock; the computation must materialize its lists.
            IResult Answer(Func<object> u_Compute)
            {
                lock (lc_Records) return Results.Json(new { result = true, description = "", data = u_Compute() });
            }

            app.MapPost("v1/crashAnalyticsData/crashAnalyticsSend", async (HttpRequest u_Request) =>
            {
                CrashAnalyticsSendRequestAPIModel rlc_Request = await Read<CrashAnalyticsSendRequestAPIModel>(u_Request);
                if (rlc_Request?.CrashAnalytics == null) return Fail("Záznam analytických dát chýba.");
                return Answer(() => { lc_Records.Add(rlc_Request.CrashAnalytics); return lc_Records.Count.ToString(); });
            });

            app.MapPost("v1/crashAnalyticsData/crashAnalyticsLoad", async (HttpRequest u_Request) =>
            {
                CrashAnalyticsLoadRequestAPIModel f = await Read<CrashAnalyticsLoadRequestAPIModel>(u_Request);
                if (f == null) return Fail("Filter záznamov chýba.");
                return Answer(() => lc_Records.Where(r =>
                    Matches(f.CompanyDBGUID, r.CompanyDBGUID) && Matches(f.IdentificationNumber, r.IdentificationNumber) &&
                    Matches(f.Name, r.Name) && Matches(f.AppName, r.AppName) && Matches(f.DeviceId, r.DeviceID) &&
                    Matches(f.Message, r.Message) && r.TelemetryDate >= f.DateTime).ToList());
            });

            app.MapPost("v1/telemetryData/findCompany", async (HttpRequest u_Request) =>
            {
                FindCompanyRequestAPIModel f = await Read<FindCompanyRequestAPIModel>(u_Request);
                if (f == null) return Fail("Kritériá hľadania chýbajú.");
                return Answer(() => lc_Records.Where(r => Company(r) != null).GroupBy(r => Company(r).Value).Select(g =>
                {
                    CrashAnalyticsAPIModel wrk_Last = g.OrderBy(r => r.TelemetryDate).Last();
                    return new
                    {
                        MinDate = g.Min(r => r.TelemetryDate), LastDate = wrk_Last.TelemetryDate, SendCount = g.Count(),
                        CompanyDBGUID = g.Key.ToByteArray(), wrk_Last.IdentificationNumber, wrk_Last.Name, wrk_Last.City, wrk_Last.BranchName
                    };
                }).Where(c => (f.IdentificationNumber == 0 || (int.TryParse(c.IdentificationNumber, out int n) && n == f.IdentificationNumber))
                    && (string.IsNullOrEmpty(f.Name) || (c.Name ?? "").Contains(f.Name, StringComparison.OrdinalIgnoreCase))).ToList());
            });

            app.MapPost("v1/telemetryData/companyDetail", async (HttpRequest u_Request) =>
            {
                CompanyDetailRequestAPIModel f = await Read<CompanyDetailRequestAPIModel>(u_Request);
                if (f == null) return Fail("Identifikátor firmy chýba.");
                return Answer(() => new
                {
                    CompanyProperties = lc_Records.Where(r => Company(r) == f.CompanyDBGUID)
                        .Select(r => new { r.TelemetryDate, r.TelemetryType, r.ValueStr, r.ValueNum }).ToList()
                });
            });

            app.MapGet("v1/telemetryData/companyCount", () => Answer(() => lc_Records.Select(Company).Where(g => g != null).Distinct().Count()));
            app.MapGet("v1/telemetryData/computersCount", () => Answer(() => lc_Records.Select(r => r.DeviceID).Where(d => !string.IsNullOrEmpty(d)).Distinct().Count()));

            // For each of the last DaysCount days, the companies whose records match u_OnDay.
            async Task<IResult> ByDays(HttpRequest u_Request, Func<DateTime, DateTime, bool> u_OnDay)
            {
                CompanyCountByDaysRequestAPIModel f = await Read<CompanyCountByDaysRequestAPIModel>(u_Request);
                if (f == null || f.DaysCount < 1) return Fail("Počet dní musí byť aspoň 1.");
                return Answer(() => Enumerable.Range(1 - f.DaysCount, f.DaysCount).Select(i => DateTime.Today.AddDays(i)).Select(d => new
                {
                    HeaderDate = d,
                    CompanyCount = lc_Records.Where(r => u_OnDay(r.TelemetryDate.Date, d)).Select(Company).Where(g => g != null).Distinct().Count()
                }).ToList());
            }
            app.MapPost("v1/telemetryData/companyCountByDays", (HttpRequest u_Request) => ByDays(u_Request, (r, d) => r == d));
            app.MapPost("v1/telemetryData/companyTotalCountByDays", (HttpRequest u_Request) => ByDays(u_Request, (r, d) => r <= d));

            app.MapGet("v1/telemetryData/companyComputersCount", () => Answer(() => lc_Records
                .Where(r => !string.IsNullOrEmpty(r.IdentificationNumber)).GroupBy(r => r.IdentificationNumber).Select(g => new
                {
                    IdentificationNumber = g.Key,
                    CompanyName = g.OrderBy(r => r.TelemetryDate).Last().Name,
                    ComputerCount = g.Select(r => r.DeviceID).Where(d => !string.IsNullOrEmpty(d)).Distinct().Count(),
                    DBGUIDCount = g.Select(Company).Where(c => c != null).Distinct().Count()
                }).ToList()));

            // Records counted per the key's text.
            object Sum(Func<CrashAnalyticsAPIModel, string> u_Key) => lc_Records.GroupBy(r => u_Key(r) ?? "")
                .Select(g => new { ValueGroupBy = g.Key, ValueStr = g.Key, Summary = g.Count() }).ToList();
            app.MapGet("v1/telemetryData/devicesDetail", () => Answer(() => Sum(r => r.DeviceOS)));
            app.MapGet("v1/telemetryData/webServiceSummary", () => Answer(() => Sum(r => r.APIVersion)));
            app.MapGet("v1/telemetryData/companyVersions", () => Answer(() => Sum(r => $"{r.AppName} {r.Version}")));

            return app;
        }

        private static IResult Fail(string u_Description) => Results.Json(new { result = false, description = u_Description });

        /// <summary>
        /// The body as T, or null when it isn't such JSON.
        /// </summary>
        private static async Task<T> Read<T>(HttpRequest u_Request) where T : class
        {
            try { return await u_Request.ReadFromJsonAsync<T>(); }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// A filter field that is not set matches every record.
        /// </summary>
        private static bool Matches(string u_Filter, string u_Value) => string.IsNullOrEmpty(u_Filter) || u_Filter == u_Value;

        /// <summary>
        /// The company of a record: its CompanyDBGUID, when that is a GUID.
        /// </summary>
        private static Guid? Company(CrashAnalyticsAPIModel u_Record) => Guid.TryParse(u_Record.CompanyDBGUID, out Guid wrk_Guid) ? wrk_Guid : null;
    }
}
