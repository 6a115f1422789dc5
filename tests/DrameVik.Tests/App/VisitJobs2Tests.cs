using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace DrameVik.Tests.App
{
    [Collection("App")]
    public class VisitJobs2Tests
    {
        // GPS rule de303d0c = 1: the app follows the device's position after its start and the sync uploads the points.
        [Fact]
        public void GpsPointGoesUpWithTheSync()
        {
            var s = AppSession.NewDevice();
            s.Server.Save("SystemRulesArray", new JObject { ["SystemRuleId"] = "de303d0c-6320-410b-bf8a-fd5883e95c88", ["Value"] = 1 });
            s.SignIn(AppSession.Email);
            s.Restart();
            s.Login(AppSession.User, AppSession.Password);
            s.Phone.Do("gps 19.4326 -99.1332");
            s.Tap("[Sincronizar]");

            var point = s.Server.Table("GpsInfo").Single();
            Assert.Equal(19.4326, (double)point["Latitude"]);
            Assert.Equal(101, (int)point["TerritoryId"]);
        }
    
        // A planned visit of two days ago turned virtual: published to the functions stand-in, whose report says the
        // call (start + 24 h) is over, so the completion form opens; saved, it goes up as EKVR to EventVirtual/Postvc.
        [Fact]
        public void VirtualCallIsPublishedReadBackAndCompleted()
        {
            var s = AppSession.NewDevice();
            var day = new DateTimeOffset(DateTime.Today.AddDays(-2).AddHours(10));
            s.Server.Save("EventeArray", JObject.FromObject(new { EventId = "E-VC", CustomerId = "C-DCTR-001", AddressId = "A-001", EmployeeId = 1001, TerritoryId = 101,
                TerritoryId2 = 101, EventType = "VP", PlannedDate = day, UtcPlannedDate = day, Status = "PEND", PromotionSpecialty = "CARD", EventValue = 1, Uploaded = true }));
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            // The visit's link, as the phone hands it to the app.
            Device.BeginInvokeOnMainThread(() => ((DrameVik.App)Application.Current).OnAppLinkReceived("E-VC", true));
            s.Phone.Do("");
            s.Tap("VC.png");
            Assert.Contains("se envió correctamente", s.Phone.Do("answer 1"));
            s.Tap("[Guardar]");
            Assert.Contains("se registró correctamente", s.Phone.Do("answer 1"));
            s.Tap("[Sincronizar]");

            var visit = s.Server.Table("EventeArray").Single(e => (string)e["EventId"] == "E-VC");
            Assert.Equal("DONE", (string)visit["Status"]);
            Assert.Equal("VCP-1", (string)s.Server.Table("EventVirtualCallDetail").Single()["PromotionalVirtualCallPlanId"]);
        }
    }
}
