/*
 * A reusable view shows a title taken from a config model and swaps a button icon as an expandable
 * section opens or closes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Views;
using DrameVik.ViewModels;
using DrameVik.Models;
using Syncfusion.SfPicker.XForms;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;
using System.Runtime.CompilerServices;
using System.Resources;
using Plugin.Connectivity;
namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetSample : ContentView
    {
        /// <summary>
        /// This is evaluated on every read, so it follows BindingContext changes and gives null
        /// when the context is not an EventDetailsViewModel.
        /// </summary>
        private EventDetailsViewModel _viewModel => BindingContext as EventDetailsViewModel;

        public EventDetSample()
        {
            InitializeComponent();
        }
        public EventDetSample(CrmConfigModel model) 
        {
            InitializeComponent();
            // The model must not be null, because Label is read from it directly.
            this.lblTitle.Text = model.Label;
            
        }

        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {

            // The icon follows expandableView2's current IsExpanded state, not the event
            // arguments.
            if (expandableView2.IsExpanded)
            {
                btnsamp.Source = "minus_icon.png";
            }
            else
            {
                btnsamp.Source = "btnmas.png";
            }
        }
    }
}
