using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlFilePath("Views/CustomerHomeBoardPage.xaml")]
    public partial class CustomerHomeBoardPage : ContentPage
    {
    }
}
