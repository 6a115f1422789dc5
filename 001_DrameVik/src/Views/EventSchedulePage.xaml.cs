/*
 * Page whose constructor builds its XAML and recolors the app's main page bar from a resource;
 * clicks toggle the open state of the date element.
 */
using System;
using DrameVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventSchedulePage : ContentPage
    {
        public EventSchedulePage()
        {
            InitializeComponent();
			((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
		}

		void Handle_Clicked(object sender, System.EventArgs e)
		{
			// Flips the current state, so successive clicks alternate between open and closed.
			date.IsOpen = !date.IsOpen;
		}
	}
}
