using System;
using System.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    [Collection("App")]
    public class CustomerJobs2Tests
    {
        // Customer map: the territory's customers around the device by radius, all of them with "Todos".
        [Fact]
        public void LocationsShowTheCustomersAroundTheDevice()
        {
            var s = AppSession.LoggedIn();
            // The app takes the device's position when it starts, so the phone is restarted at the consultorio.
            s.Phone.Do("gps 19.3867 -99.1763");
            s.Restart();
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("<Clientes>");
            Assert.Contains("[Aviso] Clientes encontrados a 0.5 km : 3", s.Tap("(loc.png)"));
            Assert.Contains("[Aviso] Clientes encontrados: 6", s.Tap("[Todos]"));
            Assert.Contains("* Hospital Ángeles Norte (Categoría:A", s.Screen);
        }

        // Plan calendar: a planned customer dragged to another day and hour is replanned and uploaded.
        [Fact]
        public void PlanCalendarReplansACustomer()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("(plan.png)");
            string today = DateTime.Today.ToString("dd/MM/yyyy");
            s.Type("Juan Pérez", today + " 10:00");
            Assert.Contains("[Aviso] Planeación del cliente actualizada", s.Tap("[Aceptar]"));
            Assert.Contains(today + " 10:00-11:00 Juan Pérez", s.Screen);
            s.Phone.Do("back");
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");

            var plan = s.Server.Table("CustomerCallPlanArray").Single(p => (string)p["CustomerCallPlanId"] == "CP-002");
            Assert.Equal("1000", (string)plan["CallHour"]);
            Assert.Equal(((int)DateTime.Today.DayOfWeek + 6) % 7 + 1, (int)plan["CallDay"]);
        }
        // Juan Pérez's detail, reached as the user does: Clientes, Médicos, his row (on a new logged-in session unless one is given).
        internal static AppSession JuanPerez(AppSession s = null)
        {
            s = s ?? AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("Médicos |");
            s.Tap("> Juan Pérez");
            return s;
        }

        internal static void SyncFromHome(AppSession s)
        {
            while (s.Phone.Find("<Visitas>") == 0)
            {
                s.Phone.Do("back");
            }
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");
        }

        // Relations and influence map: a related pharmacy and a key contact are added, listed and uploaded.
        [Fact]
        public void RelationAndInfluenceMapEntryAreAddedAndUploaded()
        {
            var s = JuanPerez();
            s.Tap("(relAF.png)");
            s.Tap("[Agregar]");
            s.Type(": «", "farmacia");
            s.Tap("[Buscar]");
            s.Tap("C-PHAR-001");
            s.Pick("Tipo de Relación:", "Labora en");
            s.Tap("[Guardar]");
            Assert.Contains("> Farmacias | Farmacia San Pablo", s.Screen);
            s.Phone.Do("swipe " + s.Line("> Farmacias | Farmacia San Pablo") + " right");
            Assert.Contains("¿Deseas editar la relación?", s.Tap("(editCustomer.png)"));
            s.Phone.Do("answer Aceptar");
            Assert.Contains("Tipo de Relación: Labora en", s.Screen);
            s.Tap("[Cancelar]");
            s.Tap("[Red y Vínculos]");
            s.Tap("[Agregar]");
            Assert.Contains("Capture el nombre.", s.Tap("[Guardar]"));
            s.Type(": «", "Carmen Ruiz");
            s.Pick("Puesto:", "Director médico");
            s.Tap("[Guardar]");
            Assert.Contains("> Carmen Ruiz | Director médico", s.Screen);
            s.Phone.Do("back");
            Assert.Contains("Historial de Visitas", s.Tap("(hv.png)"));
            SyncFromHome(s);

            var relation = s.Server.Table("CustomerRelationArray").Single(r => (string)r["ChildCustomerId"] == "C-PHAR-001");
            Assert.Equal("C-DCTR-001", (string)relation["ParentCustomerId"]);
            Assert.Equal("LAB", (string)relation["RelationSubtype"]);
            var contact = s.Server.Table("CustomerPoliticalMapArray").Single();
            Assert.Equal("DIR", (string)contact["Position"]);
        }
        // Promotional census: the consent for e-mail with the privacy notice, signed, reaches the server.
        [Fact]
        public void CensusConsentIsRegisteredWithItsSignature()
        {
            var s = JuanPerez();
            s.Tap("(Censo.png)");
            s.Tap("[Registrar Censo]");
            s.Tap("[ ] Correo electrónico");
            s.Tap("[ ] Aviso de Privacidad");
            s.Tap("[Firma]");
            s.Tap("[Firmar]");
            Assert.Contains("El consentimiento se registró correctamente.", s.Tap("[Guardar]"));
            Assert.Contains("Historial de Visitas", s.Tap("(hv.png)"));

            // The e-mail consent and the accepted privacy notice (AVP) go up as two rows.
            var consents = s.Server.Table("CustomerPromotionalCensusArray");
            Assert.Equal(new[] { "AVP", "MAIL" }, consents.Select(c => (string)c["ContactType"]).OrderBy(c => c));
            Assert.All(consents, c => Assert.Equal("C-DCTR-001", (string)c["CustomerId"]));

            // A pharmacy, whose type has no census, is offered none of the doctor census's contact types.
            s.Tap("[Cerrar]");
            s.Phone.Do("back");
            s.Phone.Do("back");
            s.Tap("> Farmacias");
            s.Tap("> Farmacia San Pablo");
            s.Tap("(Censo.png)");
            Assert.DoesNotContain("Correo electrónico", s.Tap("[Registrar Censo]"));
        }
    }
}
