using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyRegisteredListPage : ContentPage
    {
        // The list is read again on each return (after filling or editing a survey).
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as ViewModels.SurveyRegisteredListViewModel)?.LoadData();
        }

        public SurveyRegisteredListPage()
        {
            // Builds the XAML; its bindings resolve against a BindingContext assigned from
            // outside.
            InitializeComponent();
        }
    }
}
