using System.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // The visit jobs, typed as a user would after login, on the seeded plan.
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
    
        // Preview and register a planned visit: check-in, the planned product, save; the sync uploads it as done.
        [Fact]
        public void PlannedVisitIsRegisteredAndUploaded()
        {
            var s = AppSession.LoggedIn();
            s.Tap("> Médicos");
            s.Tap("> Juan Pérez");
            Assert.Contains("Cardiovex 10 mg", s.Screen);
            s.Tap("[Check-In]");
            s.Tap("[Guardar]");
            Assert.Contains("registró correctamente", s.Phone.Do("answer Si"));
            Assert.Contains("Regis. 1", s.Tap("[Sincronizar]"));
            var visit = s.Server.Table("EventeArray").Single(e => (string)e["EventId"] == "E-001");
            Assert.Equal("DONE", (string)visit["Status"]);
            Assert.Contains(s.Server.Table("EventProductArray"), p => (string)p["EventId"] == "E-001");
        }
    
        // Not visited: the reason chosen on the preview's not-visited button; the sync uploads it.
        [Fact]
        public void NotVisitedReasonIsUploaded()
        {
            var s = AppSession.LoggedIn();
            s.Tap("> Médicos");
            s.Tap("> María Hernández");
            s.Tap("> nvis.png");
            s.Pick("Comentario No Visitado:", "Consultorio cerrado");
            Assert.Contains("Escribe un comentario", s.Tap("[Guardar]"));
            s.Type("Escriba su nota aquí:", "Cerrado por remodelación");
            Assert.Contains("registró como no realizada", s.Tap("[Guardar]"));
            s.Tap("[Sincronizar]");
            var visit = s.Server.Table("EventeArray").Single(e => (string)e["EventId"] == "E-002");
            Assert.Equal("NVIS", (string)visit["Status"]);
            Assert.Equal("CERR", (string)visit["NotRegisterReason"]);
        }

        // Last inventory: the pharmacy's preview lists what its last visit counted.
        [Fact]
        public void PreviewShowsTheLastInventory()
        {
            var s = AppSession.LoggedIn();
            s.Tap("> Farmacia");
            s.Tap("> Farmacia San Pablo");
            s.Tap("[Último inventario]");
            Assert.Equal("8", s.Phone.Lines[s.Line("CVX10C") + 1].Substring(4));
        }
    }
}
