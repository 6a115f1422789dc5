using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Register sections beyond the defaults, the completed-visit viewers and the visual aids.
    [Collection("App")]
    public class VisitJobs4Tests
    {
        // Taps the first line holding the text below the line holding the section.
        static string TapIn(AppSession s, string section, string text) => s.Phone.Do("tap " + After(s, section, text));

        static int After(AppSession s, string section, string text)
        {
            int from = s.Line(section);
            int n = s.Phone.Lines.Skip(from).ToList().FindIndex(l => l.Contains(text));
            Assert.True(n >= 0, "No «" + text + "» below «" + section + "»:\n" + s.Screen);
            return from + n + 1;
        }

        // Juan Pérez's planned visit opened on the register page, after a sync that brings the sample stock and
        // whatever atServer first stores at the server.
        static AppSession Register(string customer = "> Médicos", string visit = "> Juan Pérez", System.Action<AppSession> atServer = null)
        {
            var s = AppSession.LoggedIn();
            atServer?.Invoke(s);
            s.Tap("[Sincronizar]");
            s.Tap(customer);
            s.Tap(visit);
            s.Tap("[Check-In]");
            return s;
        }

        static void AddSample(AppSession s, string quantity)
        {
            s.Tap("> Muestras");
            TapIn(s, "> Muestras", "[Agregar]");
            s.Pick("Producto:", "Pedialin jarabe (muestra)");
            TapIn(s, "Producto:", "[Guardar]");
            s.Phone.Do("type " + (s.Line("Pedialin jarabe (muestra) | Disponible:10") + 2) + " " + quantity);
        }

        // A photo from the camera (the host's photo file), of type Consultorio.
        static void AddPhoto(AppSession s)
        {
            s.Tap("> Fotos");
            TapIn(s, "> Fotos", "[Agregar]");
            string photo = Path.Combine(Path.GetTempPath(), "drvk-foto.png");
            File.WriteAllBytes(photo, new byte[] { 137, 80, 78, 71 });
            s.Phone.Do("photo " + photo);
            s.Phone.Do("tap " + (s.Line("> Fotos") + 1));
            s.Pick("Tipo:", "Consultorio");
            TapIn(s, "Tipo:", "[Guardar]");
        }

        // The page's own [Guardar], below all the sections' ones.
        static string TapSave(AppSession s) => s.Phone.Do("tap " + s.Phone.Lines.Select((l, i) => l.Contains("[Guardar]") ? i + 1 : 0).Max());

        static string Save(AppSession s)
        {
            TapSave(s);
            return s.Phone.Do("answer Si");
        }

        // Every section the seed turns on for a doctor: saved, the sample stock moved, and all of it uploaded by the sync.
        [Fact]
        public void VisitWithEverySectionIsSavedAndUploaded()
        {
            var s = Register();
            s.Pick("Objetivo:", "Presentar producto");
            s.Pick("Duración:", "30 minutos");
            AddSample(s, "3");
            s.Tap("> Material promocional");
            TapIn(s, "> Material promocional", "[Agregar]");
            s.Pick("Producto:", "Folleto Cardiovex");
            TapIn(s, "Producto:", "[Guardar]");
            s.Tap("> Notas");
            TapIn(s, "> Notas", "[Agregar]");
            s.Pick("Tipo:", "General");
            s.Type("Escriba su nota aquí:", "Pide estudio");
            TapIn(s, "Escriba su nota aquí:", "[Guardar]");
            TapIn(s, "> Notas", "Pide estudio");
            s.Type("Escriba su nota aquí:", "Pide estudio de dosis");
            TapIn(s, "Escriba su nota aquí:", "[Guardar]");
            TapIn(s, "Firma", "(btnmas.png)");
            s.Phone.Do("answer Firmar");
            AddPhoto(s);
            s.Tap("> Contactos");
            s.Tap("[ ] Hospital Ángeles");
            s.Tap("> Acompañantes");
            s.Tap("[ ] Gerente de distrito");
            Assert.Contains("registró correctamente", Save(s));

            s.Tap("<Muestras>");
            Assert.Contains("Pedialin jarabe (muestra) | 3 | 7", s.Screen);
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");
            bool Visit(Newtonsoft.Json.Linq.JToken r) => (string)r["EventId"] == "E-001";
            var visit = s.Server.Table("EventeArray").Single(Visit);
            Assert.Equal("PRES", (string)visit["EventObjectives"]);
            Assert.True((bool)visit["SendMail"]);
            Assert.NotNull((string)visit["SignatureImage"]);
            Assert.Equal(3, (int)s.Server.Table("EventSampleArray").Single(r => Visit(r) && (int)r["ProductId"] == 4)["RealQuantity"]);
            Assert.Single(s.Server.Table("EventMaterialArray"), r => Visit(r) && (int)r["ProductId"] == 5);
            Assert.Equal("Pide estudio de dosis", (string)Assert.Single(s.Server.Table("EventNoteArray"), Visit)["Note"]);
            Assert.Single(s.Server.Table("EventImagesArray"), r => Visit(r) && (string)r["ImageType"] == "CONS");
            Assert.Single(s.Server.Table("EventMultipleArray"), r => Visit(r) && (string)r["RelationId"] == "C-INST-001");
            Assert.Single(s.Server.Table("EventAccompaniedByArray"), r => Visit(r) && (string)r["AccompaniedByValue"] == "GTE");
        }

        // Completed visit: its detail, its photo full size, and a clarification note that the sync uploads.
        [Fact]
        public void CompletedVisitShowsItsPhotoAndTakesAClarification()
        {
            var s = Register();
            s.Pick("Objetivo:", "Presentar producto");
            AddPhoto(s);
            Save(s);
            s.Tap("> Médicos");
            Assert.Contains("Presentar producto", s.Tap("Realizada"));
            s.Tap("> Fotos");
            Assert.Contains(" 1. (foto)", TapIn(s, "> Fotos", "Consultorio"));
            s.Phone.Do("back");
            s.Tap("> Aclaraciones");
            TapIn(s, "> Aclaraciones", "[Agregar]");
            s.Pick("Tipo:", "Aclaración");
            s.Type("Escriba su nota aquí:", "La dosis es de 10 mg");
            TapIn(s, "Escriba su nota aquí:", "[Guardar]");
            Assert.Contains("La aclaración se guardó correctamente.", TapSave(s));
            s.Tap("(back.png)");
            s.Tap("[Sincronizar]");
            var note = s.Server.Table("EventNoteClarificationArray").Single(r => (string)r["EventId"] == "E-001");
            Assert.Equal("La dosis es de 10 mg", (string)note["Note"]);
            Assert.Equal("ACL", (string)note["NoteType"]);
        }

        // Visual aids: downloaded from Más, then opened during the visit from the promoted product's swipe;
        // the viewing is uploaded with the visit.
        [Fact]
        public void VisualAidIsDownloadedAndShownDuringTheVisit()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("> Ayudas Visuales");
            Assert.Contains("Sincronización exitosa", s.Tap("[Sincronizar Ayudas]"));
            s.Phone.Do("back");
            s.Tap("<Visitas>");
            s.Tap("> Médicos");
            s.Tap("> Juan Pérez");
            s.Tap("[Check-In]");
            s.Phone.Do("swipe " + s.Line("★ Cardiovex 10 mg") + " right");
            Assert.Contains("Ayuda Visual", s.Tap("(Favorites.png)"));
            s.Tap("(back.png)");
            Save(s);
            s.Tap("[Sincronizar]");
            var log = s.Server.Table("PromoHelperLogArray").Single(r => (string)r["EventId"] == "E-001");
            Assert.Equal("PH-1", (string)log["PromoHelperId"]);
            Assert.NotNull((string)log["EndDate"]);
        }

        // A stored visit (its objective, comment and companion kept at the server) opens again with them picked.
        [Fact]
        public void StoredVisitOpensWithItsGeneralInformation()
        {
            var s = AppSession.LoggedIn();
            s.Server.Save("EventeArray", new JObject { ["EventId"] = "E-001", ["EventObjectives"] = "PRES", ["EventComments"] = "INT", ["AccompaniedBy"] = "GTE", ["AccompaniedByManager"] = true });
            s.Tap("[Sincronizar]");
            s.Tap("> Médicos");
            s.Tap("> Juan Pérez");
            string shown = s.Tap("[Check-In]");
            Assert.Contains("Objetivo: Presentar producto (", shown);
            Assert.Contains("Comentarios: Médico interesado (", shown);
            Assert.Contains("Acompañado por: Gerente de distrito (", shown);
        }

        // Stock limit: more samples than in stock are refused on save.
        [Fact]
        public void SamplesBeyondStockAreRefused()
        {
            var s = Register();
            AddSample(s, "12");
            Assert.Contains("Cantidad no válida de Pedialin jarabe (muestra).", TapSave(s));
            s.Tap("(home2.png)");
            s.Phone.Do("answer Si");
        }

        // Mandatory inventory: the pharmacy's visit is refused until its mandatory product is counted; then it is uploaded.
        [Fact]
        public void MandatoryInventoryMustBeCaptured()
        {
            var s = Register("> Farmacia", "> Farmacia San Pablo");
            Assert.Contains("Capture el inventario de los productos obligatorios.", TapSave(s));
            Assert.Contains("[Obligatorio]", TapIn(s, "Inventario", "(btnmas.png)"));
            s.Tap("> Producto | CVX10C");
            s.Type("---: «", "12");
            s.Tap("[Guardar]");
            s.Tap("(back.png)");
            Assert.Contains("registró correctamente", Save(s));
            s.Tap("[Sincronizar]");
            var row = s.Server.Table("EventInventoryArray").Single(r => (string)r["event_id"] == "E-003");
            Assert.Equal(12m, (decimal)row["inventory"]);
            // The completed visit's inventory viewer (EventInventoryPage).
            s.Tap("> Farmacia");
            s.Tap("Realizada");
            Assert.Contains("CVX10C | 12 |", TapIn(s, "Inventario", "(btnmas.png)"));
        }

        // Inventory already recorded for the pharmacy's visit (at the server): its product opens with the recorded price shown picked.
        [Fact]
        public void RecordedPriceShownIsPickedAgain()
        {
            var s = Register("> Farmacia", "> Farmacia San Pablo", a =>
            {
                a.Server.Save("InventoryRulesArray", new JObject { ["InventoryRulesId"] = 3227, ["Description"] = "Precio señalado", ["FielName"] = "price_shown", ["Visible"] = true, ["Sequence"] = 3, ["CustomerType"] = "PHAR" });
                a.Server.Save("UserCatalogArray", new JObject { ["UserCatalogId"] = 3230, ["CatalogRole"] = "inventory_precioseñal", ["Code"] = "SI", ["CustomerType"] = "PHAR", ["SalesForceId"] = 5, ["SortOrder"] = 1, ["Status"] = "ACTV" });
                a.Server.Save("UserCatalogDescriptionArray", new JObject { ["UserCatalogId"] = 3230, ["Description"] = "Sí", ["LanguageCode"] = "ESMX" });
                a.Server.Save("EventInventoryArray", new JObject { ["event_inventory_id"] = "EI-003", ["event_id"] = "E-003", ["product_id"] = 3220, ["price_shown"] = "SI", ["Uploaded"] = true });
            });
            TapIn(s, "Inventario", "(btnmas.png)");
            Assert.Contains("Seleccione: Sí (", s.Tap("> Producto | CVX10C"));
        }

        // Without-inventory button hidden by the server (its BTN row not visible): the pharmacy's visit is saved with no inventory.
        [Fact]
        public void HiddenWithoutInventoryButtonLetsTheVisitBeSaved()
        {
            var s = Register("> Farmacia", "> Farmacia San Pablo", a => a.Server.Save("CrmConfigArray", new JObject { ["CrmConfigId"] = 3610, ["CrmSection"] = "EVINV", ["CrmField"] = "WithoutI", ["CustomerType"] = "PHAR", ["SalesForceId"] = 5, ["Label"] = "Sin inventario", ["Visible"] = false, ["Sort"] = 1, ["CrmType"] = "BTN" }));
            Assert.DoesNotContain("[Sin inventario]", s.Screen);
            Assert.Contains("registró correctamente", Save(s));
        }
    }
}
