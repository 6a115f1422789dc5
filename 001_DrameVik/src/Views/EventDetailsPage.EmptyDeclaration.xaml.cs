using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class EventDetailsPage : ContentPage
    {
    }
}
