/*
 * Builds a support menu page: the constructor hides the back button, recolors the navigation bar,
 * then reads module rules from DBService and adds five SupportView tiles to two layouts, three in
 * flexLayout and two in flexLayout2. Each tile's border and image follow the rule whose ModuleCode
 * equals the tile's ID. A tile whose rule exists and is not Visible gets the gray border and
 * alternate image; otherwise it gets the orange border and default image.
 */
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Services;
using DrameVik.Models;
using DrameVik.Views.Templates;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportPage : ContentPage
    {
        public SupportPage()
        {
            // The bar color is read from the application resource "BackgroudHomeColor" and set on
            // the app's MainPageReference, so this lookup throws if that key is absent.
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];

            // InitializeComponent must run before flexLayout and flexLayout2 are touched, because
            // those fields are created from the XAML.
            InitializeComponent();

            DBService dBService2 = new DBService();
            // Each code is looked up with SingleOrDefault: a missing code gives null and the
            // default look, while two rules sharing one code make it throw.
            var modules = dBService2.getModuleRules();

            // INICIO COLUMNA

            var permission = modules.Where(s => s.ModuleCode == "WAPP").SingleOrDefault();
            var sp = new SupportView();
            sp.BackgroundColor = Color.White;
            // Example: a WAPP rule with Visible false gives #D8D8D8 and wappop.png; no rule or
            // Visible true gives #F68D2E and wapp.png.
            sp.border = permission != null && !permission.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            sp.Title = "Soporte x WhatsApp";
            sp.image = permission != null && !permission.Visible ? "wappop.png" : "wapp.png";
            // ID holds the same ModuleCode used to style the tile.
            sp.ID = "WAPP";
            flexLayout.Children.Add(sp, 0, 1);

            permission = modules.Where(s => s.ModuleCode == "LSOP").SingleOrDefault();
            sp = new SupportView();
            sp.BackgroundColor = Color.White;
            sp.border = permission != null && !permission.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            sp.Title = "Llamar a Soporte";
            sp.image = permission != null && !permission.Visible ? "llphoneop.png" : "llphone.png";
            sp.ID = "LSOP";
            flexLayout.Children.Add(sp, 1, 1);

            permission = modules.Where(s => s.ModuleCode == "EMAI").SingleOrDefault();
            sp = new SupportView();
            sp.BackgroundColor = Color.White;
            sp.border = permission != null && !permission.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            sp.Title = "Solicitud Soporte por Correo";
            // Both branches yield email.png, so only the border reflects the EMAI state.
            sp.image = permission != null && !permission.Visible ? "email.png" : "email.png";
            sp.ID = "EMAI";
            flexLayout.Children.Add(sp, 2, 1);
            // FIN COLUMNA

            // INICIO COLUMNA 2
            permission = modules.Where(s => s.ModuleCode == "WIFI").SingleOrDefault();
            sp = new SupportView();
            sp.BackgroundColor = Color.White;
            sp.border = permission != null && !permission.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            sp.Title = "Velocidad Wifi / Datos";
            sp.image = permission != null && !permission.Visible ? "wifispeedop.png" : "wifispeed.png";
            sp.ID = "WIFI";
            // The second group reuses index positions 0 and 1 in flexLayout2.
            flexLayout2.Children.Add(sp, 0, 1);

            permission = modules.Where(s => s.ModuleCode == "TUSO").SingleOrDefault();
            sp = new SupportView();
            sp.BackgroundColor = Color.White;
            sp.border = permission != null && !permission.Visible ? Color.FromHex("#D8D8D8") : Color.FromHex("#F68D2E");
            sp.Title = "Tips de Uso";
            sp.image = permission != null && !permission.Visible ? "tideaop.png" : "tidea.png";
            sp.ID = "TUSO";
            flexLayout2.Children.Add(sp, 1, 1);
            // FIN COLUMNA 2

        }
    }
}
