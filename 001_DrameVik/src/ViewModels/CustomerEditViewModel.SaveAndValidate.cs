/*
 * Drives the customer edit form's panels, catalogs and save flow. SetView chooses which
 * type-specific panels show and refills the type catalog for a customer type code, and the
 * SelectedPharTypeItem setter then loads the matching subtype catalog. NextCommand cycles through
 * the three main panels. SaveCommand copies the form selections into SelectedItem, runs the
 * address, frequency-plan and Validate checks, adds removed child rows back as deleted on edit,
 * saves locally through _customerRepository, navigates back and may then post the record to the
 * API. IsBusy guards the whole save and is reset on every exit path.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public partial class CustomerEditViewModel : BaseViewModel<CustomerModel>
    {
        private bool _DctrIsVisible;
        /// <summary>
        /// Shows the panel shared by doctor and NPRE customers; SetView sets it. The setter raises
        /// PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool DctrIsVisible
        {
            get { return _DctrIsVisible; }
            set
            {
                _DctrIsVisible = value;
                OnPropertyChanged("DctrIsVisible");
            }
        }

        private bool _InstIsVisible;
        /// <summary>
        /// Shows the institution panel; only the INST branch of SetView turns it on.
        /// </summary>
        public bool InstIsVisible
        {
            get { return _InstIsVisible; }
            set
            {
                _InstIsVisible = value;
                OnPropertyChanged("InstIsVisible");
            }
        }

        private bool _PharIsVisible;
        /// <summary>
        /// Shows the type and subtype panel used by both pharmacy and distributor customers, which
        /// share PharTypeCollection and PharSubTypeCollection.
        /// </summary>
        public bool PharIsVisible
        {
            get { return _PharIsVisible; }
            set
            {
                _PharIsVisible = value;
                OnPropertyChanged("PharIsVisible");
            }
        }

        private string _SpecialtyLabel;
        /// <summary>
        /// Caption for the specialty field, switched by SetView between the doctor and NPRE
        /// wording. Unlike the visibility flags, it notifies only on a real change.
        /// </summary>
        public string SpecialtyLabel
        {
            get { return _SpecialtyLabel; }
            set
            {
                if (_SpecialtyLabel != value)
                {
                    _SpecialtyLabel = value;
                    OnPropertyChanged("SpecialtyLabel");
                }
            }
        }

        /// <summary>
        /// Sets panel visibility and type catalogs for a customer type code. For INST, DIST and
        /// PHAR it clears the type and subtype lists and their selections before loading a fresh
        /// type list, so no entry from the previous type remains. DCTR and NPRE only toggle the
        /// panels, IsDoctor and the label, and leave the type lists as they are. Any other code
        /// changes nothing.
        /// </summary>
        private void SetView(string sCode)
        {

            switch (sCode)
            {
                case "DCTR":
                    IsDoctor = true;
                    SpecialtyLabel = "Especialidad";
                    DctrIsVisible = true;
                    PharIsVisible = false;
                    InstIsVisible = false;
                    break;
                case "INST":
                    DctrIsVisible = false;
                    PharIsVisible = false;
                    InstIsVisible = true;
                    // The institution and pharmacy catalogs take the code as a filter; the
                    // distributor catalog takes none.
                    List<UserCatalogInfo> instTypeCatalog = _customerRepository.GetInstitutionTypeCatalog(sCode);
                    PharTypeCollection.Clear();
                    // Clearing a held selection runs the SelectedPharTypeItem setter, which also
                    // empties the subtype list. If the selection was already null the setter does
                    // nothing, so the explicit clears here are still needed.
                    SelectedPharTypeItem = null;
                    PharSubTypeCollection.Clear();
                    SelectedPharSubTypeItem = null;
                    foreach (var item in instTypeCatalog)
                    {
                        PharTypeCollection.Add(item);
                    }
                    break;
                case "DIST":
                    DctrIsVisible = false;
                    PharIsVisible = true;
                    InstIsVisible = false;
                    List<UserCatalogInfo> disTypeCatalog = _customerRepository.GetDistributorTypeCatalog();
                    PharTypeCollection.Clear();
                    SelectedPharTypeItem = null;
                    PharSubTypeCollection.Clear();
                    SelectedPharSubTypeItem = null;
                    foreach (var item in disTypeCatalog)
                    {
                        PharTypeCollection.Add(item);
                    }
                    break;
                case "PHAR":
                    DctrIsVisible = false;
                    PharIsVisible = true;
                    InstIsVisible = false;
                    List<UserCatalogInfo> typeCatalog = _customerRepository.GetPharmacyTypeCatalog(sCode);
                    PharTypeCollection.Clear();
                    SelectedPharTypeItem = null;
                    PharSubTypeCollection.Clear();
                    SelectedPharSubTypeItem = null;
                    foreach (var item in typeCatalog)
                    {
                        PharTypeCollection.Add(item);
                    }
                    break;
                // NPRE reuses the doctor panel with IsDoctor false and a description caption in
                // place of a specialty.
                case "NPRE":
                    DctrIsVisible = true;
                    PharIsVisible = false;
                    InstIsVisible = false;
                    IsDoctor = false;
                    SpecialtyLabel = "Descripción";
                    break;
                default:
                    break;
            }            
        }
        //propiedades paneles principales
        private bool _GeneralIsVisible;
        /// <summary>
        /// First of the three main panels switched by NextCommand.
        /// </summary>
        public bool GeneralIsVisible
        {
            get { return _GeneralIsVisible; }
            set
            {
                _GeneralIsVisible = value;
                OnPropertyChanged("GeneralIsVisible");
            }
        }
        private bool _AddressPhoneIsVisible;
        public bool AddressPhoneIsVisible
        {
            get { return _AddressPhoneIsVisible; }
            set
            {
                _AddressPhoneIsVisible = value;
                OnPropertyChanged("AddressPhoneIsVisible");
            }
        }
        private bool _PlanParameterIsIvisble;
        /// <summary>
        /// Third main panel. The string passed to OnPropertyChanged must match the property name
        /// exactly for bindings to refresh.
        /// </summary>
        public bool PlanParameterIsIvisble
        {
            get { return _PlanParameterIsIvisble; }
            set
            {
                _PlanParameterIsIvisble = value;
                OnPropertyChanged("PlanParameterIsIvisble");
            }
        }
        private Command _nextCommand;
        /// <summary>
        /// Advances to the next of the three panels, wrapping from 3 back to 1, and shows only that
        /// panel. For example, CurrentSection 2 becomes 3 and only PlanParameterIsIvisble is true;
        /// from 3 it becomes 1 and only GeneralIsVisible is true. A start value of 0 leads to panel
        /// 1, and any value above 3 resets to 1. The command is built once and cached in
        /// _nextCommand.
        /// </summary>
        public Command NextCommand
        {
            get
            {
                return _nextCommand ?? (_nextCommand = new Command(() =>
                {
                    if (CurrentSection < 3)
                        CurrentSection++;
                    else
                        CurrentSection = 1;

                    switch (CurrentSection)
                    {
                        case 1:
                            GeneralIsVisible = true;
                            AddressPhoneIsVisible = false;
                            PlanParameterIsIvisble = false;
                            break;
                        case 2:
                            GeneralIsVisible = false;
                            AddressPhoneIsVisible = true;
                            PlanParameterIsIvisble = false;
                            break;
                        case 3:
                            GeneralIsVisible = false;
                            AddressPhoneIsVisible = false;
                            PlanParameterIsIvisble = true;
                            break;
                    }
                }));
            }
        }
        private Command _saveCommand;
        /// <summary>
        /// Saves the customer in a fixed order. The steps are: guards, the principal-address check,
        /// the frequency-versus-plan confirmation, copying form values into SelectedItem, building
        /// parameters, Validate, merging removed rows on edit, the local save, navigation and an
        /// optional online upload. Each early return after IsBusy is set resets it, so the command
        /// can run again.
        /// </summary>
        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () =>
                {
                    // Ignores taps while a save is running. The check and IsBusy = true both come
                    // before the first await, so a second tap can't pass both.
                    if (IsBusy)
                        return;
                    // Leaves without a message and without touching IsBusy when the form isn't
                    // marked valid.
                    if (!IsDataValidated)
                        return;

                    IsBusy = true;
                    //al agregar un nuevo cliente sin dirección la aplicación terminaba sin guardar, se agrega una dirección a la colección
                    if (SinDireccion && !IsEdit)
                    {
                        // The placeholder uses "0" for every location id and empty address lines,
                        // and is marked principal so the following check passes.
                        AddressCollection.Add(new CustomerAddressModel { country_id = "0", state_id = "0", city_id = "0", zone_id = "0", municipality_id = "0", cp_id = "0", brick_id = "0", Line1 = "", Line2 = "", Line3 = "", EsPrincipal = true });
                    }

                    //si no se encuentra una dirección principal se avisa y no se guarda
                    if (AddressCollection.Where(s => s.EsPrincipal).ToList().Count == 0)
                    {
                        // ID0137 messages are looked up by customer type and sales force, and
                        // every row returned is shown. If no row is found, the save still stops
                        // without a message.
                        List<SystemMessageDescriptionModel> localMessageDescriptionModels = _defaultRepository.GetSystemMessage("ID0137", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                        foreach (var item in localMessageDescriptionModels)
                        {
                            Dialogs.Alert(item.Description);
                        }

                        IsBusy = false;
                        return;
                    }

                    //validar frecuencia y plan
                    if (SelectedFrecItem != null)
                        SelectedItem.CallGoal = Extend.ToInt(SelectedFrecItem.Code);

                    // A chosen frequency has already replaced CallGoal with its code as an int;
                    // with none chosen the stored goal stays, and a null goal counts as 0. Each
                    // ID0138 row is asked as a confirmation only when the goal differs from the
                    // plan count. For example, a goal of 4 with 3 plans shows every row, and
                    // declining any one stops the save. With no ID0138 rows, a mismatch is
                    // accepted without asking.
                    int frec = SelectedItem.CallGoal.HasValue ? SelectedItem.CallGoal.Value : 0;
                    int plan = PlanCollection.Count();
                    List<SystemMessageDescriptionModel> localMessageDescriptionModels1 = _defaultRepository.GetSystemMessage("ID0138", SelectedItem.CustomerType, Default.Sesion.SalesForceId);
                    foreach (var item in localMessageDescriptionModels1)
                    {
                        if (frec != plan)
                        {
                            if (!await Dialogs.ConfirmAsync(item.Description, "Advertencia"))
                            {
                                IsBusy = false;
                                return;
                            }
                        }
                    }

                    // Name, license and email fields are normalized through Extend.ToCleanString
                    // before saving.
                    SelectedItem.Name1 = Extend.ToCleanString(SelectedItem.Name1);
                    SelectedItem.Name2 = Extend.ToCleanString(SelectedItem.Name2);
                    SelectedItem.Name3 = Extend.ToCleanString(SelectedItem.Name3);
                    SelectedItem.Name4 = Extend.ToCleanString(SelectedItem.Name4);
                    SelectedItem.CedProfesional = Extend.ToCleanString(SelectedItem.CedProfesional);
                    SelectedItem.License2 = Extend.ToCleanString(SelectedItem.License2);
                    SelectedItem.License3 = Extend.ToCleanString(SelectedItem.License3);
                    SelectedItem.Email = Extend.ToCleanString(SelectedItem.Email);

                    // Each catalog selection is stored as its code. An empty selection writes
                    // null, which clears any earlier value on the record.
                    SelectedItem.Gender = SelectedGenderItem != null ? SelectedGenderItem.Code : null;
                    SelectedItem.SocialStyle = SelectedSocialStyleItem != null ? SelectedSocialStyleItem.Code : null;
                    SelectedItem.Marketing = SelectedMarketingItem != null ? SelectedMarketingItem.Code : null;

                    SelectedItem.Especialidad = SelectedSpecialtyItem != null ? SelectedSpecialtyItem.Code : null;
                    SelectedItem.Subespecialidad = SelectedSubSpecialtyItem != null ? SelectedSubSpecialtyItem.Code : null;
                    SelectedItem.PharmaInstType = SelectedPharTypeItem != null ? SelectedPharTypeItem.Code : null;
                    SelectedItem.PharmaInstSubtype = SelectedPharSubTypeItem != null ? SelectedPharSubTypeItem.Code : null;
                    SelectedItem.Company = SelectedCompanyItem != null ? SelectedCompanyItem.Code : null;
                    SelectedItem.PromoSpecialty = SelectedPromoStrategyItem != null ? SelectedPromoStrategyItem.Code : null;

                    // ParameterCollection is rebuilt from scratch on every save and holds only the
                    // ParameterSection entries that have a chosen value. Validate compares its
                    // count with ParameterSection to detect unanswered parameters.
                    ParameterCollection.Clear();
                    foreach (var item in ParameterSection)
                    {
                        if (item.SelectedValue != null)
                        {
                            // An IdValue of "-" is stored as an empty id. IsEdited is false for
                            // new customers and true otherwise.
                            ParameterCollection.Add(new CustomerParameterModel
                            {
                                Parameterid = item.Extra1,
                                customerparametervalueid = item.IdValue == "-" ? "" : item.IdValue,
                                Parametervalueid = item.SelectedValue.Code,
                                IsEdited = IsNew ? false : true,
                                Parameterdescription = item.Field,
                                Parametervaluedescription = item.SelectedValue.Description,
                            });
                        }
                    }
                  
                    // Validate shows its own alert on failure; the loading overlay is hidden here
                    // in case one is open.
                    if (!Validate())
                    {
                        IsBusy = false;
                        Dialogs.HideLoading();
                        return;
                    }

                    // The loading overlay uses the ID0139 text, shown once per row returned. With
                    // no rows, no overlay opens here.
                    List<SystemMessageDescriptionModel> localMessageDescriptionModels2 = _defaultRepository.GetSystemMessage("ID0139", SelectedItem.CustomerType, Default.Sesion.SalesForceId);
                    foreach (var item in localMessageDescriptionModels2)
                    {
                        Dialogs.ShowLoading(item.Description, MaskType.Black);
                    }

                    // When editing, stored rows the user removed from the form are added back
                    // marked Deleted, so SaveCustomer receives them. Matching is by id. Ids in
                    // each form collection must be unique, since SingleOrDefault throws when more
                    // than one element matches.
                    if (IsEdit)
                    {
                        var customerAddresses = _customerRepository.GetCustomerAddresses(SelectedItem.ID, SelectedItem.CustomerType, "ACTV");
                        foreach (var item in customerAddresses)
                        {
                            var exists = AddressCollection.Where(ad => ad.Address_id == item.Address_id).SingleOrDefault();
                            if (exists == null)
                            {
                                // A removed address also loses its principal flag, so it can't
                                // count as the customer's principal address.
                                item.Deleted = true;
                                item.EsPrincipal = false;
                                AddressCollection.Add(item);
                            }
                        }
                        var customerPhones = _customerRepository.GetCustomerPhones(SelectedItem.ID, SelectedItem.CustomerType);
                        foreach (var item in customerPhones)
                        {
                            var exists = PhoneCollection.Where(ph => ph.phone_id == item.phone_id).SingleOrDefault();
                            if (exists == null)
                            {
                                item.Deleted = true;
                                PhoneCollection.Add(item);
                            }
                        }
                        // Only active addresses and plans are read back; phones, schedules and
                        // notes are read without a status filter.
                        var customerPlans = _customerRepository.GetCustomerPlan(SelectedItem.ID, SelectedItem.CustomerType, "ACTV", null);
                        foreach (var item in customerPlans)
                        {
                            var exists = PlanCollection.Where(ph => ph.ID == item.ID).SingleOrDefault();
                            if (exists == null)
                            {
                                item.Deleted = true;
                                PlanCollection.Add(item);
                            }
                        }

                        var customerSChedule = _customerRepository.GetCustomerSchedule(SelectedItem.ID, SelectedItem.CustomerType);
                        foreach (var item in customerSChedule)
                        {
                            var exists = ScheduleCollection.Where(ph => ph.ID == item.ID).SingleOrDefault();
                            if (exists == null)
                            {
                                item.Deleted = true;
                                ScheduleCollection.Add(item);
                            }
                        }

                        var customerNote = _customerRepository.GetCustomerNotes(SelectedItem.ID, SelectedItem.CustomerType);
                        foreach (var item in customerNote)
                        {
                            var exists = NoteCollection.Where(ph => ph.ID == item.ID).SingleOrDefault();
                            if (exists == null)
                            {
                                item.Deleted = true;
                                NoteCollection.Add(item);
                            }
                        }
                    }

                    // These keep the sync log ids from the local save for the online upload at the
                    // end. If the save throws, the command returns before they are used.
                    string CrmEntityId ="";
                    string RowChanges = "";
                    string SyncLogId = "";

                    try
                    {
                        // Writes the customer and all child collections in one call, including the
                        // rows flagged Deleted above, and passes CrmConfig along.
                        CustomerEntry value = _customerRepository.SaveCustomer(SelectedItem, AddressCollection.ToList(), PhoneCollection.ToList(), PlanCollection.ToList(), ParameterCollection.ToList(), ScheduleCollection.ToList(), NoteCollection.ToList(), CrmConfig);

                        CrmEntityId = value.SyncLogEntry.CrmEntityId;
                        RowChanges = value.SyncLogEntry.RowChanges;
                        SyncLogId = value.SyncLogEntry.EntityLogId;

                        Dialogs.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        // On failure, every ID0140 row is shown with the exception text appended
                        // and the error is tracked. The command then stops before any navigation
                        // or upload.
                        Dialogs.HideLoading();
                        var errorMessageDescriptionModel = _defaultRepository.GetSystemMessage("ID0140", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                        foreach (var item in errorMessageDescriptionModel)
                        {
                            await Dialogs.AlertAsync(item.Description + ex.Message);
                        }

                        AnalyticsService.TrackError(ex, GetKeyValuePairs("Registro de Cliente"));
                        IsBusy = false;
                        return;
                    }

                    // Each ID0141 row is awaited in turn, so navigation starts only after the user
                    // dismisses all of them.
                    List<SystemMessageDescriptionModel> localMessageDescriptionModels3 = _defaultRepository.GetSystemMessage("ID0141", SelectedItem.CustomerType, Default.Sesion.SalesForceId);
                    foreach (var item in localMessageDescriptionModels3)
                    {
                        await Dialogs.AlertAsync(item.Description);
                    }

                    Dialogs.ShowLoading("Espere", MaskType.Clear);
                    // A new customer refreshes the customer home view model and returns to the
                    // root page. An edit goes back one page. If the page now on top is the
                    // customers list, its data is reloaded, the home view model is refreshed and
                    // one more page is popped. Any other page, or any exception in that block,
                    // ends at the root page.
                    if (IsNew)
                    {
                        // The cast requires cuPage's BindingContext to be a CustomerHomeViewModel.
                        // Init is awaited so the home data is current before the pop.
                        await ((CustomerHomeViewModel)((App)Xamarin.Forms.Application.Current).cuPage.BindingContext).Init();

                        await ((App)Xamarin.Forms.Application.Current).MainPageReference.PopToRootAsync(false);
                    }
                    else
                    {
                        await NavService.GoBack();

                        try
                        {
                            Dialogs.ShowLoading("Espere", MaskType.Clear);
                            // GetLastViewModel is read after GoBack, so it returns the view model
                            // of the page now showing.
                            var last = App.NavReference.GetLastViewModel();
                            if (last.GetType().Equals(typeof(CustomersPageModel)))
                            {
                                

                                ((CustomersPageModel)last).LoadData(false);
                                Dialogs.ShowLoading("Espere", MaskType.Clear);
                                await ((CustomerHomeViewModel)((App)Xamarin.Forms.Application.Current).cuPage.BindingContext).Init();

                                await NavService.GoBack();
                            }
                            else
                                await ((App)Xamarin.Forms.Application.Current).MainPageReference.PopToRootAsync(false);                            
                        }
                        catch
                        {
                            Dialogs.HideLoading();
                            await ((App)Xamarin.Forms.Application.Current).MainPageReference.PopToRootAsync(false);
                        }
                    }

                    // Closes the overlay opened for navigation before the online step, which runs
                    // without one.
                    Dialogs.HideLoading();

                    // onlineSaved is set inside the Task.Run lambda; awaiting that task makes the
                    // value visible here before it is read.
                    bool onlineSaved = false;
                    // The upload is tried only when the session enables online saving and the
                    // device reports a connection; otherwise the customer is only counted below.
                    if (Default.Sesion.SaveInApiOnline)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            await Task.Run(async () =>
                            {
                                try
                                {
                                    DBService dBService = new DBService();
                                    // Reads the saved customer back from the local database using
                                    // the CRM entity id and row changes captured from
                                    // SaveCustomer.
                                    var customerToPost = dBService.GetCustomerToPost(CrmEntityId, null, RowChanges, null);

                                    // nuevo save api2 - start
                                    if (customerToPost != null)
                                    {                                       
                                        // If the sync log index has entries for this log id, the
                                        // first one replaces the customer's SyncLogEntry before
                                        // posting.
                                        var entityLogEntry = dBService.GetEntitiesIndexToUpload(SyncLogId);
                                        if (entityLogEntry.EntityLogArray.Length > 0)
                                        {
                                            customerToPost.SyncLogEntry = entityLogEntry.EntityLogArray[0].ToKEntitySyncLog();
                                        }

                                        // The safe reference is taken before the post and is what
                                        // gets recorded as uploaded afterwards.
                                        var safeCustomerReference = customerToPost.ToSafeCustomerEntry();

                                        Services.ApiService apiService = new Services.ApiService();

                                        var returnCustomerToPost = await apiService.SaveCustomer(customerToPost);

                                        // Only a non-null reply marks the customer and its log as
                                        // uploaded locally, using the log id, flag and date
                                        // returned by the API.
                                        if (returnCustomerToPost != null)
                                        {                                         
                                            dBService.SaveCustomerUploaded2(safeCustomerReference);
                                            dBService.SaveLogUploaded(returnCustomerToPost.SyncLogEntry.EntityLogId, returnCustomerToPost.SyncLogEntry.IsUploaded, returnCustomerToPost.SyncLogEntry.UploadedDate.Value);
                                        }

                                        // onlineSaved turns true once a customer was found to post
                                        // and no exception occurred, whatever the API returned.
                                        onlineSaved = true;
                                        // nuevo save api2 - end
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Upload errors are only tracked. The local save already
                                    // stands, and onlineSaved stays false.
                                    AnalyticsService.TrackError(new Exception("No se pudo guardar customer en API,", ex), GetKeyValuePairs("Guardar Cliente en API"));
                                }
                            });
                        }
                    }

                    // Counts saves that weren't posted online during this command, including
                    // offline saves and failed uploads.
                    if (!onlineSaved)
                    {
                        Default.Sesion.CountSavedCustomers += 1;
                    }

                    IsBusy = false;
                }));
            }
        }

        //valida que todos los campos tengan valores diferente del por default
        //puede pasar que marquen false la regla de negocio, pero igual tiene valores y se queden con el mismo default y esta validación evalua esos casos por cliente
        private bool validatenote = false;
        /// <summary>
        /// Returns the outcome of the last Validate run and resets it, so a second call returns
        /// false until Validate succeeds again.
        /// </summary>
        public bool ValidateNoteG()
        {
            bool save = validatenote;
            validatenote = false;
            return save;
        }

        /// <summary>
        /// Checks parameters, addresses and required configured fields, gathering message texts
        /// into one alert. It returns false if any check fails and stores the result for
        /// ValidateNoteG. SaveCommand must first fill ParameterCollection and copy CallGoal and
        /// PromoSpecialty into SelectedItem.
        /// </summary>
        private bool Validate()
        {
            bool save = true;
            string notificationText = string.Empty;

            string customerType = SelectedItem.CustomerType;

            // The business rule is read per customer type; a Value of 1 makes every parameter in
            // ParameterSection mandatory.
            var ruleValidateCustomer = _customerRepository.GetBusinessRuleById("78fabc54-f057-4e3e-b5a9-dc6cf8fab6a4", customerType);
            if (ruleValidateCustomer.Value == 1)
            {
                // For example, 5 parameters shown with 4 answered gives counts of 4 and 5, so the
                // save is refused.
                if (ParameterCollection.Count != ParameterSection.Count)
                {

                    List<SystemMessageDescriptionModel> localMessageDescriptionModels = _defaultRepository.GetSystemMessage("ID0142", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                    foreach (var item in localMessageDescriptionModels)
                    {
                        // The ID0142 text is assigned rather than appended, so it comes first in
                        // the combined message. ParameterCollection is emptied once a message row
                        // is found.
                        ParameterCollection.Clear();
                        notificationText = item.Description;
                    }

                    save = false;
                }
            }

            // An empty address list and a list with no principal address give different messages;
            // both refuse the save.
            if (AddressCollection.Count == 0)
            {
                save = false;
                List<SystemMessageDescriptionModel> localMessageDescriptionModels = _defaultRepository.GetSystemMessage("ID0143", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                foreach (var item in localMessageDescriptionModels)
                {
                    notificationText += item.Description;
                }
            }
            else if (AddressCollection.Where(s => s.EsPrincipal).Take(1).SingleOrDefault() == null)
            {
                save = false;
                List<SystemMessageDescriptionModel> localMessageDescriptionModels = _defaultRepository.GetSystemMessage("ID0144", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                foreach (var item in localMessageDescriptionModels)
                {
                    notificationText += item.Description;
                }
            }

            //campos requeridos de configuración
            StringBuilder errors = new StringBuilder();

            // Checks only those configured fields of the customer detail section that are visible,
            // editable and meant for this customer type or "ALL", in their Sort order. Of these,
            // only the frequency and promo specialty fields are tested for a value.
            foreach (var item in CrmConfig.Where(s => s.CrmType == Constants.CRM_FIELD
                                                    && s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_RC
                                                    && s.Visible == true && s.Editable == true
                                                    && (s.CustomerType == SelectedItem.CustomerType || s.CustomerType == "ALL"))
                                         .OrderBy(o => o.Sort)
                                         .ToList())
            {
                if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_Frecuencia)
                {
                    if (item.Required == true)
                    {
                        // A frequency is missing only when CallGoal is null; a goal of 0 counts as
                        // a value.
                        if (SelectedItem.CallGoal == null)
                        {
                            errors.AppendLine(item.Label);
                        }
                    }
                }
                else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_PromoSpecialty)
                {
                    if (item.Required == true)
                    {
                        // An empty string counts as missing, like null.
                        if (item.Required == true && String.IsNullOrEmpty(SelectedItem.PromoSpecialty))
                        {
                            errors.AppendLine(item.Label);
                        }
                    }
                }
            }

            // The gathered labels only decide whether the ID0145 text is added; they aren't shown
            // themselves.
            if (errors.Length > 0)
            {
                save = false;
                List<SystemMessageDescriptionModel> localMessageDescriptionModels = _defaultRepository.GetSystemMessage("ID0145", SelectedItem.CustomerType, Default.Sesion.SalesForceId);

                foreach (var item in localMessageDescriptionModels)
                {
                    notificationText += item.Description;
                }
            }

            if (!save)
            {
                // The first two characters of the combined text are dropped. A text shorter than
                // that, such as when no message rows were found, is shown as it is.
                Dialogs.Alert(notificationText.Length >= 2 ? notificationText.Remove(0, 2) : notificationText, "Aviso", "Continuar");
            }

            // Stored for ValidateNoteG, which reads and clears it.
            validatenote = save;
            return save;
        }

        /// <summary>
        /// Gender catalog and selection. On save, the selection's Code goes to SelectedItem.Gender.
        /// The setter notifies on every assignment.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> GenderCollection { get; private set; }
        private UserCatalogInfo _genderItem;
        public UserCatalogInfo SelectedGenderItem
        {
            get
            {
                return _genderItem;
            }
            set
            {
                _genderItem = value;
                OnPropertyChanged("SelectedGenderItem");
            }
        }

        /// <summary>
        /// Social style catalog; on save, the selection's Code goes to SelectedItem.SocialStyle.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> SocialStyleCollection { get; private set; }
        private UserCatalogInfo _socialStyleItem;
        public UserCatalogInfo SelectedSocialStyleItem
        {
            get
            {
                return _socialStyleItem;
            }
            set
            {
                _socialStyleItem = value;
                OnPropertyChanged("SelectedSocialStyleItem");
            }
        }

        /// <summary>
        /// Marketing catalog; on save, the selection's Code goes to SelectedItem.Marketing.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> MarketingCollection { get; private set; }
        private UserCatalogInfo _marketingItem;
        public UserCatalogInfo SelectedMarketingItem
        {
            get
            {
                return _marketingItem;
            }
            set
            {
                _marketingItem = value;
                OnPropertyChanged("SelectedMarketingItem");
            }
        }
 
        /// <summary>
        /// Specialty catalog; the selection's Code becomes SelectedItem.Especialidad on save.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> SpecialtyCollection { get; private set; }
        private UserCatalogInfo _specialtyItem;
        public UserCatalogInfo SelectedSpecialtyItem
        {
            get
            {
                return _specialtyItem;
            }
            set
            {
                _specialtyItem = value;
                OnPropertyChanged("SelectedSpecialtyItem");
            }
        }

        /// <summary>
        /// Subspecialty catalog; the selection's Code becomes SelectedItem.Subespecialidad on save.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> SubSpecialtyCollection { get; private set; }
        private UserCatalogInfo _subSpecialtyItem;
        public UserCatalogInfo SelectedSubSpecialtyItem
        {
            get
            {
                return _subSpecialtyItem;
            }
            set
            {
                _subSpecialtyItem = value;
                OnPropertyChanged("SelectedSubSpecialtyItem");
            }
        }

        /// <summary>
        /// Type list shared by institutions, pharmacies and distributors, filled by SetView for
        /// each customer type.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> PharTypeCollection { get; private set; }
        private UserCatalogInfo _selectedpharTypeItem;
        /// <summary>
        /// Choosing a different type clears the subtype selection and list, then loads that type's
        /// subtypes when the new value is non-null. The catalog is picked by
        /// SelectedItem.CustomerType, so SelectedItem must be set. For types other than INST, PHAR
        /// and DIST the list stays empty, and assigning the same item again does nothing.
        /// </summary>
        public UserCatalogInfo SelectedPharTypeItem
        {
            get { return _selectedpharTypeItem; }
            set
            {
                if (_selectedpharTypeItem != value)
                {
                    _selectedpharTypeItem = value;
                    OnPropertyChanged("SelectedPharTypeItem");

                    SelectedPharSubTypeItem = null;
                    PharSubTypeCollection.Clear();
                    if (value != null)
                    {
                        string customerType = SelectedItem.CustomerType;

                        switch (customerType)
                        {
                            case "INST":
                                List<UserCatalogInfo> instituSubTypeCatalog = _customerRepository.GetInstitutionSubTypeCatalog(_selectedpharTypeItem.Code, customerType);
                                foreach (var item in instituSubTypeCatalog)
                                {
                                    PharSubTypeCollection.Add(item);
                                }
                                break;
                            case "PHAR":
                                List<UserCatalogInfo> pharmSubTypeCatalog = _customerRepository.GetPharmacySubTypeCatalog(_selectedpharTypeItem.Code, customerType);
                                foreach (var item in pharmSubTypeCatalog)
                                {
                                    PharSubTypeCollection.Add(item);
                                }
                                break;
                            case "DIST":
                                // The distributor subtype lookup takes only the type code.
                                List<UserCatalogInfo> distriSubTypeCatalog = _customerRepository.GetDistributorSubTypeCatalog(_selectedpharTypeItem.Code);
                                foreach (var item in distriSubTypeCatalog)
                                {
                                    PharSubTypeCollection.Add(item);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subtype list refilled by the SelectedPharTypeItem setter; the selection's Code becomes
        /// SelectedItem.PharmaInstSubtype on save.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> PharSubTypeCollection { get; private set; }
        private UserCatalogInfo _selectedpharSubTypeItem;
        public UserCatalogInfo SelectedPharSubTypeItem
        {
            get { return _selectedpharSubTypeItem; }
            set
            {
                if (_selectedpharSubTypeItem != value)
                {
                    _selectedpharSubTypeItem = value;
                    OnPropertyChanged("SelectedPharSubTypeItem");
                }
            }
        }

        /// <summary>
        /// Company catalog; the selection's Code becomes SelectedItem.Company on save.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> CompanyCollection { get; private set; }
        private UserCatalogInfo _selectedCompanyItem;
        public UserCatalogInfo SelectedCompanyItem
        {
            get { return _selectedCompanyItem; }
            set
            {
                if (_selectedCompanyItem != value)
                {
                    _selectedCompanyItem = value;
                    OnPropertyChanged("SelectedCompanyItem");
                }
            }
        }

        /// <summary>
        /// Promo strategy catalog; the selection's Code becomes SelectedItem.PromoSpecialty, which
        /// Validate can require.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> StrategyPromoCollection { get; private set; }
        private UserCatalogInfo _strategyProm;
        public UserCatalogInfo SelectedPromoStrategyItem
        {
            get
            {
                return _strategyProm;
            }
            set
            {
                _strategyProm = value;
                OnPropertyChanged("SelectedPromoStrategyItem");
            }
        }

        /// <summary>
        /// Frequency catalog. On save, a selection's Code is converted with Extend.ToInt into
        /// SelectedItem.CallGoal, which is then compared with the plan count.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> FrecCollection { get; private set; }
        private UserCatalogInfo _frec;
        public UserCatalogInfo SelectedFrecItem
        {
            get
            {
                return _frec;
            }
            set
            {
                _frec = value;
                OnPropertyChanged("SelectedFrecItem");
            }
        }


        //propiedades para guardar un nuevo registro de direccion
        //cuando los catalogos están en show de eliminar cuadro de texto
        //cuando el cliente no obliga la parametrizacion de las direcciones
        private string _addressId;
        /// <summary>
        /// Notifies only on a real change.
        /// </summary>
        public string AddressId
        {
            get
            {
                return _addressId;
            }
            set
            {
                if (_addressId != value)
                {
                    _addressId = value;
                    OnPropertyChanged("AddressId");
                }
            }
        }

        /// <summary>
        /// Plain auto-property that raises no change notification, so bound views don't refresh
        /// when code sets it.
        /// </summary>
        public string InternalAddressId { get; set; }


        private string _addressLine1;
        /// <summary>
        /// First address line; notifies only when the text changes.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                return _addressLine1;
            }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
    }
}
