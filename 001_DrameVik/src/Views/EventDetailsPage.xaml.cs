/*
 * Builds the event details screen at run time from CRM configuration entries. The constructor sets
 * the bar color, loads the customer logo and shows a loading dialog. OnAppearing subscribes to the
 * view model's property changes. When IsLoaded turns true, the matching configuration sections are
 * filtered, sorted and turned into views by GetControlForSection, appended to stkGeneral, and then
 * the loading dialog is hidden.
 */
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.ViewModels;
using System;
using System.Linq;
using Acr.UserDialogs;
using DrameVik.Views.Templates;
using Realms;
using Rg.Plugins.Popup.Services;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using ListView = Syncfusion.SfDataGrid.XForms.SfDataGrid;

namespace DrameVik.Views
{
    public partial class EventDetailsPage : ContentPage
    {
        /// <summary>
        /// Read from BindingContext on every access, so it is null whenever the context is not an
        /// EventDetailsViewModel.
        /// </summary>
        private EventDetailsViewModel _viewModel => BindingContext as EventDetailsViewModel;

        public EventDetailsPage()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            InitializeComponent();
            // Formats Constants.UrlCrmImage with the session's Service and SalesForceId, then
            // appends Custimg and ".png" to form the logo URL.
            var custLogo = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId) + Global.Default.Custimg + ".png";
            theImage.Source = custLogo;
            // This dialog is hidden only in the IsLoaded handler, after the sections are built.
            UserDialogs.Instance.ShowLoading("Espere", MaskType.Black);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                // Subscribes only if a view model is already bound when the page appears;
                // otherwise no sections are ever built.
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // WithSignature changes are matched here but need no page-level action.
                case nameof(_viewModel.WithSignature):                    
                    break;
                case nameof(_viewModel.IsLoaded):
                    // IsLoaded is read through .Value, so it must hold a value when this
                    // notification is raised.
                    if (_viewModel.IsLoaded.Value)
                    {                        
                        // With null or empty configuration no sections are added, but the loading
                        // dialog is still hidden below.
                        if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                        {
                            if (!_viewModel.VirtualCallEvent)
                            {
                                // Keeps visible section entries of the regular event-register
                                // section whose customer type matches the selected item or is
                                // "ALL", ordered by Sort; entries with Sort 2 and 1 are added as
                                // 1, then 2.
                                foreach (var section in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_EVENT_REGISTER_SECTION && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                                {
                                    var c = GetControlForSection(section);
                                    stkGeneral.Children.Add(c);
                                }
                            } else
                            {
                                // Uses the same filter and order as the regular branch, but
                                // against the virtual-call section.
                                foreach (var section in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_EVENT_REGISTER_VIRTUAL_CALL && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                                {
                                    var c = GetControlForSection(section);
                                    stkGeneral.Children.Add(c);
                                }
                            }
                            
                        }           
                        UserDialogs.Instance.HideLoading();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a section's CrmField to its view and gives each view the same view model as its
        /// BindingContext.
        /// </summary>
        private View GetControlForSection(CrmConfigModel model)
        {
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO)
            {
                return new EventDetInfo(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO || model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO2)
            {
                return new EventDetPromo(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES || model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES_MANUAL)
            {
                // The regular and manual sample field codes share one view type.
                return new EventDetSample(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_MATERIAL)
            {
                return new EventDetMaterial(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_NOTES)
            {
                return new EventDetNote(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_SIGNATURE)
            {
                return new EventDetSignature(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_PHOTO)
            {
                return new EventDetImage(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INVENT)
            {
                return new EventDetInventory(model) { BindingContext = _viewModel };
            }
            else if (model.CrmField == Constants.CRM_EVENT_DETAILS_NOTES_CLARIFICATION)
            {
                // SetNote runs before the count is taken, so the count passed to the view includes
                // whatever SetNote prepares.
                _viewModel.SetNote();
                var count = _viewModel.EventNoteClarificationCollection.Count();
                return new EventEditNoteClarification(model, count) { BindingContext = _viewModel };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_MULTIPLE)
            {
                return new EventDetMultiple(model) { BindingContext = _viewModel };
            } else if (model.CrmField == Constants.CRM_EVENT_REGISTER_ACOMPANIADO)
            {
                return new EventDetAccompanied(model) { BindingContext = _viewModel };
            }
            // An unrecognized field yields an empty StackLayout, so every selected section still
            // adds one child.
            return new StackLayout();
        }

    }
}
