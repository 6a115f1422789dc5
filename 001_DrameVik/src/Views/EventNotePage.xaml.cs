/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DrameVik.ViewModels;

namespace DrameVik.Views
{
    public partial class EventNotePage : ContentPage
    {
        public EventNotePage()
        {
            // Creates the XAML-declared elements, so they exist only after this call.
            InitializeComponent();                
        }

    }
}
