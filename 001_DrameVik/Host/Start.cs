// The start, as the phone's platform head does it: Forms' platform, the device classes, the app and its start.
// Tests start the app through here too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DrameVik.Host
{
    public static partial class Start
    {
        static UiThread ui;
        internal static Phone phone;

        // Creates the app as the Android head's activity does (LoadApplication(new App()), no platform modules) and
        // starts it against the CRM server at crmUrl (null: DRAMEVIK_CRM_URL, else the addresses in Constants).
        public static Phone App(string crmUrl = null)
        {
            // The head gives the app its version (About shows it, the sync status sends it).
            DrameVik.App.Version = typeof(DrameVik.App).Assembly.GetName().Version.ToString(3);
            return Run(() => new DrameVik.App(), crmUrl);
        }

        // Sets up the platform (once), then creates and starts the application on the main thread.
        public static Phone Run(Func<Application> make, string crmUrl = null)
        {
            if (ui == null)
            {
                ui = new UiThread(e => phone?.Failed(e));
                Device.PlatformServices = new PlatformServices(ui);
                Device.Info = new PhoneInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                RegisterDevices();
                UserDialogs.Show = m => phone.Show(m);
                UserDialogs.Ask = (q, choices) => phone.Ask(q, choices);
                Xamarin.Essentials.Launcher.Opened = uri => phone.Show("[Abrir] " + uri);
                MessagingCenter.Subscribe<Page, AlertArguments>(ui, Page.AlertSignalName, async (page, alert) =>
                {
                    var choices = new[] { alert.Accept, alert.Cancel }.Where(c => c != null).ToList();
                    string answer = await phone.Ask(alert.Title + ": " + alert.Message, choices);
                    alert.SetResult(answer != null && answer == alert.Accept);
                });
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(ui, Page.ActionSheetSignalName, async (page, sheet) =>
                {
                    var choices = sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(c => c != null).ToList();
                    sheet.SetResult(await phone.Ask(sheet.Title, choices));
                });
            }
            PointAt(crmUrl ?? Environment.GetEnvironmentVariable("DRAMEVIK_CRM_URL"));
            phone?.Abandon();
            var started = new Phone(ui);
            ((PlatformServices)Device.PlatformServices).Quit = () => started.Closed = true;
            phone = started;
            // The device has its location on and its starting position before the app starts and asks for it.
            Xamarin.Essentials.Geolocation.Enabled = true;
            string gps = Environment.GetEnvironmentVariable("DRAMEVIK_GPS");
            if (gps != null)
            {
                string[] at = gps.Split(',');
                started.Position(double.Parse(at[0], CultureInfo.InvariantCulture), double.Parse(at[1], CultureInfo.InvariantCulture));
            }
            ui.Send(_ =>
            {
                while (PopupNavigation.PopupStack.Count > 0)
                {
                    PopupNavigation.PopAsync(false);
                }
                Application app = make();
                // A page pushed over another appears during the push, before the caller goes on, as on the phone.
                app.DescendantAdded += (sender, e) =>
                {
                    if (e.Element is Page page && page.Parent is NavigationPage nav && nav.RootPage != page)
                    {
                        page.IsPlatformEnabled = true;
                        page.SendAppearing();
                    }
                };
                app.SendStart();
            }, null);
            started.Refresh();
            return started;
        }

        // The CRM server's address replaces scheme, host and port in Constants' Url* fields that name the
        // CRM host; the paths stay as written.
        static void PointAt(string crmUrl)
        {
            if (string.IsNullOrEmpty(crmUrl))
            {
                return;
            }
            var server = new Uri(crmUrl);
            string host = new Uri(Constants.UrlPullSync).Host;
            foreach (FieldInfo field in typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.Name.StartsWith("Url") && field.FieldType == typeof(string) && !field.IsLiteral
                    && Uri.TryCreate((string)field.GetValue(null), UriKind.Absolute, out Uri uri) && uri.Host == host)
                {
                    string address = (string)field.GetValue(null);
                    field.SetValue(null, server.GetLeftPart(UriPartial.Authority) + address.Substring(uri.GetLeftPart(UriPartial.Authority).Length));
                }
            }
        }
    }
}
