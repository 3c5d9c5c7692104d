/*
 * Exercises the telemetry client end to end over real HTTP. Each test starts a fresh server on an
 * OS-chosen loopback port, then builds a client from a named HttpClient registered in a service
 * collection. Most tests first seed three crash reports through the client's own send call. They
 * then check the dashboard queries' counts, groupings and dates against those three rows. The
 * seeded dates are offsets from today at 10:00, so the expectations hold on whatever day the tests
 * run. The raw Post, Get and Delete calls and a refused connection are checked for how HTTP
 * outcomes become result objects.
 */
using ELMELIATelemetryServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Solletia.ELMELIA.TelemetryClient;
using Solletia.ELMELIA.TelemetryClient.APIModels;
using Solletia.ELMELIA.TelemetryClient.Models;
using Solletia.ELMELIA.TelemetryClient.Models.Company;
using Solletia.ELMELIA.TelemetryClient.Models.CrashAnalytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Solletia.Tests
{
    /// <summary>
    /// 002's jobs through ELMELIATelemetryAPIClient as a caller builds it with a factory, against the
    /// service stand-in started on a free loopback port for each test.
    /// </summary>
    public class TelemetryClientTests : IAsyncLifetime
    {
        private const string CONST_SEND = "v1/crashAnalyticsData/crashAnalyticsSend";
        private static readonly Guid CONST_ALFA = new("3f2504e0-4f89-11d3-9a0c-0305e82c3301");
        private static readonly Guid CONST_BETA = new("9b1deb4d-3b7d-4bad-9bdd-2b0d7b3dcb6d");
        /// <summary>
        /// Fixed at 10:00 today so every seeded timestamp sits inside a calendar day. Day-level
        /// queries are compared against DateTime.Today, and exact-date checks against this value.
        /// </summary>
        private static readonly DateTime lc_Today = DateTime.Today.AddHours(10);

        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own server started in
        /// InitializeAsync and disposed in DisposeAsync.
        /// </summary>
        private WebApplication lc_Server;
        private ELMELIATelemetryAPIClient lc_Client;

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS pick an unused port instead of a fixed one that could already be
            // taken, and the Warning log level keeps request logging out of test output.
            lc_Server = TelemetryServer.Build(["--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning"]);
            await lc_Server.StartAsync();
            // Urls is read only after StartAsync, when it holds the address actually bound rather
            // than the port-0 request.
            lc_Client = NewClient(lc_Server.Urls.First());
        }

        public async Task DisposeAsync() => await lc_Server.DisposeAsync();

        private static ELMELIATelemetryAPIClient NewClient(string u_Url)
        {
            ServiceCollection rlc_Services = new();
            // The trailing slash keeps the base path, so relative paths such as v1/... are
            // appended to it rather than replacing its last segment.
            rlc_Services.AddHttpClient(ELMELIATelemetryAPIClient.CONST_HTTP_CLIENT_NAME, c => c.BaseAddress = new Uri(u_Url + "/"));
            // NewClient is static and takes the address so the no-listener test can build a second
            // client aimed at a port with no server.
            return new ELMELIATelemetryAPIClient(rlc_Services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>());
        }

        /// <summary>
        /// Every field other than the arguments is fixed: AppName rennorix and APIVersion v1 feed
        /// the Versions and WebServicesSummary groupings, MessageFull is the message with a
        /// System.Exception prefix, and ByteData 1,2,3 is checked for a round trip by the load
        /// test.
        /// </summary>
        private async Task<ResultModel<string>> Send(Guid u_Company, string u_Number, string u_Name, string u_Device, string u_OS, string u_Version, DateTime u_Date, string u_Message) =>
            await lc_Client.API.CrashAnalytics.CrashAnalyticsSend(new CrashAnalyticsSendRequestModel
            {
                CrashAnalytics = new CrashAnalyticsModel
                {
                    CompanyDBGUID = u_Company.ToString(), IdentificationNumber = u_Number, Name = u_Name, AppName = "rennorix", Version = u_Version,
                    APIVersion = "v1", DeviceID = u_Device, DeviceOS = u_OS, TelemetryDate = u_Date, TelemetryType = 1,
                    Message = u_Message, MessageFull = "System.Exception: " + u_Message, ByteData = [1, 2, 3]
                }
            });

        /// <summary>
        /// Alfa: yesterday from d1 and today from d2; Beta: two days ago from d3.
        /// </summary>
        private async Task Seed()
        {
            // Each send is asserted so a failed insert surfaces here rather than as a wrong count
            // later. Alfa gets two devices on two OS versions and Beta one, giving the 2 companies
            // and 3 devices the later tests expect.
            Assert.True((await Send(CONST_ALFA, "12345678", "Alfa s.r.o.", "d1", "Android 13", "1.0", lc_Today.AddDays(-1), "Chyba 1")).ExaException.Result);
            Assert.True((await Send(CONST_ALFA, "12345678", "Alfa s.r.o.", "d2", "Android 14", "1.1", lc_Today, "Chyba 2")).ExaException.Result);
            Assert.True((await Send(CONST_BETA, "87654321", "Beta a.s.", "d3", "Android 14", "1.1", lc_Today.AddDays(-2), "Chyba 3")).ExaException.Result);
        }

        [Fact]
        public async Task CrashAnalyticsSend_StoresTheReport()
        {
            ResultModel<string> rlc_Result = await Send(CONST_ALFA, "12345678", "Alfa s.r.o.", "d1", "Android 13", "1.0", lc_Today, "Chyba 1");

            Assert.True(rlc_Result.ExaException.Result);
            // The test expects the string "1" as data for a successful send; the raw Post test
            // expects the same.
            Assert.Equal("1", rlc_Result.data);
        }

        [Fact]
        public async Task CrashAnalyticsLoad_ReturnsTheReportsMatchingTheFilter()
        {
            await Seed();

            // The filter is Alfa's GUID as a string plus today's midnight. Only d2's row (today at
            // 10:00) is expected back, so yesterday's Alfa row and Beta's row must both be
            // excluded.
            ResultModel<List<CrashAnalyticsModel>> rlc_Result = await lc_Client.API.CrashAnalytics.CrashAnalyticsLoad(
                new CrashAnalyticsLoadRequestModel { CompanyDBGUID = CONST_ALFA.ToString(), DateTime = DateTime.Today });

            Assert.True(rlc_Result.ExaException.Result);
            CrashAnalyticsModel rlc_Row = Assert.Single(rlc_Result.data);
            Assert.Equal(("Chyba 2", "System.Exception: Chyba 2", "d2", "1.1", lc_Today), (rlc_Row.Message, rlc_Row.MessageFull, rlc_Row.DeviceID, rlc_Row.Version, rlc_Row.TelemetryDate));
            Assert.Equal(new byte[] { 1, 2, 3 }, rlc_Row.ByteData);
        }

        [Fact]
        public async Task FindCompany_SummarizesTheCompanysRecords()
        {
            await Seed();

            // The identification number is an int here though it is sent as a string. The
            // lowercase fragment "alfa" is expected to match "Alfa s.r.o.".
            ResultModel<List<CompanyModel>> rlc_Result = await lc_Client.API.DashboardData.FindCompany(new FindCompanyRequestModel { IdentificationNumber = 12345678, Name = "alfa" });

            Assert.True(rlc_Result.ExaException.Result);
            CompanyModel rlc_Company = Assert.Single(rlc_Result.data);
            // The company GUID comes back as raw bytes and is compared in Guid.ToByteArray's byte
            // order.
            Assert.Equal(CONST_ALFA.ToByteArray(), rlc_Company.CompanyDBGUID);
            // SendCount 2 and the min and last dates come from Alfa's two rows: yesterday at 10:00
            // and today at 10:00.
            Assert.Equal(("Alfa s.r.o.", 2, lc_Today.AddDays(-1), lc_Today), (rlc_Company.Name, rlc_Company.SendCount, rlc_Company.MinDate, rlc_Company.LastDate));
        }

        [Fact]
        public async Task CompanyDetail_ListsTheCompanysRecords()
        {
            await Seed();

            ResultModel<CompanyDetailModel> rlc_Result = await lc_Client.API.DashboardData.CompanyDetail(new CompanyDetailRequestModel { CompanyDBGUID = CONST_ALFA });

            Assert.True(rlc_Result.ExaException.Result);
            // Assert.Equal on sequences is order-sensitive, so this expects Alfa's rows oldest
            // first.
            Assert.Equal([lc_Today.AddDays(-1), lc_Today], rlc_Result.data.CompanyProperties.Select(p => p.TelemetryDate));
            Assert.All(rlc_Result.data.CompanyProperties, p => Assert.Equal(1, p.TelemetryType));
        }

        [Fact]
        public async Task CompanyAndComputersCount_CountDistinctCompaniesAndDevices()
        {
            await Seed();

            Assert.Equal(2, (await lc_Client.API.DashboardData.CompanyCount()).data);
            Assert.Equal(3, (await lc_Client.API.DashboardData.ComputersCount()).data);
        }

        [Fact]
        public async Task CountsByDays_CountCompaniesOnAndUpToEachDay()
        {
            await Seed();

            // With a window of 2 days, Beta's row from two days ago falls outside the per-day
            // counts but still counts toward the running totals.
            ResultModel<List<CompanyCountByDaysModel>> rlc_OnDay = await lc_Client.API.DashboardData.CompanyCountByDays(2);
            ResultModel<List<CompanyCountByDaysModel>> rlc_Total = await lc_Client.API.DashboardData.CompanyTotalCountByDays(2);

            // Header dates are midnight values while rows carry 10:00, so rows are grouped by
            // calendar day: Alfa alone yesterday and again today.
            Assert.Equal([(DateTime.Today.AddDays(-1), 1), (DateTime.Today, 1)], rlc_OnDay.data.Select(d => (d.HeaderDate, d.CompanyCount)));
            // Up to yesterday both Alfa and Beta have sent, and today adds no new company, so both
            // totals are 2.
            Assert.Equal([2, 2], rlc_Total.data.Select(d => d.CompanyCount));
        }

        [Fact]
        public async Task CompanyComputers_CountsDevicesPerCompany()
        {
            await Seed();

            ResultModel<List<CompanyComputersModel>> rlc_Result = await lc_Client.API.DashboardData.CompanyComputers();

            // The test orders the rows itself, so only their contents are checked, not the
            // server's order. Alfa has two devices under one company GUID.
            Assert.Equal([("12345678", "Alfa s.r.o.", 2, 1), ("87654321", "Beta a.s.", 1, 1)],
                rlc_Result.data.Select(c => (c.IdentificationNumber, c.CompanyName, c.ComputerCount, c.DBGUIDCount)).OrderBy(c => c.IdentificationNumber));
        }

        [Fact]
        public async Task Summaries_CountRecordsPerOSApiAndVersion()
        {
            await Seed();

            // Android 14 counts 2 because d2 (Alfa) and d3 (Beta) both report it, so these
            // summaries count rows, not companies.
            Assert.Equal([("Android 13", 1), ("Android 14", 2)], (await lc_Client.API.DashboardData.DevicesDetail()).data.Select(s => (s.ValueGroupBy, s.Summary)).OrderBy(s => s.ValueGroupBy));
            Assert.Equal([("v1", 3)], (await lc_Client.API.DashboardData.WebServicesSummary()).data.Select(s => (s.ValueStr, s.Summary)));
            // Version labels join AppName and Version with a space.
            Assert.Equal([("rennorix 1.0", 1), ("rennorix 1.1", 2)], (await lc_Client.API.DashboardData.Versions()).data.Select(s => (s.ValueGroupBy, s.Summary)).OrderBy(s => s.ValueGroupBy));
        }

        [Fact]
        public async Task RawCalls_TurnAnswersAndHttpFailuresIntoResults()
        {
            // The body is an anonymous object carrying only the two message fields, and a
            // successful send with data "1" is still expected.
            ResultAPIModel<string> rlc_Post = await lc_Client.PostAsync<string>("Odoslanie.", CONST_SEND, new { CrashAnalytics = new { Message = "m", MessageFull = "mf" } });
            // No rows are seeded in this test, so the device count read as an int is 0.
            ResultAPIModel<int> rlc_Get = await lc_Client.GetAsync<int>("Počet.", "v1/telemetryData/computersCount");
            ResultAPIModel<string> rlc_Delete = await lc_Client.DeleteAsync<string>("Vymazanie.", CONST_SEND, new { });

            Assert.Equal((true, "1"), (rlc_Post.result, rlc_Post.data));
            Assert.Equal((true, 0), (rlc_Get.result, rlc_Get.data));
            // A DELETE on the send path is expected to come back as a failed result with the HTTP
            // reason phrase as its description rather than an exception.
            Assert.Equal((false, "Method Not Allowed"), (rlc_Delete.result, rlc_Delete.description));
        }

        [Fact]
        public async Task UnknownPathAndNothingListening_AreFailedResults()
        {
            // Binding port 0 and then stopping the listener yields a local port with nothing
            // listening, so the second client's connection is refused.
            TcpListener rlc_Listener = new(IPAddress.Loopback, 0);
            rlc_Listener.Start();
            int wrk_Port = ((IPEndPoint)rlc_Listener.LocalEndpoint).Port;
            rlc_Listener.Stop();

            ResultAPIModel<string> rlc_Unknown = await lc_Client.PostAsync<string>("Neznáma cesta.", "v1/unknown", new { });
            ResultModel<int> rlc_NoService = await NewClient($"http://127.0.0.1:{wrk_Port}").API.DashboardData.CompanyCount();

            // An unmapped path likewise yields a failed result carrying the reason phrase.
            Assert.Equal((false, "Not Found"), (rlc_Unknown.result, rlc_Unknown.description));
            Assert.False(rlc_NoService.ExaException.Result);
            // The refused connection is expected as a failed result whose message contains this
            // text, not as a thrown exception.
            Assert.Contains("Spojenie sa nepodarilo vytvoriť.", rlc_NoService.ExaException.Message);
        }

        [Fact]
        public async Task NoRecordsOrNoMatch_ZeroCountAndEmptySearchSucceed()
        {
            // Read before Seed, while the fresh server holds no rows; a zero count must still
            // report success.
            ResultModel<int> rlc_Count = await lc_Client.API.DashboardData.CompanyCount();
            await Seed();
            // A name that matches no seeded company must give success with an empty list, not a
            // failure.
            ResultModel<List<CompanyModel>> rlc_Find = await lc_Client.API.DashboardData.FindCompany(new FindCompanyRequestModel { Name = "Gama" });

            Assert.Equal((true, 0), (rlc_Count.ExaException.Result, rlc_Count.data));
            Assert.True(rlc_Find.ExaException.Result);
            Assert.Empty(rlc_Find.data);
        }
    }
}
