/*
 * Starts the CRM server on a free loopback port for each test instance and stops it in Dispose, so
 * every test begins from the seeded data. Post sends a JSON body to a sync route, requires HTTP
 * 200 and parses the reply. One test checks that a pull with a since time returns only what was
 * posted after it. The other checks that a full pull is narrowed to one territory's user,
 * customers and territory.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.CrmServer
{
    // The sync rules of the CRM server stand-in that the app's SyncDataToServer relies on.
    public class SyncRoutesTests : IDisposable
    {
        private readonly Microsoft.AspNetCore.Builder.WebApplication _app = global::CrmServer.Server.Start("http://127.0.0.1:0");
        private readonly HttpClient _http = new HttpClient();

        private JObject Post(string path, object body)
        {
            var response = _http.PostAsync(_app.Urls.First() + "/KangarooSync3/api/" + path,
                new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json")).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void PullSinceLastSyncAnswersOnlyWhatChangedAfterIt()
        {
            var full = Post("Sync/PullSync", new { Territory = 101 });
            // Taken after the full pull and before the post, so the posted event is the only
            // change later than it.
            var since = DateTimeOffset.Now;
            var evnt = (JObject)full["EventeArray"].First(e => (string)e["EventId"] == "E-002");
            evnt["Status"] = "DONE";

            // The sync log entry is sent as not uploaded with no date, so the echo's changed
            // fields prove the server set them.
            var echo = Post("Events/PostEvent", new { EventInfo = evnt, SyncLogEntry = new { EntityLogId = "L-9", IsUploaded = false, UploadedDate = (DateTimeOffset?)null } });
            var delta = Post("Sync/PullSync", new { Territory = 101, Since = since.ToString(), SinceDateTime = since });

            Assert.True((bool)echo["SyncLogEntry"]["IsUploaded"]);
            Assert.Equal("L-9", (string)echo["SyncLogEntry"]["EntityLogId"]);
            Assert.NotEqual(JTokenType.Null, echo["SyncLogEntry"]["UploadedDate"].Type);
            Assert.Equal(new[] { "E-002" }, delta["EventeArray"].Select(e => (string)e["EventId"]));
            Assert.Equal("DONE", (string)delta["EventeArray"][0]["Status"]);
            // Customers are absent from the delta because none changed after the since time.
            Assert.Null(delta["CustomerArray"]);
        }

        // The app signs in against the first stored user and reads a single territory.
        [Fact]
        public void PullAnswersOnlyTheTerritorysUserAndCustomers()
        {
            var full = Post("Sync/PullSync", new { Territory = 101 });

            Assert.Equal(new[] { "alopez" }, full["SystemUsersArray"].Select(u => (string)u["LoginUserName"]));
            // C-DCTR-900 is a customer that must not appear in territory 101's pull.
            Assert.DoesNotContain(full["CustomerArray"], c => (string)c["CustomerId"] == "C-DCTR-900");
            Assert.Equal(new[] { 101 }, full["TerritoryArray"].Select(t => (int)t["TerritoryId"]));
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
        }
    }
}
