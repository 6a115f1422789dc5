using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Samples, materials, extra activities, change requests, surveys and to-dos, typed as the user would.
    [Collection("App")]
    public class ModuleJobsTests
    {
        // The server's copy of a row, as its next pull would give it.
        static JObject Row(AppSession s, string table, string key, string id)
        {
            return s.Server.Pull(101, null)[table]?.Children<JObject>().FirstOrDefault(r => (string)r[key] == id);
        }

        static void Sync(AppSession s)
        {
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");
        }

        [Fact]
        public void SampleShipmentReceivedWithLowerQuantityMovesTheStockAndIsUploaded()
        {
            var s = AppSession.LoggedIn();
            Sync(s);
            s.Tap("<Muestras>");
            Assert.Contains("Cardiovex 10 mg (muestra) | 2 | 18", s.Screen);
            s.Tap("[Histórico de Envios]");
            s.Tap("Reposición | Pendiente");
            s.Tap("Cardiovex");
            s.Type("0: «", "7");
            s.Tap("[Registrar]");
            s.Tap("[Aceptar Envío]");
            s.Tap("[Si]");
            Assert.Contains("Reposición | Recibido", s.Screen);
            s.Phone.Do("back");
            Assert.Contains("Cardiovex 10 mg (muestra) | 2 | 25", s.Screen);
            Sync(s);
            Assert.Equal("RECE", (string)Row(s, "ShipmentsArray", "ShipmentId", "S-002")["Status"]);
            Assert.Equal(7, (int)Row(s, "ShipmentDetailsArray", "ShipmentDetailId", "SD-003")["QuantityReceived"]);
        }

        [Fact]
        public void MaterialShipmentAcceptedMovesTheStockAndIsUploaded()
        {
            var s = AppSession.LoggedIn();
            Sync(s);
            s.Tap("<Más>");
            s.Tap("Material Promo.");
            s.Tap("[Histórico de Envíos]");
            s.Tap("Recetarios | Pendiente");
            s.Tap("[Aceptar Envío]");
            s.Tap("[Si]");
            s.Phone.Do("back");
            s.Phone.Do("back");
            s.Tap("Material Promo.");
            Assert.Equal("30", s.Phone.Lines[s.Line("Recetario Pedialin") + 1].Split('.').Last().Trim());
            s.Phone.Do("back");
            Sync(s);
            Assert.Equal("RECE", (string)Row(s, "ShipmentsMaterialArray", "ShipmentMaterialId", "SM-002")["Status"]);
            Assert.Equal(30, (int)Row(s, "ShipmentMaterialDetailsArray", "ShipmentMaterialDetailId", "SMD-002")["QuantityReceived"]);
        }
    }
}
