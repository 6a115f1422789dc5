/*
 * Runs a page where the user ticks census contact types and then registers them through
 * SyncService. The constructor shows a loading dialog, and OnAppearing subscribes to the view
 * model so the dialog is hidden once IsLoaded turns true. Each checkbox tick asks the view model's
 * Registro for matching entries and queues copies in Insertar; unticking removes every queued
 * entry with that description. The save button only sends the queue when it holds a privacy-notice
 * ("AVP") entry, then closes through the view model. The back, home and cancel buttons each fetch
 * a message by code from App.ObtenerMensaje and ask the user to confirm first.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Services;
using DrameVik.ViewModels;
using DrameVik.Views.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Expandable;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrarCensoPage : ContentPage
    {
        /// <summary>
        /// Sent as the last RegistrarCenso argument for every queued entry whose ContactType is not
        /// "AVP".
        /// </summary>
        public string IdAvisoDePrivacidad { get; set; }
        /// <summary>
        /// Holds the text of the most recent message fetched by code for a dialog; it is
        /// overwritten before each use.
        /// </summary>
        public string Mensaje { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Set to "AVP" by Button_Clicked when a queued entry has that contact type, and tested
        /// there to decide whether anything is sent.
        /// </summary>
        public string Aviso_Privacidad { get; set; }

        /// <summary>
        /// Copied from the last entry returned by Registro, so a privacy-notice entry added in the
        /// same tick reuses these census ids.
        /// </summary>
        public string PromotionalCensusDetailId { get; set; }
        public string PromotionalCensusId { get; set; }
        public int Indice;
        /// <summary>
        /// Registrations queued by CheckBox_StateChanged and sent in order by Button_Clicked;
        /// entries are matched for removal by ContactTypeDescription.
        /// </summary>
        private List<EventCensoModelRegistro> Insertar = new List<EventCensoModelRegistro>();

        private List<EventCensoModelRegistro> DesCheck = new List<EventCensoModelRegistro>();
       
        /// <summary>
        /// Re-reads BindingContext on every access and is null when the context is not a
        /// RegistrarCensoViewModel, so the handlers below assume that type is set.
        /// </summary>
        private RegistrarCensoViewModel _viewModel => BindingContext as RegistrarCensoViewModel;
        public RegistrarCensoPage()
        {
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            InitializeComponent();

            var Url = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);

            // The dialog stays up until OnViewModelPropertyChanged sees IsLoaded become true; if
            // no view model is bound, nothing hides it.
            UserDialogs.Instance.ShowLoading("Cargando", MaskType.Black);
            // Hides the navigation bar's back arrow, so leaving the page goes through the handlers
            // below that confirm first.
            NavigationPage.SetHasBackButton(this, false);

            //KOnvertidor
            ConverterHistoryEvent CHE = new ConverterHistoryEvent();

            Xamarin.Forms.Binding CU_QTYbinding = new Xamarin.Forms.Binding();
            CU_QTYbinding.Path = "SelectedItem";
            CU_QTYbinding.Mode = Xamarin.Forms.BindingMode.TwoWay;
            CU_QTYbinding.Converter = CHE;

            //Binding para el onbject
            Xamarin.Forms.Binding Object_Binding = new Xamarin.Forms.Binding();
            Object_Binding.Path = "SelectedItem";
            Object_Binding.Mode = Xamarin.Forms.BindingMode.TwoWay;
            Object_Binding.Converter = CHE;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A page without a RegistrarCensoViewModel gets no subscription, so the loading dialog
            // from the constructor is never hidden.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsLoaded")
            {
                // IsLoaded is read through Value, so it must not be null when its change
                // notification arrives.
                if (_viewModel.IsLoaded.Value)
                {

                    if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                    {

                        if (!_viewModel.ExpressEvent)
                        {
                            // Keeps only visible section entries of the normal register section
                            // whose customer type matches the current census type or is "ALL",
                            // ordered by Sort.
                            foreach (CrmConfigModel element in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION
                                                                                            && s.CrmSection == Constants.CRM_EVENT_REGISTER_SECTION
                                                                                            && s.Visible == true
                                                                                            && (s.CustomerType == Global.Default.CustromerTypeCenso || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                            {
                            }
                        }
                        else
                        {
                            // Same filter as the normal branch, but for the express register
                            // section, picked when ExpressEvent is true.
                            foreach (CrmConfigModel element in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_SECTION
                                                                                            && s.CrmSection == Constants.CRM_EXPRESS_EVENT_REGISTER_SECTION
                                                                                            && s.Visible == true
                                                                                            && (s.CustomerType == Global.Default.CustromerTypeCenso || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                            {
                            }
                        }
                    }
                    // Runs whenever IsLoaded is true, even when CrmConfig is null or empty, so the
                    // loading dialog never stays up after loading ends.
                    UserDialogs.Instance.HideLoading();

                }
            }
        }

        /// <summary>
        /// Tests CrmField against each section constant in turn and returns the view for the first
        /// match, with the view model as its BindingContext; an unknown field yields an empty
        /// StackLayout.
        /// </summary>
        private View GetControlForSection(CrmConfigModel model)
        {
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO)
            {
                return new RegistroCensoInfo(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO)
            {
                // The promo, sample and material views also receive the selected item's customer
                // type and specialty, so SelectedItem must be set before these fields are reached.
                return new EventEditPromo(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_PROMO2)
            {
                return new EventEditPromo2(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES)
            {
                return new EventEditSample(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_SAMPLES_MANUAL)
            {
                return new EventEditSample2(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_MATERIAL)
            {
                return new EventEditMaterial(model, _viewModel.SelectedItem.CustomerType, _viewModel.SelectedItem.PromotionalSpecitalty) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_SIGNATURE)
            {
                return new EventEditSignature(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_PHOTO)
            {
                return new EventEditPhoto(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INVENT)
            {
                return new EventEditInventory(model) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_MULTIPLE)
            {
                // Both multiple-entry fields use EventEditMultiple; the flag is false here and
                // true for the doctor-contact variant below.
                return new EventEditMultiple(model, false) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_MULTIPLE_DCTR_CONTACT)
            {
                return new EventEditMultiple(model, true) { BindingContext = _viewModel };
            }
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_ACOMPANIADO)
            {
                return new EventEditAccompanied(model) { BindingContext = _viewModel };
            }
            return new StackLayout();
        }

        async void OnBackButtonPressed(object sender, System.EventArgs e)
        {
            var Valor = ((App)App.Current).ObtenerMensaje("ID0318");
            Mensaje = Valor;
            // Only a "Si" answer closes; "No" leaves the page and its queued selections as they
            // are.
            if (await DisplayAlert("Aviso", Mensaje, "Si", "No"))
            {
                _viewModel.CloseCommand();
            }
        }




        private async void HomeButon(object sender, System.EventArgs e)
        {
            var Valor = ((App)App.Current).ObtenerMensaje("ID0373");
            Mensaje = Valor;
            if (await DisplayAlert("Aviso", Mensaje, "Si", "No"))
            {
                // Unlike the close paths, the home action is awaited, so any exception it raises
                // surfaces in this handler.
                await _viewModel.HomeButton();
            }

        }



        /// <summary>
        /// Clears the selection as soon as it changes, so no row stays marked as selected.
        /// </summary>
        private void ListView1_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ((Syncfusion.ListView.XForms.SfListView)sender).SelectedItem = null;
        }



        /// <summary>
        /// Both this handler and Handle_Clicked_sin_Firma hand control to the view model's
        /// OnTapped.
        /// </summary>
        public async void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            _viewModel.OnTapped();
        }




        /// <summary>
        /// Three outcomes: an empty queue shows ID0378; a queue with no "AVP" entry shows ID0377
        /// and sends nothing; otherwise every entry is sent, ID0375 is shown and the page closes.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            if (Insertar.Count > 0)
            {
                foreach (EventCensoModelRegistro i in Insertar)
                {
                    if (i.ContactType == "AVP")
                    {
                        Aviso_Privacidad = i.ContactType;
                    }
                }

                // For example, ticking "Aviso de Privacidad" and one other box queues Registro's
                // entries plus one "AVP" entry, so this branch sends all of them.
                if (Aviso_Privacidad == "AVP")
                {
                    var syncService = new SyncService();
                    var answer = new ConfirmConfig();

                    foreach (EventCensoModelRegistro e1 in Insertar)
                    {
                        if (e1.ContactType == "AVP")
                        {
                            // Only the privacy-notice entry carries the signature captured in the
                            // view model, and only when one exists.
                            if (_viewModel.TempSignatureBytes != null)
                            {
                                syncService.RegistrarCenso(e1.CustomerId, e1.PromotionalCensusDetailId, e1.PromotionalCensusId, e1.ContactType, _viewModel.TempSignatureBytes, e1.ContactType);

                            }
                            else
                            {
                                byte[] bytess = new byte[4]; // si solo es aviso de privacidad se manda la firma nula
                                syncService.RegistrarCenso(e1.CustomerId, e1.PromotionalCensusDetailId, e1.PromotionalCensusId, e1.ContactType, bytess, e1.ContactType);

                            }
                        }
                        else
                        {
                            // Entries that are not "AVP" always get a new four-byte array as their
                            // signature, and IdAvisoDePrivacidad instead of their own contact type
                            // as the last argument.
                            byte[] bytess = new byte[4];
                            syncService.RegistrarCenso(e1.CustomerId, e1.PromotionalCensusDetailId, e1.PromotionalCensusId, e1.ContactType, bytess, IdAvisoDePrivacidad);
                        }

                    }
                    // RegistrarCenso's results are not checked here, so the success message
                    // follows as soon as the loop ends.
                    Mensaje = "";
                    var Valor = ((App)App.Current).ObtenerMensaje("ID0375");
                    Mensaje = Valor;
                    await UserDialogs.Instance.AlertAsync(Mensaje);
                    _viewModel.CloseCommand();
                }

                else
                {
                    Mensaje = "";
                    var Valor = ((App)App.Current).ObtenerMensaje("ID0377");
                    Mensaje = Valor;
                    await UserDialogs.Instance.AlertAsync(Mensaje);
                }
            }


            else
            {
                Mensaje = "";
                var Valor = ((App)App.Current).ObtenerMensaje("ID0378");
                Mensaje = Valor;
                await UserDialogs.Instance.AlertAsync(Mensaje);
            }
        }

        private async void Button_Clicked_Cancelar(object sender, EventArgs e)
        {
            var Valor = ((App)App.Current).ObtenerMensaje("ID0374");
            Mensaje = Valor;
            if (await DisplayAlert("Aviso", Mensaje, "Si", "No"))
            {
                _viewModel.CloseCommand();
            }
        }
        /// <summary>
        /// A tick queues entries and an untick removes them, both keyed on the checkbox text, so
        /// each checkbox's text must be unique.
        /// </summary>
        private void CheckBox_StateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            List<EventCensoModel> b = new List<EventCensoModel>();
            var ApSe = "Aviso de Privacidad";
            Description = "";


            if (e.IsChecked.Value)
            {
                Description = (sender as SfCheckBox).Text;
                b.Add(new EventCensoModel()
                {
                    ContactTypeDescription = (sender as SfCheckBox).Text
                });


                // The lookup is given a one-element list carrying only the ticked text, together
                // with the census customer type.
                var lst = _viewModel.Registro(Global.Default.CustromerTypeCenso, b);

                foreach (EventCensoModelRegistro e1 in lst)

                {
                    Insertar.Add(new EventCensoModelRegistro()
                    {
                        CustomerId = e1.CustomerId,
                        PromotionalCensusDetailId = e1.PromotionalCensusDetailId,
                        PromotionalCensusId = e1.PromotionalCensusId,
                        ContactType = e1.ContactType,
                        ContactTypeDescription = e1.ContactTypeDescription,
                    });
                    // With several returned entries, the ids of the last one are kept; an empty
                    // result leaves the ids from an earlier tick.
                    PromotionalCensusDetailId = e1.PromotionalCensusDetailId;
                    PromotionalCensusId = e1.PromotionalCensusId;
                }
                // Adds the privacy-notice entry for the census customer; its description equals
                // the checkbox text, so unticking this box removes it together with Registro's
                // entries for the same text.
                if (Description == ApSe)
                {
                    Insertar.Add(new EventCensoModelRegistro()
                    {
                        CustomerId = Global.Default.customerIdCenso,
                        PromotionalCensusDetailId = PromotionalCensusDetailId,
                        PromotionalCensusId = PromotionalCensusId,
                        ContactType = "AVP",
                        ContactTypeDescription = Description,
                    });
                }
            }
            else
            {
                b.Add(new EventCensoModel()
                {
                    ContactTypeDescription = (sender as SfCheckBox).Text
                });
                var Descripcion = (sender as SfCheckBox).Text;
                // First throws if no entry in Insertar carries this description, so each tick must
                // have added at least one entry with the same text; every matching entry is removed
                // on uncheck.
                EventCensoModelRegistro eve = (from c in Insertar where c.ContactTypeDescription == Descripcion select c).First();
                // Removes every queued entry with that description, not just the first one found.
                Insertar.RemoveAll(c => c.ContactTypeDescription == eve.ContactTypeDescription);
            }


        }


        /// <summary>
        /// Wired to an event separate from OnStatusChanged, but it does the same thing and calls
        /// the view model's OnTapped.
        /// </summary>
        async void Handle_Clicked_sin_Firma(object sender, System.EventArgs e)
        {
            _viewModel.OnTapped();
        }

    }

}
