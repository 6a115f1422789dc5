using System;
using System.Linq;
using DrameVik.Services;
using Xamarin.Forms;
using Xunit;

namespace DrameVik.Tests.App
{
    // The jobs that start the app: first sign-in, login, sync, password recovery and a restart.
    [Collection("App")]
    public class StartJobsTests
    {
        // "Usar otro Metodo": service and territory, the first sync (its history reaches the server), then the login page.
        [Fact]
        public void FirstSignInWithServiceAndTerritorySyncsAndOpensLogin()
        {
            var s = AppSession.NewDevice();
            s.Tap("[Usar otro Metodo]");
            s.Type("ID Servicio:", "3");
            s.Type("ID Territorio:", "101");
            s.Tap("[Comenzar]");

            Assert.Contains("Hola Ana, Bienvenida!", s.Screen);
            Assert.True(s.Phone.Find("Usuario:") > 0, s.Screen);
            Assert.Equal(101, (int)s.Server.History.Single()["TerritoryId"]);
            Assert.NotNull(new SyncHistoryService().GetLastEvent());
        }

        [Fact]
        public void SignInWithAnUnknownTerritoryIsRefused()
        {
            var s = AppSession.NewDevice();
            s.Tap("[Usar otro Metodo]");
            s.Type("ID Servicio:", "3");
            s.Type("ID Territorio:", "999");

            Assert.Contains("No se encontró un usuario", s.Tap("[Comenzar]"));
            Assert.True(s.Phone.Find("ID Territorio:") > 0, s.Screen);
            Assert.Empty(s.Server.History);
        }

        // Remembered user: the four tabs with their view models; after a restart the user and password are filled in.
        [Fact]
        public void LoginShowsTheFourTabsAndRemembersTheUser()
        {
            var s = AppSession.NewDevice();
            s.SignIn(AppSession.Email);
            s.Tap("Interruptor: no");
            s.Login(AppSession.User, AppSession.Password);

            var tabs = (TabbedPage)((DrameVik.App)Application.Current).MainPageReference.RootPage;
            Assert.IsType<DrameVik.ViewModels.MenuViewModel>(tabs.BindingContext);
            Assert.Equal(new[] { "EventsPageModel", "CustomerHomeViewModel", "SamplesPageModel", "MenuViewModel" },
                tabs.Children.Select(p => p.BindingContext.GetType().Name));
            s.Restart();
            Assert.Contains("Usuario: «alopez»", s.Screen);
            s.Tap("[Entrar]");
            Assert.True(s.Phone.Find("<Visitas>") > 0, s.Screen);
        }

        // Empty fields: each one named once; then a wrong password.
        [Fact]
        public void EmptyFieldsAndAWrongPasswordAreRefused()
        {
            var s = AppSession.NewDevice();
            s.SignIn(AppSession.Email);

            Assert.Contains("Aviso: Escribe tu usuario. Escribe tu contraseña" + Environment.NewLine, s.Tap("[Entrar]"));
            Assert.Contains("Usuario o contraseña incorrectos", s.Login(AppSession.User, "Koala2026"));
            Assert.Equal(0, s.Phone.Find("<Visitas>"));
        }

        // A profile change (USRP in KEntitySyncLog) is uploaded by [Sincronizar], then the pull and the history.
        [Fact]
        public void SyncFromVisitsUploadsTheLocalChangeAndRecordsTheHistory()
        {
            var s = AppSession.LoggedIn();
            s.Tap("[Perfil]");
            s.Phone.Do("type " + (s.Line("Email Personal") + 1) + " ana@casa.example");
            s.Tap("[Guardar]");
            var before = DateTimeOffset.Now;

            Assert.DoesNotContain("[Alerta]", s.Tap("[Sincronizar]"));
            Assert.Contains(s.Server.Pull(101, before)["EmployeeArray"], e => (string)e["Email2"] == "ana@casa.example");
            Assert.Equal("MANUAL", (string)s.Server.History.Last()["SynchronizationType"]);
            Assert.Empty(new DBService().GetEntitiesIndexToUpload(false).EntityLogArray);
            Assert.Contains("Hace un momento", s.Screen);
        }

        [Fact]
        public void SyncFromCustomersSucceeds()
        {
            var s = AppSession.LoggedIn();
            s.Tap("<Clientes>");

            Assert.DoesNotContain("[Alerta]", s.Tap("(sync.png)"));
            Assert.Equal(0, s.Phone.Find("Sinc. Fallida"));
            Assert.Equal(2, s.Server.History.Count);
        }

        // From the login page, before any session: the server mails the stored user's password.
        [Fact]
        public void PasswordRecoveryAsksTheServerToMailThePassword()
        {
            var s = AppSession.NewDevice();
            s.SignIn(AppSession.Email);
            s.Tap("¿Olvidaste tu contraseña?");

            Assert.Contains("Se envió un correo", s.Tap("[Enviar contraseña]"));
            Assert.Contains(s.Server.Requests, r => (string)r["Request"] == "Contraseña enviada" && (string)r["Email"] == AppSession.Email);
            Assert.True(s.Phone.Find("Usuario:") > 0, s.Screen);
        }

        // The data survived: the login page opens (not the sign-in) and the stored user logs in.
        [Fact]
        public void RestartOpensTheLoginPage()
        {
            var s = AppSession.LoggedIn();
            s.Restart();

            Assert.Contains("Usuario: «»", s.Screen);
            Assert.Equal(0, s.Phone.Find("Correo Electrónico"));
            s.Login(AppSession.User, AppSession.Password);
            Assert.True(s.Phone.Find("<Visitas>") > 0, s.Screen);
        }
    }
}
