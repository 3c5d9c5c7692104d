/*
 * Builds a LogEngine over a fresh data folder, as a caller does, and checks the rows its
 * CrashAnalyticsController keeps: what LogAnalytics and SaveAnalytics queue, what
 * GetDataForWebService returns, and that DeleteAnalytics empties the queue. The data folder comes
 * from XDG_DATA_HOME, a process-wide variable, and xUnit runs the tests of one collection, here
 * LocalApplicationData, one at a time.
 */
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics.AppEngine;
using Solletia.CrashAnalytics.Database.Controllers;
using Solletia.CrashAnalytics.Models;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Solletia.Tests
{
    /// <summary>
    /// 001's jobs through LogEngine as a caller builds it, over a database in a temporary folder.
    /// </summary>
    [Collection("LocalApplicationData")]
    public class CrashAnalyticsTests
    {
        /// <summary>
        /// Each engine gets its own new folder, set before the engine is built, so every test
        /// starts with an empty table.
        /// </summary>
        private static LogEngine NewEngine(AnalyticsArgs u_Args)
        {
            string wrk_Folder = Path.Combine(Path.GetTempPath(), "crashanalytics-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(wrk_Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", wrk_Folder);
            return new LogEngine(u_Args);
        }

        private static AnalyticsArgs Args(string u_CompanyDBGUID = null) =>
            new AnalyticsArgs { CompanyDBGUID = u_CompanyDBGUID, Name = "Firma", AppName = "rennorix", Version = "1.0", DeviceID = "dev-1" };

        /// <summary>
        /// GetDataForWebService fills the list through ref and returns the outcome; with nothing
        /// queued the list stays null and Result is false.
        /// </summary>
        private static List<CrashAnalyticsSendData> Queue(CrashAnalyticsController u_Controller, out ExaException u_Result)
        {
            List<CrashAnalyticsSendData> rlc_List = null;
            u_Result = u_Controller.GetDataForWebService(ref rlc_List);
            return rlc_List;
        }

        [Fact]
        public void LogAnalytics_QueuesTheExceptionWithItsContext()
        {
            LogEngine rlc_Engine = NewEngine(Args());

            rlc_Engine.LogAnalytics(new InvalidOperationException("boom"), "Chyba", LogEngine.enm_LogTraceEventNumber.Application);

            CrashAnalyticsModel rlc_Row = Assert.Single(Queue(rlc_Engine.Connector.CrashAnalyticsController, out ExaException rlc_Result)).CrashAnalytics;
            Assert.True(rlc_Result.Result);
            // An Application event is stored as telemetry type 4, with the given text as Message
            // and the exception's type and message in MessageFull; AppName and DeviceID come from
            // the AnalyticsArgs.
            Assert.Equal(4, rlc_Row.TelemetryType);
            Assert.Equal("Chyba", rlc_Row.Message);
            Assert.Contains("InvalidOperationException: boom", rlc_Row.MessageFull);
            Assert.Equal("rennorix", rlc_Row.AppName);
            Assert.Equal("dev-1", rlc_Row.DeviceID);
            // The engine just built is the one that LogEngine.AnalyticsEngine returns.
            Assert.Same(rlc_Engine, LogEngine.AnalyticsEngine);
        }

        [Fact]
        public void SaveAnalytics_StoresTheCompanyGuidAsSixteenBytes()
        {
            Guid wrk_Guid = Guid.NewGuid();
            CrashAnalyticsController rlc_Controller = NewEngine(Args(wrk_Guid.ToString())).Connector.CrashAnalyticsController;

            ExaException rlc_Saved = rlc_Controller.SaveAnalytics(new CrashAnalyticsEventInfo { TelemetryType = 1, Message = "m", MessageFull = "full", ValueStr = "v", ValueNum = 2.5m });

            Assert.True(rlc_Saved.Result);
            CrashAnalyticsModel rlc_Row = Assert.Single(Queue(rlc_Controller, out _)).CrashAnalytics;
            // The company GUID string is stored as the sixteen bytes of Guid.ToByteArray, and Name
            // comes from the AnalyticsArgs, here Firma.
            Assert.Equal(wrk_Guid.ToByteArray(), rlc_Row.CompanyDBGUIDBytes);
            Assert.Equal(("v", 2.5m, "Firma"), (rlc_Row.ValueStr, rlc_Row.ValueNum, rlc_Row.Name));
        }

        [Fact]
        public void DeleteAnalytics_EmptiesTheQueueOnceEachRecordIsSent()
        {
            CrashAnalyticsController rlc_Controller = NewEngine(Args()).Connector.CrashAnalyticsController;
            Assert.True(rlc_Controller.CrashAnalyticsTableIsEmpty());
            rlc_Controller.SaveAnalytics(new CrashAnalyticsEventInfo { Message = "a", MessageFull = "a" });
            rlc_Controller.SaveAnalytics(new CrashAnalyticsEventInfo { Message = "b", MessageFull = "b" });
            Assert.False(rlc_Controller.CrashAnalyticsTableIsEmpty());

            foreach (CrashAnalyticsSendData rli_Data in Queue(rlc_Controller, out _))
            {
                Assert.True(rlc_Controller.DeleteAnalytics(rli_Data.CrashAnalytics.Id).Result);
            }

            // Once every row is deleted the table is empty, and reading the queue fails with a
            // message that no records were found.
            Assert.True(rlc_Controller.CrashAnalyticsTableIsEmpty());
            Assert.Null(Queue(rlc_Controller, out ExaException rlc_Result));
            Assert.False(rlc_Result.Result);
            Assert.Contains("Záznamy pre odoslanie neboli nájdené", rlc_Result.Message);
        }

        /// <summary>
        /// An empty Message or a null MessageFull is rejected; EndsWith allows text ahead of the
        /// error in the failure message.
        /// </summary>
        [Theory]
        [InlineData("", "full", "Chýba popis chyby.")]
        [InlineData("m", null, "Chýba detailný popis chyby.")]
        public void SaveAnalytics_RejectsAnEventWithoutMessages(string u_Message, string u_MessageFull, string u_Error)
        {
            CrashAnalyticsController rlc_Controller = NewEngine(Args()).Connector.CrashAnalyticsController;

            ExaException rlc_Result = rlc_Controller.SaveAnalytics(new CrashAnalyticsEventInfo { Message = u_Message, MessageFull = u_MessageFull });

            Assert.False(rlc_Result.Result);
            Assert.EndsWith(u_Error, rlc_Result.Message);
            Assert.True(rlc_Controller.CrashAnalyticsTableIsEmpty());
        }

        [Fact]
        public void SaveAnalytics_FailsWithoutAnalyticsArgs()
        {
            LogEngine rlc_Engine = NewEngine(null);

            // Without AnalyticsArgs, LogAnalytics returns without throwing but stores nothing, and
            // a direct SaveAnalytics fails.
            rlc_Engine.LogAnalytics(new Exception("x"), "x", LogEngine.enm_LogTraceEventNumber.Error);

            Assert.False(rlc_Engine.Connector.CrashAnalyticsController.SaveAnalytics(new CrashAnalyticsEventInfo { Message = "m", MessageFull = "f" }).Result);
            Assert.True(rlc_Engine.Connector.CrashAnalyticsController.CrashAnalyticsTableIsEmpty());
        }

        [Fact]
        public void SaveAnalytics_KeepsTheRowWithoutCompanyBytesWhenTheGuidIsNotAGuid()
        {
            CrashAnalyticsController rlc_Controller = NewEngine(Args("not-a-guid")).Connector.CrashAnalyticsController;

            // A company value that is not a GUID does not stop the save; the row is kept with
            // CompanyDBGUIDBytes null.
            Assert.True(rlc_Controller.SaveAnalytics(new CrashAnalyticsEventInfo { Message = "m", MessageFull = "f" }).Result);

            Assert.Null(Assert.Single(Queue(rlc_Controller, out _)).CrashAnalytics.CompanyDBGUIDBytes);
        }
    }
}
