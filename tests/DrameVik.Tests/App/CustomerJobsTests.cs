using System.Linq;
using Newtonsoft.Json.Linq;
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
            Assert.Contains("Médicos | 2", s.Screen);
            Assert.Contains("Farmacias | 1", s.Screen);
            s.Server.Save("CustomerTerritoryArray", new JObject { ["CustomerTerritoryId"] = "CT-003", ["Status"] = "INAC" });
            s.Tap("(sync.png)");
            s.Tap("[Inactivos]");
            Assert.Contains("Farmacias | 1", s.Screen);
            s.Tap("[Activos]");
            s.Tap("Médicos |");
            Assert.Contains("Juan Pérez", s.Screen);
            Assert.Contains("María Hernández", s.Screen);
        }

        // New customer: the names are searched on the device first, then online; a customer of another
        // route is requested for this one and goes up with the next sync.
        [Fact]
        public void NewCustomerSearchFindsDuplicatesOnTheDeviceAndOnline()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("(newCustomer.png)");
            s.Tap("[Médicos]");
            Assert.Contains("Capture Nombre y Apellido paterno.", s.Tap("[Buscar]"));
            s.Type("Nombre:", "Juan");
            s.Type("Apellido paterno:", "Pérez");
            s.Tap("[Buscar]");
            Assert.Contains("Juan Carlos Pérez García", s.Screen);
            s.Type("Nombre:", "Roberto");
            s.Type("Apellido paterno:", "Sánchez");
            s.Tap("[Buscar]");
            Assert.Contains("Roberto  Sánchez Luna (Ruta Guadalajara)", s.Tap("Ruta Guadalajara |"));
            Assert.Contains("se enviará en la próxima sincronización", s.Tap("[Sí]"));
            s.Tap("(sync.png)");
            Assert.Contains(s.Server.Table("CustomerTerritoryArray"), r => (string)r["CustomerId"] == "C-DCTR-900" && (int)r["TerritoryId"] == 101);
        }

        // Customer detail: its configured sections; a call and an e-mail logged; GPS saved and deleted;
        // check-in and check-out; all uploaded with the sync.
        [Fact]
        public void DetailShowsSectionsAndLogsContactGpsAndCheckInOut()
        {
            var s = AppSession.LoggedIn();
            // A note whose type is not in the note type catalog, while its subtype is in the subtype catalog.
            s.Server.Save("UserCatalogArray", new JObject { ["UserCatalogId"] = 9002, ["CatalogRole"] = "customer_note_subtype", ["Code"] = "LLAM", ["CustomerType"] = "ALL", ["SalesForceId"] = 5, ["SortOrder"] = 1, ["Status"] = "ACTV", ["Extra"] = "SEG" });
            s.Server.Save("UserCatalogDescriptionArray", new JObject { ["UserCatalogId"] = 9002, ["Description"] = "Llamada", ["LanguageCode"] = "ESMX" });
            s.Server.Save("CustomerNoteArray", new JObject { ["CustomerNoteId"] = "CN-001", ["CustomerId"] = "C-DCTR-001", ["Note"] = "Prefiere citas por la tarde", ["NoteType"] = "SEG", ["NoteSubtype"] = "LLAM", ["Status"] = "ACTV" });
            s.Tap("[Sincronizar]");
            CustomerJobs2Tests.JuanPerez(s);
            Assert.Contains("Datos generales", s.Screen);
            Assert.Contains("Prefiere citas por la tarde", s.Screen);
            Assert.Contains("1234567", s.Screen);
            Assert.Contains("5556611000(302)", s.Screen);
            s.Tap("[Llamar]");
            Assert.Contains("[Abrir] tel: 5556611000", s.Tap("5556611000"));
            Assert.Contains("[Abrir] mailto:juan.perez@correo.example", s.Tap("[Correo]"));
            s.Phone.Do("gps 19.4 -99.2");
            Assert.Contains("se guardó", s.Tap("[Guardar GPS]"));
            s.Tap("[Entrada]");
            s.Tap("[OK]");
            s.Tap("[Salida]");
            s.Tap("[OK]");
            Assert.Contains("[Entrada]", s.Screen);
            s.Tap("(ic_lone_back_arrow)");
            Assert.Contains("[Entrada]", s.Tap("Juan Pérez"));
            s.Tap("(ic_lone_back_arrow)");
            s.Phone.Do("back");
            s.Tap("(sync.png)");
            Assert.Equal(2, s.Server.Table("CustomerContactLogArray").Count(r => (string)r["CustomerId"] == "C-DCTR-001"));
            var visit = s.Server.Table("CustomerInOutArray").Single(r => (string)r["CustomerId"] == "C-DCTR-001");
            Assert.Equal(19.4, (double)visit["LatitudeOut"], 3);
            Assert.Equal(19.4, (double)s.Server.Table("CustomerTerritoryArray").Single(r => (string)r["CustomerId"] == "C-DCTR-001")["GeoLatitude"], 3);
        }
    }
}
