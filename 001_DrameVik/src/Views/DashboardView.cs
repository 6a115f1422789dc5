/*
 * Code-behind for a dashboard page whose constructor builds its XAML layout and sets the
 * back-button title.
 */
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.Border;
using System.Runtime.CompilerServices;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Security.Claims;
using SignaturePad.Forms;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardView : ContentPage
    {
        public DashboardView()
        {
            // Builds the XAML layout, which the XamlCompilation attribute compiles at build time.
            InitializeComponent();

            // Sets the back-button title on pages pushed above this one in a NavigationPage, not
            // on this page.
            NavigationPage.SetBackButtonTitle(this, "");
        }
    }
}
