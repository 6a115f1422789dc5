using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Virtual call, express and additional visits, typed as a user would after login.
    [Collection("App")]
    public class VisitJobs3Tests
    {
        // Virtual call: each visit turned virtual is published to the functions stand-in. E-001 (09:30, yesterday's before
        // that hour) is in progress, so its join address opens; one of two days ago is over (start + 24 h), so the report
        // opens the completion form; saved, the sync uploads it to EventVirtual/Postvc.
        [Fact]
        public void VirtualCallIsPublishedJoinedAndCompleted()
        {
            var s = AppSession.NewDevice();
            var day = new DateTimeOffset(DateTime.Today.AddDays(-2).AddHours(10));
            s.Server.Save("EventeArray", JObject.FromObject(new { EventId = "E-VC", CustomerId = "C-DCTR-001", AddressId = "A-001", EmployeeId = 1001, TerritoryId = 101,
                TerritoryId2 = 101, EventType = "VP", PlannedDate = day, UtcPlannedDate = day, Status = "PEND", PromotionSpecialty = "CARD", EventValue = 1, Uploaded = true }));
            var started = new DateTimeOffset(DateTime.Today.AddHours(9.5).AddDays(DateTime.Now.TimeOfDay < TimeSpan.FromHours(9.5) ? -1 : 0));
            s.Server.Save("EventeArray", JObject.FromObject(new { EventId = "E-001", PlannedDate = started, UtcPlannedDate = started }));
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("> Médicos");
            s.Tap("[Pendientes]");
            Func<string, string> start = visit =>
            {
                s.Tap(visit);
                s.Tap("VC.png");
                Assert.Contains("se envió correctamente", s.Phone.Do("answer Si"));
                Assert.Single(s.Phone.Lines, l => l.Contains("(btnmas.png)"));
                s.Tap("VC.png");
                return s.Phone.Do("answer Aceptar");
            };
            Assert.Contains("[Abrir] https://vc.dramevik.example/#/join?sessionId=E-001", start("09:30 | /"));
            s.Phone.Do("back");
            start("10:00 | /");
            s.Pick("Objetivo:", "Presentar producto por videollamada");
            s.Tap("[Guardar]");
            Assert.Contains("se registró correctamente", s.Phone.Do("answer Si"));
            s.Tap("[Sincronizar]");

            var visits = s.Server.Table("EventeArray");
            Assert.Equal("VIRT", (string)visits.Single(e => (string)e["EventId"] == "E-001")["EventType"]);
            var done = visits.Single(e => (string)e["EventId"] == "E-VC");
            Assert.Equal("DONE", (string)done["Status"]);
            Assert.Equal("VAP", (string)done["EventType"]);
            Assert.Equal("PVIR", (string)done["EventObjectives"]);
            Assert.Equal("VCP-1", (string)s.Server.Table("EventVirtualCallDetail").Single()["PromotionalVirtualCallPlanId"]);
            Assert.Equal(1, (int)s.Server.Table("EventProductArray").Single(p => (string)p["EventId"] == "E-VC")["ProductId"]);
        }

        // Express and additional visits from the customer detail: an express one with its comment, then an additional
        // one reported now with a promoted product (an empty pick is refused); the sync uploads both as EventEntry.
        [Fact]
        public void ExpressAndAdditionalVisitsAreRegisteredAndUploaded()
        {
            var s = CustomerJobs2Tests.JuanPerez();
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

        // Express visit for a pharmacy: its form shows no inventory section, so its mandatory product isn't asked.
        [Fact]
        public void PharmacyExpressVisitIsSavedWithoutInventory()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("> Farmacias");
            s.Tap("> Farmacia San Pablo");
            s.Tap("[Visita express]");
            s.Tap("[Guardar]");
            Assert.Contains("registró correctamente", s.Phone.Do("answer Si"));
        }

        // Additional visit scheduled from the customer detail: refused with no type (and the time not yet later than now)
        // and at an hour already taken; then in person and virtual (published to the functions stand-in) for tomorrow,
        // both uploaded by the sync as pending additional visits.
        [Fact]
        public void AdditionalVisitIsScheduledInPersonAndVirtual()
        {
            var s = OpenSchedule();
            Assert.Contains("Selecciona si la visita es presencial o virtual", s.Tap("[Agendar]"));
            Func<string, string, string> schedule = (type, hour) =>
            {
                FillSchedule(s, type, hour);
                return s.Tap("[Agendar]");
            };
            Assert.Contains("Ya tienes una visita agendada en ese horario", schedule("Presencial", "10:00"));
            Assert.Contains("se agendó correctamente", schedule("Virtual", "16:00"));
            s.Tap("[Visita adicional]");
            s.Phone.Do("answer Agendar");
            Assert.Contains("se agendó correctamente", schedule("Presencial", "12:30"));
            s.Tap("(ic_lone_back_arrow)");
            s.Tap("(back.png)");
            s.Tap("(sync.png)");

            var vaps = s.Server.Table("EventeArray").Where(e => (string)e["EventType"] == "VAP" && (string)e["Status"] == "PEND").ToList();
            Assert.Equal(2, vaps.Count);
            var virt = vaps.Single(v => (string)v["EventRegisterType"] == "VIRT");
            var report = new DrameVik.Services.VirtualCallService().GetStatus(new DrameVik.Models.VirtualCallRequest { EventId = (string)virt["EventId"], CustomerId = "C-DCTR-001" }).Result;
            Assert.False(report.Error);
            Assert.Equal(DrameVik.Services.Enum.VisitStatus.Scheduled, report.Status);

            // The in-person one, not visited from its preview, is stored as such and goes up as NVIS.
            s.Tap("<Visitas>");
            s.Tap("> Médicos");
            s.Tap("12:30 | / | A | F:2 | VAP | Pendiente");
            s.Tap("> nvis.png");
            s.Pick("Comentario No Visitado:", "Consultorio cerrado");
            s.Type("Escriba su nota aquí:", "Cerrado hoy");
            Assert.Contains("registró como no realizada", s.Tap("[Guardar]"));
            s.Tap("[Sincronizar]");
            var vap = s.Server.Table("EventeArray").Single(e => (string)e["EventId"] == (string)vaps.Single(v => v != virt)["EventId"]);
            Assert.Equal("NVIS", (string)vap["Status"]);
            Assert.Equal("C-DCTR-001", (string)vap["CustomerId"]);
        }

        // Juan Pérez's additional visit, answered Agendar: the VapSchedulePage, open.
        static AppSession OpenSchedule()
        {
            var s = CustomerJobs2Tests.JuanPerez();
            s.Tap("[Visita adicional]");
            s.Phone.Do("answer Agendar");
            return s;
        }

        // Tomorrow at the hour, in person or virtual (the check box left of the type), on the open VapSchedulePage.
        static void FillSchedule(AppSession s, string type, string hour)
        {
            if (s.Phone.Find("Fecha:") <= 0)
                s.Phone.Do("tap " + (s.Line("Fecha") + 1));
            s.Pick("Fecha:", DateTime.Today.AddDays(1).ToString("dd/MM/yyyy"));
            s.Pick("Hora:", hour);
            s.Phone.Do("tap " + (s.Line(type) - 1));
        }

        // A virtual additional visit scheduled while the functions server can't be reached: the failure is logged and
        // the visit saved locally.
        [Fact]
        public void VirtualVisitIsScheduledWithTheFunctionsServerUnreachable()
        {
            var s = OpenSchedule();
            FillSchedule(s, "Virtual", "16:00");
            FunctionsServer.Server.Unreachable = true;
            try
            {
                Assert.Contains("se agendó correctamente", s.Tap("[Agendar]"));
            }
            finally
            {
                FunctionsServer.Server.Unreachable = false;
            }
        }
    }
}
