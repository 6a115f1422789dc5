using Xunit;

namespace DrameVik.Tests.App
{
    // The visit jobs, typed as a user would after login, on the seeded plan (issue 11).
    [Collection("App")]
    public class VisitJobsTests
    {
        // Visits home: today's counters; tapping a customer type opens its visits of the cycle.
        [Fact]
        public void HomeOpensTheVisitsOfACustomerType()
        {
            var s = AppSession.LoggedIn();
            Assert.Contains("Pendientes 3", s.Screen);
            s.Tap("> Médicos");
            Assert.Contains("Juan Pérez", s.Screen);
            Assert.Contains("FP: ", s.Screen);
        }

        // Visit list: the search by name, then the advanced filter's not-visited switch.
        [Fact]
        public void ListSearchesAndFilters()
        {
            var s = AppSession.LoggedIn();
            s.Tap("> Médicos");
            s.Type("Buscar:", "Maria");
            s.Phone.Do("tap " + (s.Line("Buscar:") + 1));
            Assert.DoesNotContain("Juan Pérez", s.Screen);
            s.Type("Buscar:", "");
            s.Tap("(filterorange.png)");
            s.Tap("> Tipo de Visita");
            s.Phone.Do("tap " + (s.Line("No visitadas") + 1));
            s.Tap("[Aplicar]");
            Assert.Equal("1", s.Phone.Lines[s.Line("Total:")].Substring(4));
            Assert.Contains("N.Vis", s.Screen);
        }
    }
}
