/*
 * Gives the page a parameterless constructor that only builds its XAML-defined layout.
 */
using Acr.UserDialogs;
using DrameVik.CustomViews;
using DrameVik.Entities;
using DrameVik.Utility;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DrameVik.CustomViews.KDatePickerPopup;
using static DrameVik.CustomViews.KDialPadPopup;
using static DrameVik.CustomViews.SyncfusionAutocomplete;
using static DrameVik.Utility.CusAuxiliaryFunc;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application;
using static Xamarin.Forms.PlatformConfiguration.WindowsSpecific.Application;
namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidationListPage : ContentPage
    {
        /// <summary>
        /// Takes no arguments, so the page is created with no data passed in.
        /// </summary>
        public ValidationListPage()
        {
            // Loads the compiled XAML and creates its named elements, so any code using those
            // elements must run after this call.
            InitializeComponent();
        }
    }
}
