using System.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    [Collection("App")]
    public class CustomerEditJobsTests
    {
        static AppSession NewCustomerForm(string type, string name1, string name3)
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("(newCustomer.png)");
            s.Tap("[" + type + "]");
            s.Type("Nombre:", name1);
            s.Type("Apellido", name3);
            s.Tap("[Buscar]");
            s.Tap("[Continuar]");
            return s;
        }

        static void AddAddress(AppSession s, string street)
        {
            s.Tap("[Agregar]");
            s.Phone.Do("type " + (s.Line("Calle") + 1) + " " + street);
            s.Tap("[Guardar]");
        }

        // Edit: a changed licence and specialty are stored on the device and each raises a pending
        // change request; with the sync the server has both requests and the customer.
        [Fact]
        public void EditedDoctorIsStoredAndItsChangeRequestsUploaded()
        {
            var s = CustomerJobs2Tests.JuanPerez();
            Assert.Contains("Cardiología", s.Screen);
            s.Phone.Do("tap " + (s.Line("Juan Pérez -") + 1));
            s.Type("«1234567»", "7777777");
            s.Pick("Lista: Cardiología", "Pediatría");
            Assert.Contains("El cliente se guardó correctamente.", s.Tap("[Guardar Cliente]"));
            s.Tap("> Juan Pérez");
            Assert.Contains("7777777", s.Screen);
            Assert.Contains("Pediatría", s.Screen);
            s.Tap("(ic_lone_back_arrow)");
            s.Phone.Do("back");
            s.Tap("(sync.png)");

            var requests = s.Server.Table("ValidationEventArray").Where(r => (string)r["CustomerId"] == "C-DCTR-001" && (string)r["ValidationStatus"] == "PEND");
            Assert.Equal(new[] { "DCTRUPDESP", "DCTRUPDLIC" }, requests.Select(r => (string)r["FieldTable"]).OrderBy(f => f));
            Assert.Equal("7777777", (string)s.Server.Table("CustomerArray").Single(r => (string)r["CustomerId"] == "C-DCTR-001")["License"]);
        }
        // New pharmacy: its mandatory Razón social and a main address are each asked for once; saved,
        // it is listed among the new customers and goes up with its registration request.
        [Fact]
        public void NewPharmacyAsksForItsMandatoryFieldsAndIsUploaded()
        {
            var s = NewCustomerForm("Farmacias", "Farmacia Benavides", "Centro");
            Assert.Contains("Debe ingresar Razón social", s.Tap("[Guardar Cliente]"));
            s.Tap("[Ok]");
            s.Phone.Do("type " + (s.Line("Razón social") + 1) + " Farmacias Benavides SA");
            Assert.Contains("Selecciona una dirección principal.", s.Tap("[Guardar Cliente]"));
            AddAddress(s, "Av. Juárez 10");
            Assert.Contains("El cliente se guardó correctamente.", s.Tap("[Guardar Cliente]"));
            s.Tap("[Nuevos]");
            Assert.Contains("> Farmacia Benavides | Av. Juárez 10", s.Tap("Farmacias |"));
            s.Phone.Do("back");
            s.Tap("(sync.png)");

            var id = (string)s.Server.Table("PharmacyArray").Single(r => (string)r["Social"] == "Farmacias Benavides SA")["CustomerId"];
            Assert.Contains(s.Server.Table("ValidationEventArray"), r => (string)r["CustomerId"] == id && (string)r["FieldTable"] == "PHARNEWCUST");
        }

        // New doctor after the duplicate search found Juan Pérez on the device: a person's record
        // whose registration request is marked as a possible duplicate.
        [Fact]
        public void NewDoctorAfterTheDuplicateSearchIsUploadedAsPossibleDuplicate()
        {
            var s = NewCustomerForm("Médicos", "Juan", "Pérez");
            AddAddress(s, "Av. Reforma 222");
            Assert.Contains("El cliente se guardó correctamente.", s.Tap("[Guardar Cliente]"));
            s.Tap("(sync.png)");

            var id = (string)s.Server.Table("CustomerArray").Single(r => (string)r["Status"] == "NEW")["CustomerId"];
            Assert.Contains(s.Server.Table("DoctorArray"), r => (string)r["CustomerId"] == id);
            Assert.True((bool)s.Server.Table("ValidationEventArray").Single(r => (string)r["CustomerId"] == id)["posibleDuplicate"]);
        }
        // Rx: the prescription figures pulled with the sync, per period and market, in the detail's
        // Rx popup; the market charts and table once the Rx data is downloaded from the support tools.
        [Fact]
        public void RxPopupAndChartsShowTheCustomersPrescriptions()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Herramientas de Soporte");
            s.Tap("Exp-Sincronizar Customer Rx");
            s.Phone.Do("back");
            s.Tap("<Clientes>");
            s.Tap("Médicos |");
            s.Tap("> Juan Pérez");
            string rx = s.Tap("(rx1.png)");
            Assert.Contains("Antihipertensivos   Q2", rx);
            Assert.Contains("29.1%", rx);
            Assert.Contains("27.7%", s.Tap("[202603]"));
            s.Tap("[Cerrar]");
            s.Tap("(btnmas.png)");
            Assert.Contains(": 2026-1 35, 2026-2 37, 2026-3 38", s.Pick("Titulo de la Grafica", "Antihipertensivos"));
            Assert.Contains("Cardiovex", s.Screen);
        }
    }
}
