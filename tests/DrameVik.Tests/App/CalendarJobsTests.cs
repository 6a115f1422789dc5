using System;
using System.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // The visit calendar: open, drag, move and swap days, and the reschedule rules.
    [Collection("App")]
    public class CalendarJobsTests
    {
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy");

        static AppSession Calendar()
        {
            var s = AppSession.LoggedIn();
            s.Tap("[Calendario]");
            return s;
        }

        // The visit's reprogram date and its UTC copy as the server received them after [Sincronizar].
        static void Uploaded(AppSession s, string id, int days, int hour, int minute)
        {
            var visit = s.Server.Table("EventeArray").Single(e => (string)e["EventId"] == id);
            var at = new DateTimeOffset(DateTime.Today.AddDays(days).AddHours(hour).AddMinutes(minute));
            Assert.Equal(at, global::CrmServer.Store.Date(visit["ReprogramDate"]));
            Assert.Equal(at, global::CrmServer.Store.Date(visit["UtcReprogramDate"]));
        }

        // Month and week views open a visit; a drag with confirmation moves it, and the sync uploads the new date.
        [Fact]
        public void CalendarOpensAndMovesAVisit()
        {
            var s = Calendar();
            s.Tap("[Mes]");
            Assert.Contains("Hospital Ángeles Norte", s.Tap("Hospital Ángeles"));
            s.Phone.Do("back");
            s.Tap("[Semana]");
            Assert.Contains("Check-In", s.Tap("Distribuidora Médica"));
            s.Phone.Do("back");
            s.Type("Distribuidora Médica", Day(1) + " 18:00");
            Assert.Contains("[Aviso] Visita reagendada", s.Tap("[Aceptar]"));
            Assert.Contains(Day(1) + " 18:00-19:00 Distribuidora Médica", s.Screen);
            s.Tap("(back.png)");
            s.Tap("[Sincronizar]");
            Uploaded(s, "E-005", 1, 18, 0);
        }

        // Reagendar Dia: today's visits move to another day at their own hours.
        [Fact]
        public void DayMoveMovesTheDaysVisits()
        {
            var s = Calendar();
            s.Tap("[Reagendar]");
            s.Phone.Do("pick " + (s.Line("Fecha Destino") + 1) + " " + Day(3));
            Assert.Contains("Las visitas se reagendaron correctamente", s.Tap("[Reagendar]"));
            Assert.Contains("Pendientes 0", s.Tap("[Cerrar]"));
            s.Tap("[Sincronizar]");
            Uploaded(s, "E-001", 3, 9, 30);
            Uploaded(s, "E-003", 3, 13, 0);
        }

        // Invertir: the visits of two days trade places.
        [Fact]
        public void DaySwapSwapsTwoDays()
        {
            var s = Calendar();
            s.Tap("[Reagendar]");
            s.Pick("Fecha:", Day(1));
            s.Phone.Do("pick " + (s.Line("Fecha Destino") + 1) + " " + Day(2));
            Assert.Contains("Los días se intercambiaron correctamente", s.Tap("[Invertir]"));
            s.Tap("[Cerrar]");
            s.Tap("[Sincronizar]");
            Uploaded(s, "E-004", 2, 10, 0);
            Uploaded(s, "E-005", 1, 12, 0);
        }

        // A visit can't be moved into the past: refused after the confirmation, put back, nothing stored.
        [Fact]
        public void DragIntoThePastIsRefused()
        {
            var s = Calendar();
            s.Type(Day(0) + " 09:30", Day(0) + " 00:00");
            Assert.Contains("[Alerta] No puedes mover la visita a una fecha pasada.", s.Tap("[Aceptar]"));
            Assert.Contains(Day(0) + " 09:30-10:30 Juan Pérez", s.Screen);
            s.Tap("(back.png)");
            Assert.Contains(Day(0) + " 09:30-10:30 Juan Pérez", s.Tap("[Calendario]"));
        }

        // A day before every planned day of the cycle is not available: refused after the confirmation and put back.
        [Fact]
        public void DragBeforeThePlannedDaysIsRefused()
        {
            var s = AppSession.NewDevice();
            foreach (var day in s.Server.Table("CycleDayPlanningArray").Where(d => (int)d["DayNo"] < 17))
            {
                s.Server.Save("CycleDayPlanningArray", new Newtonsoft.Json.Linq.JObject { ["Date"] = day["Date"], ["CycleId"] = 11 });
            }
            s.SignIn(AppSession.Email);
            s.Login(AppSession.User, AppSession.Password);
            s.Tap("[Calendario]");
            s.Type("Distribuidora Médica", Day(1) + " 18:00");
            Assert.Contains("[Alerta] No puedes mover la visita fuera del horario del calendario.", s.Tap("[Aceptar]"));
            Assert.Contains(Day(2) + " 12:00-13:00 Distribuidora Médica", s.Screen);
        }

        // Within the tolerance (30 min) of another pending visit the drop is denied (rule SCHEDULE_ASK 1).
        [Fact]
        public void DragOntoAnotherVisitIsRefused()
        {
            var s = Calendar();
            Assert.Contains("[Alerta] Ya tienes una visita en ese horario.", s.Type("Distribuidora Médica", Day(1) + " 10:15"));
            s.Tap("(back.png)");
            Assert.Contains(Day(2) + " 12:00-13:00 Distribuidora Médica", s.Tap("[Calendario]"));
        }

        // A registered visit is put back without a word.
        [Fact]
        public void RegisteredVisitStaysPut()
        {
            var s = Calendar();
            string screen = s.Type("Laura Martínez", Day(1) + " 15:00");
            Assert.DoesNotContain("[Alerta]", screen);
            Assert.Contains(Day(-1) + " 12:20-13:20 Laura Martínez", screen);
        }

        // The preview's Reagendar refuses a date after the cycle's end.
        [Fact]
        public void RescheduleOutsideTheCycleIsRefused()
        {
            var s = Calendar();
            s.Tap("Hospital Ángeles");
            s.Tap("[Reagendar]");
            s.Phone.Do("tap " + (s.Line("Fecha Reagendada") + 1));
            s.Pick("Fecha:", Day(20));
            Assert.Contains("[Alerta] La nueva fecha debe estar dentro del ciclo actual.", s.Tap("[Reagendar]"));
        }

        // Invertir needs the origin day before the destination day.
        [Fact]
        public void SwapOfADayWithItselfIsRefused()
        {
            var s = Calendar();
            s.Tap("[Reagendar]");
            Assert.Contains("Selecciona los días a intercambiar.", s.Tap("[Invertir]"));
        }
    }
}
