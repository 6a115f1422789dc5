using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // GPS on resume, links, statistics, reloads on return and picker texts, typed as the user would.
    [Collection("App")]
    public class ModuleJobs2Tests
    {
        // Rule f2cbc358 = 1: with the device's location off, resuming asks for a new login, and the login refuses until it is on.
        [Fact]
        public void ResumeWithLocationOffAsksToLogInAgainUntilItIsOn()
        {
            var s = AppSession.LoggedIn();
            s.Server.Save("SystemRulesArray", new JObject { ["SystemRuleId"] = "f2cbc358-a12f-4c97-915a-1af7bccfe965", ["Value"] = 1 });
            s.Tap("[Sincronizar]");
            s.Phone.Do("gps off");
            s.Phone.Do("sleep");
            Assert.Contains("Es necesario que habilite la Geolocalización", s.Phone.Do("resume"));
            Assert.Contains("Activa la ubicación del dispositivo", s.Login(AppSession.User, AppSession.Password));
            s.Phone.Do("gps on");
            s.Tap("[Entrar]");
            Assert.True(s.Phone.Find("<Visitas>") > 0, s.Screen);
        }

        // The visit preview's Links action (EVNT LINKS) lists the sales force's links and opens the one tapped.
        [Fact]
        public void LinksFromTheVisitPreviewOpenTheTappedAddress()
        {
            var s = AppSession.LoggedIn();
            s.Tap("Médicos |");
            s.Tap("Juan Pérez");
            s.Tap("Links.png");
            Assert.Contains("[Abrir] https://vademecum.dramevik.example/", s.Tap("Vademécum DrameVik"));
        }

        // The sync stores the server's statistics, so they show on the first visit.
        [Fact]
        public void StatisticsFetchedByTheSyncShowOnTheFirstVisit()
        {
            var s = AppSession.LoggedIn();
            s.Tap("[Sincronizar]");
            s.Tap("<Más>");
            string screen = s.Tap("Reportes & Estadísticas");
            Assert.Contains("Registrados: DCTR 1, PHAR 0", screen);
            Assert.Contains("Activos: A 3, B 3", screen);
        }

        // A picker bound to objects shows the picked item's display text.
        [Fact]
        public void PickedActivityTypeShowsItsName()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Fuera de Ruta");
            s.Tap("(NewCustomer3.png)");
            s.Pick("Tipo:", "Capacitación");
            Assert.Contains("Tipo: Capacitación (", s.Screen);
        }
    }
}
