/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout declared in its XAML.
 */
using DrameVik.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class CustomerRelationshipsPage : ContentPage
    {
        public CustomerRelationshipsPage()
        {
            InitializeComponent();
        }
    }
}
