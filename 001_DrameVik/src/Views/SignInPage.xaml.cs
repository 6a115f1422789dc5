/*
 * Switches the sign-in form between email mode and service mode. Each handler fades in the overlay
 * named test while shrinking its own button, swaps the visible entries and button, sets
 * ServiceMode and the prompt, then grows the other button as the overlay fades out. The two
 * handlers mirror each other.
 */
using System;
using System.Threading.Tasks;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInPage : ContentPage
    {
        /// <summary>
        /// Null when BindingContext is not a SignInViewModel, so setting ServiceMode would then
        /// throw.
        /// </summary>
        SignInViewModel _viewModel => BindingContext as SignInViewModel;
        public SignInPage()
        {
            InitializeComponent();

            // Starting transparent lets the first FadeTo(1) animate from zero.
            test.Opacity = 0;
        }

        public async void Change_service(object sender, EventArgs e)
        {
            test.IsVisible = true;
             await Task.WhenAll(test.FadeTo(1, 930, Easing.CubicInOut), btn1.ScaleTo(0, 950));

            // Pins the animations' end values before the swap below.
            btn1.Scale = 0;
            test.Opacity = 1;

            id_terr_entry.IsVisible = true;
            Id_terr.IsVisible = true;

            email_entry.IsVisible = false;
            id_serv.IsVisible = true;

            _viewModel.ServiceMode = true;

            Txt_lbl.Text = "Ingresa la información otorgada por Soporte para poder iniciar";

            btn1.IsVisible = false;
            btn2.IsVisible = true;

            // Starting at zero lets ScaleTo(1) grow the newly shown button.
            btn2.Scale = 0;

            await Task.WhenAll(btn2.ScaleTo(1, 950), test.FadeTo(0, 930));
            // Hidden after fading so the invisible overlay stops covering the form.
            test.IsVisible = false;
        }

        public async void Change_email(object sender, EventArgs e)
        {
            test.IsVisible = true;
            await Task.WhenAll(test.FadeTo(1, 930, Easing.CubicInOut), btn2.ScaleTo(0, 930));
            test.Opacity = 1;
            btn2.Scale = 0;
            
            id_terr_entry.IsVisible = false;
            Id_terr.IsVisible = false;

            email_entry.IsVisible = true;
            id_serv.IsVisible = false;

            _viewModel.ServiceMode = false;

            Txt_lbl.Text = "Ingresa tu Correo Electronico Empresarial para acceder";

            btn2.IsVisible = false;
            btn1.IsVisible = true;

            // Starting at zero lets ScaleTo(1) grow the newly shown button.
            btn1.Scale = 0;

            await Task.WhenAll(test.FadeTo(0, 930), btn1.ScaleTo(1, 930));
            test.IsVisible = false;
        }
    }
}
