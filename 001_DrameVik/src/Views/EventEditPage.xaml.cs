/*
 * Builds an event-registration form at runtime from CRM configuration held by the bound
 * EventEditViewModel. The constructor sets up the header image and the colour bindings, and shows
 * a loading indicator. OnAppearing subscribes to the view model's PropertyChanged event. When
 * IsLoaded turns true, the matching configuration entries are filtered and sorted, each is turned
 * into a section view by GetControlForSection and appended to stkGeneral, and then the indicator
 * is hidden. The back and home handlers ask for confirmation before handing off to the view model,
 * and the scroll handler toggles an image near the bottom of the content.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.ViewModels;
using DrameVik.Views.Templates;
using Syncfusion.ListView.XForms;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class EventEditPage : ContentPage
    {
        /// <summary>
        /// Holds the most recently fetched confirmation text; both button handlers overwrite it
        /// just before showing their alert.
        /// </summary>
        public string Mensaje { get; set; }

        /// <summary>
        /// Evaluates to null whenever BindingContext is not an EventEditViewModel; OnAppearing
        /// subscribes only when it is non-null, so the property-change handler runs only with a
        /// view model present.
        /// </summary>
        private EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        public EventEditPage()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];

            InitializeComponent();

            // Set the CachedImage source to display.
            var url = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);

            theImage.Source = url + Global.Default.Custimg + ".png";

            // This indicator stays up until OnViewModelPropertyChanged sees IsLoaded become true.
            UserDialogs.Instance.ShowLoading("Cargando", Acr.UserDialogs.MaskType.None);

            NavigationPage.SetHasBackButton(this, false);

            // One converter instance serves both bindings, so the background and border colours
            // are both derived from the same SelectedItem value.
            var converter = new ConverterHistoryEvent();

            var background = new Binding
            {
                Path = "SelectedItem",
                Mode = BindingMode.OneWay,
                Converter = converter
            };

            // A separate Binding object is created for each target property, although both use the
            // same path and converter.
            var border = new Binding
            {
                Path = "SelectedItem",
                Mode = BindingMode.OneWay,
                Converter = converter
            };
            
            // No Source is given, so these bindings resolve SelectedItem against the
            // BindingContext that test inherits.
            test.SetBinding(Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, background);
            test.SetBinding(Syncfusion.XForms.Border.SfBorder.BorderColorProperty, border);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Every other property change is ignored, and sections are built only when the loaded
            // flag is true.
            if (args.PropertyName == "IsLoaded")
            {
                if (_viewModel.IsLoaded.Value)
                {
                    // With a null or empty configuration no sections are added, but the loading
                    // indicator is still hidden.
                    if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                    {
                        // The express flag only switches which section constant is matched;
                        // otherwise both loops keep entries of CRM_SECTION type that are visible
                        // and whose customer type equals the selected item's or is "ALL". They are
                        // ordered by Sort, so entries with Sort 3, 1, 2 appear top to bottom as 1,
                        // 2, 3.
                        if (!_viewModel.ExpressEvent)
                        {
                            foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_EVENT_REGISTER_SECTION && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                            {
                                // Because the filter keeps only visible entries, this assignment
                                // sets FirmaVisible to true whenever a "Firma:" entry passes.
                                if (item.Label == "Firma:")
                                {
                                    Global.Default.FirmaVisible = item.Visible;
                                }

                                var view = GetControlForSection(item);
                                stkGeneral.Children.Add(view);
                            }
                        }
                        else
                        {
                            foreach (var item in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION && s.CrmSection == Constants.CRM_EXPRESS_EVENT_REGISTER_SECTION && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                            {
                                if (item.Label == "Firma:")
                                {
                                    Global.Default.FirmaVisible = item.Visible;
                                }

                                var view = GetControlForSection(item);
                                stkGeneral.Children.Add(view);
                            }
                        }
                    }

                    // Blocks the calling thread for 300 ms before the indicator is hidden.
                    Thread.Sleep(300);
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        /// <summary>
        /// Chooses the section view by CrmField and gives each view the configuration entry plus
        /// this page's view model as BindingContext. The promo, samples and material views also
        /// receive the selected customer's type and promotional specialty.
        /// </summary>
        private View GetControlForSection(CrmConfigModel model)
        {
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO)
            {
                // Express events use the alternate info view.
                if (!_viewModel.ExpressEvent)
                {
                    return new EventEditInfo(model)
                    {
                        BindingContext = _viewModel
                    };
                }
                else
                {
                    return new EventEditInfo2(model)
                    {
                        BindingContext = _viewModel
                    };
                }
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO)
            {
                return new EventEditPromo(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO2)
            {
                return new EventEditPromo2(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES)
            {
                return new EventEditSample(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES_MANUAL)
            {
                return new EventEditSample2(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_MATERIAL)
            {
                return new EventEditMaterial(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_NOTES)
            {
                // SetNote runs before the note view is created.
                _viewModel.SetNote();
                return new EventEditNote2(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_EVENVEMAIL)
            {
                // The email entry reuses the EventEditNote2 view, but it calls EnvioEmail first
                // instead of SetNote.
                _viewModel.EnvioEmail();
                return new EventEditNote2(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_SIGNATURE)
            {
                return new EventEditSignature(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_PHOTO)
            {
                return new EventEditPhoto(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INVENT)
            {
                return new EventEditInventory(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_MULTIPLE)
            {
                // The flag is false here and true for the doctor-contact variant below; otherwise
                // both variants are built the same way.
                return new EventEditMultiple(model, false)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_MULTIPLE_DCTR_CONTACT)
            {
                return new EventEditMultiple(model,true)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_ACOMPANIADO)
            {
                return new EventEditAccompanied(model)
                {
                    BindingContext = _viewModel
                };
            }

            // Unrecognised fields yield an empty layout, so the caller always has a view to add.
            return new StackLayout();
        }

        private async void OnBackButtonPressed(object sender, EventArgs e)
        {
            // The text comes from the application's message lookup by key; answering "No" leaves
            // the page untouched.
            var mensaje = ((App)Application.Current).ObtenerMensaje("ID0318");

            Mensaje = mensaje;

            bool answer = await DisplayAlert("Aviso", Mensaje, "Si", "No");

            if (answer)
            {
                _viewModel.CloseCommand();
            }
        }

        private async void HomeButon(object sender, EventArgs e)
        {
            var mensaje = ((App)Application.Current).ObtenerMensaje("ID0319");

            Mensaje = mensaje;

            bool answer = await DisplayAlert("Aviso", Mensaje, "Si", "No");

            if (answer)
            {
                // Awaited, so the handler completes only after the view model's home navigation
                // finishes.
                await _viewModel.HomeButton();
            }
        }


        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // The threshold is the content height minus the viewport height and the button section
            // height. For example, with content 2000, viewport 800 and button section 100, limite
            // is 1100: ScrollY 1150 hides MyImage, while ScrollY 1100 keeps it visible.
            double limite = scrolevent.ContentSize.Height - (scrolevent.Height + eventbtnseccion.Height );

            if (e.ScrollY > limite)
            {
                MyImage.IsVisible = false;
            }
            else
            {
                MyImage.IsVisible = true;
            }
        }

        private void ListView1_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = null;
        }
    }
}
