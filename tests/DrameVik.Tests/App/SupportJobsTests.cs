/*
 * These tests mix taps on the AppSession with direct reads of the running app: the repository from
 * its Ninject kernel, the Realm database and the server's pulled tables. ServerRow reads an
 * uploaded row after a sync; Repository counts messages before and after an action; SetSleepDate
 * rewrites the stored last-sleep time between a sleep and a resume so the resume checks see a
 * clock moved back or a new day. Each test builds its own logged-in session.
 */
using System;
using System.Linq;
using DrameVik.Repositories;
using DrameVik.Services;
using Ninject;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrameVik.Tests.App
{
    // Messages, statistics, support, profile, support tools, reminders and the resume checks, typed as the user would.
    [Collection("App")]
    public class SupportJobsTests
    {
        /// <summary>
        /// Keys are compared as strings so an int such as 1 or 1001 matches the JSON value; Last
        /// takes the newest match and throws when none matches.
        /// </summary>
        static JObject ServerRow(AppSession s, string table, string key, object value) =>
            ((JArray)s.Server.Pull(101, null)[table]).Children<JObject>().Last(r => r[key]?.ToString() == value.ToString());

        static void OpenMessages(AppSession s)
        {
            s.Tap("<Clientes>");
            s.Tap("(message.png)");
        }

        /// <summary>
        /// Resolved from the current App's kernel on each access, so it always reads the app of the
        /// session just started.
        /// </summary>
        static IDefaultRepository Repository => ((DrameVik.App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();

        [Fact]
        public void ReadMessageLowersTheBadgeAndIsUploadedAsRead()
        {
            var s = AppSession.LoggedIn();
            // The badge shows this count in brackets; reading one message removes that text and
            // lowers the count by one.
            int unread = Repository.GetAllMessages(false).Count;
            s.Tap("<Clientes>");
            Assert.True(s.Phone.Find("(" + unread + ")") > 0, s.Screen);
            s.Tap("(message.png)");
            s.Tap("[Mensajes]");
            Assert.Contains("Revisa el plan de visitas", s.Tap("Bienvenida al ciclo 12"));
            s.Tap("[Cerrar]");
            s.Tap("(back.png)");
            Assert.Equal(0, s.Phone.Find("(" + unread + ")"));
            Assert.Equal(unread - 1, Repository.GetAllMessages(false).Count);
            s.Tap("(sync.png)");
            // After the sync the server's message 1 carries a ReadDate.
            Assert.NotEqual(JTokenType.Null, ServerRow(s, "MessageArray", "MessageId", 1)["ReadDate"].Type);
        }

        // Tab 0 is Avisos (system notices), tab 1 Mensajes: each button acts on its own tab and asks in its words.
        [Fact]
        public void DeleteAllOnTheNoticesTabLeavesTheMessages()
        {
            var s = AppSession.LoggedIn();
            s.Phone.Do("sleep");
            s.Phone.Do("resume");
            OpenMessages(s);
            Assert.True(s.Phone.Find("Muestras pendientes por recibir") > 0, s.Screen);
            // [B] is the delete-all button of tab 0; its question and Si wipe the notices only.
            Assert.Contains("¿Deseas eliminar todas las notificaciones?", s.Tap("[B]"));
            s.Phone.Do("answer Si");
            Assert.Equal(0, s.Phone.Find("Muestras pendientes por recibir"));
            s.Tap("[Mensajes]");
            // Swiping the message row left shows its Delete.png button.
            s.Phone.Do("swipe " + s.Line("Bienvenida al ciclo 12") + " left");
            Assert.Contains("¿Deseas eliminar el mensaje?", s.Tap("(Delete.png)"));
            s.Phone.Do("answer Aceptar");
            Assert.Equal(0, s.Phone.Find("Bienvenida al ciclo 12"));
        }

        [Fact]
        public void SystemMessageTextComesOnceAndAMissingCodeSaysSo()
        {
            var s = AppSession.LoggedIn();
            var repository = Repository;
            // A known code gives a single entry with its text; an unknown one still gives a single
            // entry, "Error: " followed by the code.
            Assert.Equal("¿Deseas eliminar el mensaje?", Assert.Single(repository.GetSystemMessage("ID0321")).Description);
            Assert.Equal("Error: ID9999", Assert.Single(repository.GetSystemMessage("ID9999")).Description);
        }

        // The page shows what the sync stored, and opening it fetches nothing: none before the sync, then the sync's.
        [Fact]
        public void StatisticsShowCoverageByCustomerType()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Reportes & Estadísticas");
            s.Tap("(back.png)");
            // Opened a second time before any sync, the page still lacks the totals.
            Assert.DoesNotContain("Totales: DCTR 2", s.Tap("Reportes & Estadísticas"));
            s.Tap("(back.png)");
            s.Tap("<Visitas>");
            s.Tap("[Sincronizar]");
            s.Tap("<Más>");
            string screen = s.Tap("Reportes & Estadísticas");
            Assert.Contains("Totales: DCTR 2", screen);
        }

        [Fact]
        public void SupportContactOpensWhatsAppAndAboutOpensTheSite()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("> Soporte");
            // The support entry hands a whatsapp send address to the phone to open.
            Assert.Contains("[Abrir] whatsapp://send/?phone=", s.Tap("Soporte x WhatsApp"));
            s.Tap("(back.png)");
            s.Tap("Acerca De");
            Assert.Contains("[Abrir] ", s.Tap("www."));
        }

        [Fact]
        public void ProfileAliasAndPersonalEmailAreUploaded()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("(user.png)");
            // The alias field is found by its current value; "Ana" goes up as the employee's
            // Title.
            s.Type("«Representante médico»", "Ana");
            s.Phone.Do("type " + (s.Line("Email Personal") + 1) + " ana@correo.example");
            Assert.Contains("La información se guardó correctamente", s.Tap("[Guardar]"));
            s.Tap("(sync.png)");
            var employee = ServerRow(s, "EmployeeArray", "EmployeeId", 1001);
            Assert.Equal("Ana", (string)employee["Title"]);
            Assert.Equal("ana@correo.example", (string)employee["Email2"]);
        }

        [Fact]
        public void SyncLogListsTheSavedProfileAsPending()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");
            s.Tap("(user.png)");
            s.Tap("[Guardar]");
            s.Tap("<Más>");
            s.Tap("Herramientas de Soporte");
            string log = s.Tap("Historial Sync");
            // The saved profile is listed as not sent, dated today in the app's date format.
            Assert.Contains("> Edición datos de usuario | No | F.Registro | " + DateTime.Now.ToString(DrameVik.Global.Default.DateFormat), log);
            // Marked as sent from its row, it stays sent when marked again.
            for (int i = 0; i < 2; i++)
            {
                // Both passes expect Si, so marking a sent row again keeps it sent.
                s.Tap("> Edición datos de usuario");
                Assert.Contains("> Edición datos de usuario | Si |", s.Tap("[Aceptar]"));
            }
        }

        [Fact]
        public void DateRepairRecomputesTheStoredDates()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Más>");
            s.Tap("Herramientas de Soporte");
            s.Tap("Reiniciar configuración de fechas");
            string shown = s.Tap("Ejecutar configuración de fechas");
            Assert.DoesNotContain("[Error]", shown);
            // Every stored shipment must have a UTC status date; with no shipments stored the
            // check passes.
            Assert.All(DBService.GetRealmInstance().All<DrameVik.Models.KShipments>(), k => Assert.NotNull(k.UtcStatusChangeDate));
        }

        [Fact]
        public void SleepSchedulesTheUnreadMessageReminder()
        {
            var s = AppSession.LoggedIn();
            int unread = Repository.GetAllMessages(false).Count;
            string shown = s.Phone.Do("sleep");
            Assert.Contains("[Notificación programada", shown);
            // The reminder text carries the same count that lowers the message badge.
            Assert.Contains("] Aviso: Tiene " + unread, shown);
        }

        static void SetSleepDate(DateTime date)
        {
            var realm = DBService.GetRealmInstance();
            // The write runs inside a Realm transaction, and Single needs exactly one stored login
            // row.
            realm.Write(() => realm.All<DrameVik.Models.KLoginInfo>().Single().LastOnSleepDate = date.ToTimeOffset());
        }

        [Fact]
        public void ResumeWithTheClockSetBackAsksToLogInAgain()
        {
            var s = AppSession.LoggedIn();
            s.Phone.Do("sleep");
            // A sleep time one minute ahead makes now earlier than the last sleep, which the
            // resume reads as a clock set back.
            SetSleepDate(DateTime.Now.AddMinutes(1));
            string shown = s.Phone.Do("resume");
            Assert.Contains("La hora de tu dispositivo está mal configurada", shown);
            Assert.True(s.Phone.Find("[Entrar]") > 0, shown);
        }

        [Fact]
        public void ResumeOnANewDayClosesTheSession()
        {
            var s = AppSession.LoggedIn();
            s.Phone.Do("sleep");
            // A sleep time a day back puts the resume on a new day, which closes the session and
            // returns to the login page.
            SetSleepDate(DateTime.Now.AddDays(-1));
            string shown = s.Phone.Do("resume");
            Assert.Contains("Cerrando sesión", shown);
            Assert.True(s.Phone.Find("[Entrar]") > 0, shown);
        }
    }
}
