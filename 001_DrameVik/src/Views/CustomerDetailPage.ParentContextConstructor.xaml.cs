/*
 * Builds the customer detail page from its compiled XAML and makes the page's parent element its
 * binding context.
 */
using DrameVik.Helpers;
using DrameVik.Logic;
using DrameVik.Model;
using Plugin.Connectivity;
using Realms;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Views.Maps;
using Syncfusion.DataSource;
using System.Timers;
using Rg.Plugins.Popup.Extensions;
using Xamarin;
using Microsoft.AppCenter.Analytics;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerDetailPage : ContentPage
	{
		public CustomerDetailPage()
		{
			// Loads the XAML layout, so bindings declared there resolve against the context set
			// next.
			InitializeComponent();
			// Parent is read only once, so later parent changes don't update the binding context.
			BindingContext = this.Parent;
		}
	}
}
