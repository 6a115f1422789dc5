/*
 * Xamarin.Forms page code-behind whose constructor only loads the page's XAML layout.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace DrameVik.Views
{
    public partial class EventDisplayImagePage : ContentPage
    {
        public EventDisplayImagePage()
        {
            InitializeComponent();
        }
    }
}
