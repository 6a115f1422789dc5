using System;
using System.IO;
using System.Linq;
using DrameVik.Host;
using Xunit;

namespace DrameVik.Tests.App
{
    // The app's tests share Forms' process-wide state, so they run one at a time.
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }

    // Starts the app through the host's own start code on a fresh device, against the CRM server stand-in
    // on a free loopback port, and signs in and logs in as the seeded user would by typing.
    public sealed class AppSession
    {
        public const string Email = "ana.lopez@dramevik.example";
        public const string User = "alopez";
        public const string Password = "Kanguro2026";

        public readonly global::CrmServer.Store Server;
        public readonly string Url;
        public Phone Phone;

        AppSession()
        {
            string home = Path.Combine(Path.GetTempPath(), "drvk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            // The functions server stand-in every virtual call of the run goes to (RESTClient reads its address once).
            new DrameVik.Tests.VisitaVirtual.FunctionsServerFixture();
            var app = global::CrmServer.Server.Start("http://127.0.0.1:0");
            Url = app.Urls.First();
            Server = (global::CrmServer.Store)app.Services.GetService(typeof(global::CrmServer.Store));
        }

        // A new device with no data: the app opens on the first sign-in.
        public static AppSession NewDevice()
        {
            var session = new AppSession();
            // And a new app process: the CRM config the app keeps while it runs is read again, from this device.
            DrameVik.Global.Default.CrmConfigModel = null;
            session.Phone = Start.App(session.Url);
            return session;
        }

        public static AppSession LoggedIn()
        {
            var session = NewDevice();
            session.SignIn(Email);
            session.Login(User, Password);
            Assert.True(session.Phone.Find("<Visitas>") > 0, session.Screen);
            return session;
        }

        public string Screen => string.Join(Environment.NewLine, Phone.Lines);

        // Types into, taps or picks the first line that holds the text; returns what was shown and the screen.
        public string Type(string line, string text) => Phone.Do("type " + Line(line) + " " + text);

        public string Tap(string line) => Phone.Do("tap " + Line(line));

        public string Pick(string line, string value) => Phone.Do("pick " + Line(line) + " " + value);

        public int Line(string text)
        {
            int n = Phone.Find(text);
            Assert.True(n > 0, "No line holds «" + text + "»:" + Environment.NewLine + Screen);
            return n;
        }

        public string SignIn(string email)
        {
            Type("Correo Electrónico:", email);
            return Tap("[Comenzar]");
        }

        public string Login(string user, string password)
        {
            Type("Usuario:", user);
            Type("Contraseña:", password);
            return Tap("[Entrar]");
        }

        // Starts the app again over the same device data, as after the phone closed it.
        public void Restart()
        {
            Phone.Do("quit");
            Phone = Start.App(Url);
        }
    }
}
