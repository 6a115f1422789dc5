using System.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    [Collection("App")]
    public class CustomerJobsTests
    {
        // Customer home: a tile per configured customer type with its count for the chosen status.
        [Fact]
        public void HomeShowsTheCustomerTypeTilesWithTheirCounts()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            Assert.Contains("Médicos | 2 actv.", s.Screen);
            Assert.Contains("Farmacias | 1 actv.", s.Screen);
            s.Tap("[Inactivos]");
            Assert.Contains("Médicos | 0 actv.", s.Screen);
            s.Tap("[Activos]");
            s.Tap("Médicos |");
            Assert.Contains("Juan Pérez", s.Screen);
            Assert.Contains("María Hernández", s.Screen);
        }
    }
}
