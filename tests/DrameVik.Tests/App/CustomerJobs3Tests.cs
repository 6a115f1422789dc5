using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    [Collection("App")]
    public class CustomerJobs3Tests
    {
        static string[] Rows(AppSession s) => s.Phone.Lines.Where(l => l.Contains("| Del Valle |")).ToArray();

        static AppSession Doctors(AppSession s)
        {
            s.Tap("<Clientes>");
            s.Tap("Médicos |");
            return s;
        }

        // Customer list: nine more doctors make a second page; sorted by category María (B) is last, on it, and
        // first once the order flips; the category filter and a search in capitals narrow the list.
        [Fact]
        public void CustomerListPagesSortsFiltersAndSearches()
        {
            var s = AppSession.LoggedIn();
            var customer = (JObject)s.Server.Table("CustomerArray")[0];
            var territory = (JObject)s.Server.Table("CustomerTerritoryArray")[0];
            for (int i = 0; i < 9; i++)
            {
                customer["CustomerId"] = territory["CustomerId"] = "C-DCTR-34" + i;
                territory["CustomerTerritoryId"] = "CT-34" + i;
                customer["Name1"] = "Pedro";
                s.Server.Save("CustomerArray", customer);
                s.Server.Save("CustomerTerritoryArray", territory);
            }
            s.Tap("[Sincronizar]");
            Doctors(s).Tap("(fab.png)");
            s.Tap("[Categoría]");
            Assert.Equal(10, Rows(s).Length);
            s.Tap("(desplazar al final)");
            Assert.Contains("María Hernández", Rows(s)[10]);
            s.Tap("[Categoría]");
            Assert.Contains("María Hernández", Rows(s)[0]);

            s.Tap("(filterorange.png)");
            s.Pick("Categoría:", "Categoría A");
            s.Tap("[Filtrar]");
            Assert.Equal(10, Rows(s).Length);
            s.Type("Buscar:", "JUAN");
            s.Phone.Do("tap " + (s.Line("Buscar:") + 1));
            Assert.Contains("Juan Pérez", Rows(s).Single());
        }

        // With name suggestions on (rule 5fc5c968 = 0), the customers opened from the visits list by the title's image
        // (no status) list the one whose suggested name is picked, with her own specialty.
        [Fact]
        public void CustomerPickedByItsSuggestedNameIsListed()
        {
            var s = AppSession.NewDevice();
            s.Server.Save("RuleConfigArray", new JObject { ["RuleCofigId"] = 121, ["SystemRuleId"] = "5fc5c968-6744-415c-9878-af6920854e85", ["SalesForceId"] = 5, ["CustomerType"] = "ALL", ["Value"] = 0 });
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("> Médicos");
            s.Phone.Do("tap " + (s.Line("Médicos") + 1));
            s.Type("Buscar complete:", "Mar");
            s.Tap("  María Hernández");
            Assert.Contains("María Hernández | Av. Coyoacán 1435 Piso 2 | Del Valle | Cardiología / Pediatría", Rows(s).Single());
        }

        // Deactivation: refused without a reason, then requested (a pending INAC change request goes up with
        // CINA); once the server applies it the customer is inactive, and his reactivation request goes up too.
        [Fact]
        public void CustomerIsDeactivatedThenReactivated()
        {
            var s = CustomerJobs2Tests.JuanPerez();
            s.Tap("[Inactivar]");
            Assert.Contains("Seleccione un motivo.", s.Tap("[Inactivar]"));
            s.Pick("Motivo de Inactivación:", "Jubilado");
            s.Type("Escriba su nota", "Cerró el consultorio");
            Assert.Contains("La solicitud de inactivación se guardó", s.Tap("[Inactivar]"));
            Assert.Contains("validaciones pendientes", s.Tap("[Inactivar]"));
            s.Phone.Do("back");
            s.Phone.Do("back");
            s.Tap("(sync.png)");
            var request = s.Server.Table("ValidationEventArray").Single(v => (string)v["CustomerId"] == "C-DCTR-001");
            Assert.Equal("INAC", (string)request["ValidationCode"]);
            Assert.Equal("PEND", (string)request["ValidationStatus"]);
            Assert.Equal("JUB Cerró el consultorio", (string)request["Notes"]);

            s.Server.Save("CustomerTerritoryArray", new JObject { ["CustomerTerritoryId"] = "CT-001", ["Status"] = "INAC" });
            s.Tap("(sync.png)");
            s.Tap("[Inactivos]");
            s.Tap("Médicos |");
            s.Tap("> Juan Pérez");
            s.Tap("[Reactivar]");
            s.Pick("Motivo de Reactivación:", "Retomó la consulta");
            Assert.Contains("La solicitud de reactivación se guardó", s.Tap("[Reactivar]"));
            Assert.Contains("El cliente tiene validaciones pendientes.", s.Tap("[Reactivar]"));
            s.Phone.Do("back");
            s.Phone.Do("back");
            s.Tap("(sync.png)");
            Assert.Contains(s.Server.Table("ValidationEventArray"), v => (string)v["NewValue"] == "REAC" && (string)v["Notes"] == "RET");
        }

        // Historial ABC: María's accepted e-mail change is listed under [Aprobado] with the model's members, none pending.
        [Fact]
        public void ChangeHistoryListsTheRequestsOfEachStatus()
        {
            var s = Doctors(AppSession.LoggedIn());
            s.Tap("> María Hernández");
            Assert.DoesNotContain("Hernández Soto", s.Tap("(statusABM2.png)"));
            Assert.Contains("> María  Hernández Soto | Av. Coyoacán 1435 Piso 2 |", s.Tap("[Aprobado]"));
            Assert.EndsWith("| Email", s.Phone.Lines.Last());
        }

        // A pharmacy's detail with a promotional-specialty row (CSRCI section) shows its pharmacy type there.
        [Fact]
        public void PharmacyDetailShowsItsType()
        {
            var s = AppSession.NewDevice();
            s.Server.Save("CrmConfigArray", new JObject { ["CrmConfigId"] = 901, ["CrmSection"] = "CUST", ["CrmField"] = "CSRCI", ["CustomerType"] = "PHAR", ["Label"] = "RC", ["Sort"] = 9, ["CrmType"] = "SECT", ["SalesForceId"] = 5, ["Visible"] = true });
            s.Server.Save("CrmConfigArray", new JObject { ["CrmConfigId"] = 902, ["CrmSection"] = "CSRCI", ["CrmField"] = "CPROMSP", ["CustomerType"] = "PHAR", ["Label"] = "Tipo de farmacia", ["Sort"] = 1, ["CrmType"] = "FILD", ["SalesForceId"] = 5, ["Visible"] = true });
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("<Clientes>");
            s.Tap("Farmacias |");
            s.Tap("> Farmacia San Pablo");
            Assert.EndsWith(". Cadena", s.Phone.Lines[s.Line("Tipo de farmacia")]);
        }

        // Visit history with each visit's status; the pending one's preview and its id popup, sent by e-mail; notes history, tapped twice in a row.
        [Fact]
        public void VisitHistoryIdPopupAndNotesHistory()
        {
            var s = CustomerJobs2Tests.JuanPerez();
            Assert.Contains("| Realizada", s.Tap("(hv.png)"));
            s.Tap("[Cerrar]");
            Assert.Contains("| Pide estudios de Cardiovex en adultos mayores | General | CVX10", s.Tap("(hn.png)"));
            s.Tap("[Cerrar]");
            Assert.Contains("| Pide estudios de Cardiovex", s.Tap("(hn.png)"));
            s.Tap("[Cerrar]");
            s.Tap("(hv.png)");
            s.Tap("| Pendiente");
            Assert.Contains("ID Visita:  E-001", s.Tap("[Id]"));
            Assert.Contains("[Abrir] mailto:soporte@support.example", s.Tap("[Enviar]"));
            s.Tap("[Cerrar]");
        }
    }
}
