/*
 * Popup page for event details: a button closes it, and two fields are shown once its view model
 * has a selected item.
 */
using System;
using DrameVik.Views;
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DrameVik.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class EventidDetailPage : PopupPage
  {
    private EventIdDetalViewModel _viewModel
    {
      get
      {
        // Yields null when the binding context is another type or unset.
        return BindingContext as EventIdDetalViewModel;
      }
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();
      // Rechecks visibility whenever a new binding context arrives.
      IsvisibleTxt();
    }

    public EventidDetailPage()
    {
      InitializeComponent();
    }
    async void Button_OnClicked(System.Object sender, System.EventArgs e)
    {
      // Closes the top popup with animation.
      await Rg.Plugins.Popup.Services.PopupNavigation.PopAsync(true);
    }

    public void IsvisibleTxt()
    {
      if (_viewModel != null && _viewModel.SelectedItem != null)
        {
          IDVISITA.IsVisible =true;
          IDFP.IsVisible =true;}
    }
  }
}
