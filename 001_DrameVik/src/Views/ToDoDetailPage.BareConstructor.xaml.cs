/*
 * Gives the partial page a parameterless constructor that does nothing beyond building its
 * XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Realms;
using DrameVik.Database;
using DrameVik.Helpers;
using DrameVik.Pages;
using Syncfusion.SfNumericTextBox.XForms;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.PopupLayout;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToDoDetailPage : ContentPage
    {
        public ToDoDetailPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
