/*
 * Shows the app version on a button, recolors the shared navigation bar from the app's resources,
 * and hides this page's back button.
 */
using System;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
            btnAbout.Text = "versión: "+App.Version;

            // This title appears on the back button of pages pushed on top of this one.
            NavigationPage.SetBackButtonTitle(this, "Atras");
            (Xamarin.Forms.Application.Current as App).MainPageReference.BarBackgroundColor = (Color)App.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
        }

       
    }
}
