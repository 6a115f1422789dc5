using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Virtual call, express and additional visits, typed as a user would after login (issue 11).
    [Collection("App")]
    public class VisitJobs3Tests
    {
        // Virtual call: each visit turned virtual is published to the functions stand-in. Today's is in progress, so its
        // join address opens; one of two days ago is over (start + 24 h), so the report opens the completion form;
        // saved, the sync uploads it to EventVirtual/Postvc.
        [Fact]
        public void VirtualCallIsPublishedJoinedAndCompleted()
        {
            var s = AppSession.NewDevice();
            var day = new DateTimeOffset(DateTime.Today.AddDays(-2).AddHours(10));
            s.Server.Save("EventeArray", JObject.FromObject(new { EventId = "E-VC", CustomerId = "C-DCTR-001", AddressId = "A-001", EmployeeId = 1001, TerritoryId = 101,
                TerritoryId2 = 101, EventType = "VP", PlannedDate = day, UtcPlannedDate = day, Status = "PEND", PromotionSpecialty = "CARD", EventValue = 1, Uploaded = true }));
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("> Médicos");
            s.Tap("[Pendientes]");
            Func<string, string> start = visit =>
            {
                s.Tap(visit);
                s.Tap("VC.png");
                Assert.Contains("se envió correctamente", s.Phone.Do("answer Si"));
                s.Tap("VC.png");
                return s.Phone.Do("answer Aceptar");
            };
            Assert.Contains("[Abrir] https://vc.dramevik.example/#/join?sessionId=E-001", start("09:30 | /"));
            s.Phone.Do("back");
            start("10:00 | /");
            s.Tap("[Guardar]");
            Assert.Contains("se registró correctamente", s.Phone.Do("answer Si"));
            s.Tap("[Sincronizar]");

            var visits = s.Server.Table("EventeArray");
            Assert.Equal("VIRT", (string)visits.Single(e => (string)e["EventId"] == "E-001")["EventType"]);
            var done = visits.Single(e => (string)e["EventId"] == "E-VC");
            Assert.Equal("DONE", (string)done["Status"]);
            Assert.Equal("VAP", (string)done["EventType"]);
            Assert.Equal("VCP-1", (string)s.Server.Table("EventVirtualCallDetail").Single()["PromotionalVirtualCallPlanId"]);
        }

        // Express and additional visits from the customer detail: an express one with its comment, then an additional
        // one reported now with a promoted product (an empty pick is refused); the sync uploads both as EventEntry.
        [Fact]
        public void ExpressAndAdditionalVisitsAreRegisteredAndUploaded()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("> Médicos");
            s.Tap("> Juan Pérez");
            s.Tap("[Visita express]");
            s.Type("Comentario de la visita:", "Entrega de folletos");
            s.Tap("[Guardar]");
            Assert.Contains("registró correctamente", s.Phone.Do("answer Si"));
            s.Tap("> Médicos");
            s.Tap("> Juan Pérez");
            s.Tap("[Visita adicional]");
            s.Phone.Do("answer Reportar");
            s.Tap("[Agregar]");
            Assert.Contains("Seleccione un producto", s.Tap("[Guardar]"));
            s.Pick("Producto:", "Pedialin jarabe");
            s.Tap("[Guardar]");
            s.Tap("[Guardar]");
            Assert.Contains("registró correctamente", s.Phone.Do("answer Si"));
            s.Tap("(sync.png)");

            var visits = s.Server.Table("EventeArray");
            Assert.Equal("Entrega de folletos", (string)visits.Single(e => (string)e["EventType"] == "EXPR")["EventComment2"]);
            var vap = visits.Single(e => (string)e["EventType"] == "VAP" && (string)e["Status"] == "DONE");
            Assert.Equal(3, (int)s.Server.Table("EventProductArray").Single(p => (string)p["EventId"] == (string)vap["EventId"])["ProductId"]);
        }
    }
}
