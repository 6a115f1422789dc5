using System.Linq;
using Newtonsoft.Json.Linq;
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
    }
}
