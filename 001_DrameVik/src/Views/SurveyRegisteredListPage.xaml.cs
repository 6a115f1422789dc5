using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyRegisteredListPage : ContentPage
    {
        public SurveyRegisteredListPage()
        {
            // Builds the XAML; its bindings resolve against a BindingContext assigned from
            // outside.
            InitializeComponent();
        }
    }
}
