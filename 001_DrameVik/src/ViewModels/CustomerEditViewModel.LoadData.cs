/*
 * Fills the customer edit view model's collections and flags from the customer, validation and
 * default repositories and from rule values stored in the session. LoadData first fills every
 * catalog collection for the customer type. For an existing customer, it then matches the
 * customer's stored values against those catalogs and loads addresses, phones, plan, schedules,
 * notes and pending validations. This order matters because selection matching needs filled
 * catalogs and parameter disabling needs a filled ParameterSection. It then reads rule values that
 * set the birth age range, the code length limits, virtual call and a visibility flag. The file
 * also holds the IsDoctor property, which raises a change notification only on a real change.
 */
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Models;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public partial class CustomerEditViewModel : BaseViewModel<CustomerModel>
    {
        #region Methods

        /// <summary>
        /// Fills the screen for SelectedItem, using IsNew to decide between an empty form and a
        /// form loaded with the customer's saved data; both paths end in SetView and the same rule
        /// lookups.
        /// </summary>
        private void LoadData()
        {
            if (IsNew)
            {
                // A new customer shows the status text "Nuevo" before anything is saved.
                SelectedItem.StatusDescription = "Nuevo";
            }

            string customerType = IsNew ? SelectedItem.CustomerType : SelectedItem.CustomerType;

            if (IsNew == false)
            {
                // An existing customer starts with an empty Description.
                Description = "";
            }

            // The rule is looked up by key and customer type in the session's in-memory rule
            // configuration, so each customer type can have its own value.
            BRuleModel businessRule = Default.Sesion.GetRuleConfigValueFromMemory("127e2b1d-1198-4f62-99f3-a5c73588ac3d", customerType);

            // CustomerPlanMode is passed to GetCallDayCatalog when the plan day list is built. The
            // plan day options therefore depend on this rule, while the schedule day list further
            // down always uses mode 1.
            CustomerPlanMode = businessRule.Value;

            try
            {
                // The gender list is cleared before it is refilled, so calling LoadData again does
                // not add the same entries twice.
                GenderCollection.Clear();
                //Obtener catalogo de genero 

                foreach (UserCatalogInfo gender in _customerRepository.GetGenderCatalog(""))
                {
                    // The gender catalog is requested with an empty string rather than the
                    // customer type. The other catalogs in this block are requested with
                    // customerType.
                    GenderCollection.Add(gender);
                }

                SocialStyleCollection.Clear();
                //Obtener catalogo de estilo social

                foreach (UserCatalogInfo socialstyle in _customerRepository.GetSocialStyleCatalog(customerType))
                {
                    SocialStyleCollection.Add(socialstyle);
                }

                //Obtener catalogo de marketing

                foreach (UserCatalogInfo marketing in _customerRepository.GetMarketingCatalog(customerType))
                {
                    MarketingCollection.Add(marketing);
                }

                //Obtener catalogo de especialidad

                foreach (UserCatalogInfo speciality in _customerRepository.GetSpecialtyCatalog(customerType))
                {
                    SpecialtyCollection.Add(speciality);
                }

                //Obtener catalogo de subespecialidad

                foreach (UserCatalogInfo subspeciality in _customerRepository.GetSubSpecialtyCatalog(customerType))
                {
                    SubSpecialtyCollection.Add(subspeciality);
                }

                //Obtener catalogo de promociones

                foreach (UserCatalogInfo promo in _customerRepository.GetPromotionsCatalog(customerType))
                {
                    StrategyPromoCollection.Add(promo);
                }

                //Obtener catalogo de frecuencia
                foreach (UserCatalogInfo freq in _customerRepository.GetFrequencyCatalog(customerType))
                {
                    FrecCollection.Add(freq);
                }

                //Obtener catalogo de Estados

                foreach (GeoCatalog state in _customerRepository.GetCatState(null))
                {
                    // States come back as GeoCatalog rows. Each row is turned into a
                    // UserCatalogInfo, with GeographyAreaId as a string Code, so the state list
                    // has the same shape as the other catalog lists.
                    StateCollection.Add(new UserCatalogInfo { Code = state.GeographyAreaId.ToString(), Description = state.Description });
                }

                //Obtener catalogo de tipo de direccion
                foreach (UserCatalogInfo addressType in _customerRepository.GetAddrTypeCatalog(customerType))
                {
                    AddressTypeCollection.Add(addressType);
                }

                //Obtener catalogo de tipo de telefono

                foreach (UserCatalogInfo phoneType in _customerRepository.GetPhoneTypeCatalog(customerType))
                {
                    PhoneTypeCollection.Add(phoneType);
                }

                //**************************
                //ITEMS PARA EL PLAN    
                //**************************

                //Obtener catalogo de semanas

                foreach (SystemCatalogInfo planWeek in _customerRepository.GetCallWeekCatalog(customerType))
                {
                    PlanWeekCollection.Add(planWeek);
                }

                //Obtener catalogo de dias

                foreach (SystemCatalogInfo planDay in _customerRepository.GetCallDayCatalog(customerType, CustomerPlanMode))
                {
                    PlanDayCollection.Add(planDay);
                }

                //Obtener catalogo de horarios

                foreach (SystemCatalogInfo planHour in _customerRepository.GetCallHourCatalog(customerType))
                {
                    PlanHourCollection.Add(planHour);
                }

                // The contact type catalog is fetched once into scheduleEvent. The same item
                // objects then fill both PlanContactEventCollection and PlanVirtualCallCollection.
                List<UserCatalogInfo> scheduleEvent = _customerRepository.GetCitaContactoTypeCatalog(customerType);

                //Obtener catalogo de tipos de contacto

                foreach (UserCatalogInfo contactEvent in scheduleEvent)
                {
                    PlanContactEventCollection.Add(contactEvent);
                }

                //Obtener catalogo de virtual call

                foreach (UserCatalogInfo virtualCallEvent in scheduleEvent)
                {
                    PlanVirtualCallCollection.Add(virtualCallEvent);
                }

                //Obtener parametros extra
                foreach (CustomerParameterModel paraCustomer in _customerRepository.GetCustomerParameters(SelectedItem.ID, customerType))
                {
                    // Each parameter attached to the customer gets its own list of allowed values,
                    // looked up by its numeric Parameterid.
                    List<CustomerParameterModel> paraCatalogs = _customerRepository.GetParameterValues(paraCustomer.Parameterid.ToInt());

                    // Extra1 keeps the Parameterid. The pending validation step below matches on
                    // Extra1 to find this entry and disable it.
                    FieldValueModel fieldexdtra = new FieldValueModel()
                    {
                        Field = paraCustomer.Parameterdescription,
                        Value = paraCustomer.Parametervaluedescription,
                        Extra1 = paraCustomer.Parameterid
                    };

                    fieldexdtra.ValueCollection = new ObservableCollection<UserCatalogInfo>();

                    foreach (CustomerParameterModel paraItemCustomer in paraCatalogs)
                    {
                        // Each allowed value becomes one option in the parameter's picker, with
                        // Parametervalueid as Code and its description as Description.
                        fieldexdtra.ValueCollection.Add(new UserCatalogInfo()
                        {
                            Code = paraItemCustomer.Parametervalueid,
                            Description = paraItemCustomer.Parametervaluedescription,
                        });
                    }

                    // Only a parameter that already has a stored value gets a preselected option
                    // and an IdValue. If no option has that Code, SelectedValue is null. If two
                    // options share the Code, SingleOrDefault throws, and the catch below handles
                    // it.
                    if (string.IsNullOrEmpty(paraCustomer.Parametervalueid) == false)
                    {
                        fieldexdtra.SelectedValue = fieldexdtra.ValueCollection
                                           .Where(w => w.Code == paraCustomer.Parametervalueid).SingleOrDefault();

                        fieldexdtra.IdValue = paraCustomer.customerparametervalueid;
                    }


                    // The parameter entry is added whether or not it has a stored value, so every
                    // customer parameter appears in ParameterSection.
                    ParameterSection.Add(fieldexdtra);
                }

                //Obtener catalogo de las empresas

                foreach (UserCatalogInfo company in _customerRepository.GetCompaniesCatalog(customerType))
                {
                    CompanyCollection.Add(company);
                }

                // The schedule day list always uses mode 1, no matter what CustomerPlanMode is.
                foreach (SystemCatalogInfo day in _customerRepository.GetCallDayCatalog(customerType, 1))
                {
                    ScheduleDayCollection.Add(day);
                }

                foreach (SystemCatalogInfo hour in _customerRepository.GetCallHourCatalog(customerType))
                {
                    // The hour catalog is requested separately for the start hour list and the end
                    // hour list, so each list is filled from its own result.
                    ScheduleStartHourCollection.Add(hour);
                }

                foreach (SystemCatalogInfo hour in _customerRepository.GetCallHourCatalog(customerType))
                {
                    ScheduleEndHourCollection.Add(hour);
                }

                List<UserCatalogInfo> noteType = _customerRepository.GetNoteTypeColletion(customerType);

                NoteTypeCollection.Clear();

                foreach (UserCatalogInfo note in noteType)
                {
                    NoteTypeCollection.Add(note);
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading catalogs hides the loading indicator, records the
                // error with an empty key/value context, and shows the message. Execution then
                // continues, so the collections filled before the failure keep their items and the
                // rest of LoadData still runs.
                Dialogs.HideLoading();

                AnalyticsService.TrackError(ex, GetKeyValuePairs(""));

                Dialogs.Alert($"Incidencia: {ex.Message}");
            }

            if (IsNew == false)
            {
                // From this point the code is outside the try block. If a SingleOrDefault match
                // below finds more than one item, the exception leaves LoadData.
                SetView(SelectedItem.CustomerType);

                switch (SelectedItem.CustomerType)
                {
                    case "DCTR":

                        // DCTR and NPRE get the same person fields. Gender and social style are
                        // matched by Code, while specialty and subspecialty are matched by
                        // Description. If nothing matches, the selection is null.
                        SelectedGenderItem = GenderCollection.Where(s => s.Code == SelectedItem.Gender).SingleOrDefault();

                        SelectedSocialStyleItem = SocialStyleCollection.Where(w => w.Code == SelectedItem.SocialStyle).SingleOrDefault();

                        SelectedSpecialtyItem = SpecialtyCollection.Where(w => w.Description == SelectedItem.Especialidad).SingleOrDefault();

                        SelectedSubSpecialtyItem = SubSpecialtyCollection.Where(w => w.Description == SelectedItem.Subespecialidad).SingleOrDefault();

                        break;
                    case "PHAR":

                        // PHAR, INST and DIST get the same organisation fields. Type, subtype and
                        // company are all matched by Description text.
                        SelectedPharTypeItem = PharTypeCollection.Where(s => s.Description == SelectedItem.TypeDescription).SingleOrDefault();

                        SelectedPharSubTypeItem = PharSubTypeCollection.Where(s => s.Description == SelectedItem.SubTypeDescription).SingleOrDefault();

                        SelectedCompanyItem = CompanyCollection.Where(s => s.Description == SelectedItem.Company).SingleOrDefault();

                        break;
                    case "INST":

                        SelectedPharTypeItem = PharTypeCollection.Where(s => s.Description == SelectedItem.TypeDescription).SingleOrDefault();

                        SelectedPharSubTypeItem = PharSubTypeCollection.Where(s => s.Description == SelectedItem.SubTypeDescription).SingleOrDefault();

                        SelectedCompanyItem = CompanyCollection.Where(s => s.Description == SelectedItem.Company).SingleOrDefault();

                        break;

                    case "NPRE":

                        SelectedGenderItem = GenderCollection.Where(s => s.Code == SelectedItem.Gender).SingleOrDefault();

                        SelectedSocialStyleItem = SocialStyleCollection.Where(w => w.Code == SelectedItem.SocialStyle).SingleOrDefault();

                        SelectedSpecialtyItem = SpecialtyCollection.Where(w => w.Description == SelectedItem.Especialidad).SingleOrDefault();

                        SelectedSubSpecialtyItem = SubSpecialtyCollection.Where(w => w.Description == SelectedItem.Subespecialidad).SingleOrDefault();

                        break;

                    case "DIST":

                        SelectedPharTypeItem = PharTypeCollection.Where(s => s.Description == SelectedItem.TypeDescription).SingleOrDefault();

                        SelectedPharSubTypeItem = PharSubTypeCollection.Where(s => s.Description == SelectedItem.SubTypeDescription).SingleOrDefault();

                        SelectedCompanyItem = CompanyCollection.Where(s => s.Description == SelectedItem.Company).SingleOrDefault();

                        break;
                }

                // Marketing is matched by Description and the promotion strategy by Code, for
                // every customer type.
                SelectedMarketingItem = MarketingCollection.Where(w => w.Description == SelectedItem.Marketing).SingleOrDefault();


                SelectedPromoStrategyItem = StrategyPromoCollection.Where(w => w.Code == SelectedItem.PromoSpecialty).SingleOrDefault();

                if (SelectedItem.CallGoal != null)
                {
                    // The frequency is matched by turning CallGoal into text, so a CallGoal of 2
                    // selects the frequency whose Description is "2". A null CallGoal leaves the
                    // frequency selection unchanged.
                    SelectedFrecItem = FrecCollection.Where(w => w.Description == SelectedItem.CallGoal.ToString()).SingleOrDefault();
                }

                // Only addresses with status "ACTV" are loaded. The same address objects are added
                // to both AddressCollection and ScheduleAddressCollection.
                List<CustomerAddressModel> addrs = _customerRepository.GetCustomerAddresses(SelectedItem.ID, SelectedItem.CustomerType, "ACTV");

                AddressCollection.Clear();
                ScheduleAddressCollection.Clear();
                foreach (CustomerAddressModel addrItem in addrs)
                {
                    AddressCollection.Add(addrItem);
                    ScheduleAddressCollection.Add(addrItem);
                }

                // Phones are loaded with no status argument, so the repository decides which
                // phones are returned.
                List<CustomerPhoneModel> phones = _customerRepository.GetCustomerPhones(SelectedItem.ID, SelectedItem.CustomerType);

                PhoneCollection.Clear();
                foreach (CustomerPhoneModel phoneItem in phones)
                {
                    PhoneCollection.Add(phoneItem);
                }

                //**************************
                //ITEMS PARA EL PLAN    
                //**************************

                List<CustomerPlanModel> planitems = _customerRepository.GetCustomerPlan(SelectedItem.ID, SelectedItem.CustomerType, "ACTV", null);

                PlanCollection.Clear();
                foreach (CustomerPlanModel planItem in planitems)
                {
                    PlanCollection.Add(planItem);
                }

                //Obtener mis horarios
                List<CustomerScheduleModel> customerSchedule = _customerRepository.GetCustomerSchedule(SelectedItem.ID, SelectedItem.CustomerType);

                ScheduleCollection.Clear();
                foreach (CustomerScheduleModel schedule in customerSchedule)
                {
                    ScheduleCollection.Add(schedule);
                }

                //Obtener mis notas
                List<CustomerNoteModel> customerNotes = _customerRepository.GetCustomerNotes(SelectedItem.ID, SelectedItem.CustomerType);

                NoteCollection.Clear();
                foreach (CustomerNoteModel note in customerNotes)
                {
                    NoteCollection.Add(note);
                }
                // heigtnote is 100 for each note, so 3 notes give 300.
                heigtnote = NoteCollection.Count() * 100;

                //Obtener validaciones pendientes
                ValidationModel validation = new ValidationModel()
                {
                    CustomerId = SelectedItem.ID,
                    Type = "MODF"
                };

                // The list holds a single status code "PEND". It is passed with the MODF filter
                // for this customer, so the request is for modification validations in that
                // status.
                List<UserCatalogInfo> userType = new List<UserCatalogInfo>();
                userType.Add(new UserCatalogInfo() { Code = "PEND" });

                // Of the returned validations, only those whose Field is one of the listed change
                // or removal constants are kept. These include name, frequency, audience,
                // marketing, specialty, style, email, tax identifiers, type, company, URL and
                // parameter fields for each customer type.
                List<ValidationModel> validations = _validationRepository.GetValidationList(validation, Models.ValidationSortEnum.None, userType);
                ValidationsCustomer.Clear();
                foreach (ValidationModel val in validations.Where(s => s.Field == Constants.VAL_CAMBIOAPMATERNO_DCTR || s.Field == Constants.VAL_CAMBIONOMBRE_DCTR
                || s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_DCTR || s.Field == Constants.VAL_CAMBIOAPPATERNO_DCTR || s.Field == Constants.VAL_CAMBIOAPMATERNO_DCTR
                || s.Field == Constants.VAL_CAMBIONOMBRE_INST || s.Field == Constants.VAL_CAMBIONOMBRE_PHAR || s.Field == Constants.VAL_CAMBIONOMBRE_NPRE || s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_NPRE
                || s.Field == Constants.VAL_CAMBIOAPPATERNO_NPRE || s.Field == Constants.VAL_CAMBIOAPMATERNO_NPRE || s.Field == Constants.VAL_CAMBIONOMBRE_DIST || s.Field == Constants.VAL_CAMBIOCEDULA_DCTR
                || s.Field == Constants.VAL_CAMBIOFRECUENCIA_DCTR || s.Field == Constants.VAL_CAMBIOFRECUENCIA_INST || s.Field == Constants.VAL_CAMBIOFRECUENCIA_PHAR
                || s.Field == Constants.VAL_CAMBIOFRECUENCIA_NPRE || s.Field == Constants.VAL_CAMBIOFRECUENCIA_DIST || s.Field == Constants.VAL_CAMBIOAUDIENCIA_DCTR
                || s.Field == Constants.VAL_CAMBIOAUDIENCIA_PHAR || s.Field == Constants.VAL_CAMBIOAUDIENCIA_INST || s.Field == Constants.VAL_CAMBIOAUDIENCIA_NPRE
                || s.Field == Constants.VAL_CAMBIOAUDIENCIA_DIST || s.Field == Constants.VAL_CAMBIOMARKETING_DCTR
                || s.Field == Constants.VAL_CAMBIOMARKETING_INST || s.Field == Constants.VAL_CAMBIOMARKETING_PHAR || s.Field == Constants.VAL_CAMBIOMARKETING_NPRE
                || s.Field == Constants.VAL_CAMBIOMARKETING_DIST || s.Field == Constants.VAL_CAMBIOESPECIALIDAD_NPRE
                || s.Field == Constants.VAL_CAMBIOESPECIALIDAD_DCTR || s.Field == Constants.VAL_CAMBIOSUBESPECIALIDAD_NPRE ||
                s.Field == Constants.VAL_CAMBIOSUBESPECIALIDAD_DCTR || s.Field == Constants.VAL_CAMBIOESTILO_NPRE || s.Field == Constants.VAL_CAMBIOESTILO_DCTR ||
                s.Field == Constants.VAL_CAMBIOSMMAIL_DCTR || s.Field == Constants.VAL_CAMBIOSMMAIL_NPRE || s.Field == Constants.VAL_CAMBIOSMMAIL_INST || s.Field == Constants.VAL_CAMBIOSMMAIL_PHAR || s.Field == Constants.VAL_CAMBIOSMMAIL_DIST
                || s.Field == Constants.VAL_CAMBIORFC_INST || s.Field == Constants.VAL_CAMBIORFC_PHAR || s.Field == Constants.VAL_CAMBIORFC_DIST
                || s.Field == Constants.VAL_CAMBIORAZONSOCIAL_PHAR || s.Field == Constants.VAL_CAMBIORAZONSOCIAL_DIST
                || s.Field == Constants.VAL_CAMBIOFECHANAC_NPRE || s.Field == Constants.VAL_CAMBIOFECHANAC_DCTR
                || s.Field == Constants.VAL_CAMBIOCEDULA2_DCTR || s.Field == Constants.VAL_CAMBIOCEDULA2_NPRE || s.Field == Constants.VAL_CAMBIOCEDULA3_DCTR
                || s.Field == Constants.VAL_CAMBIOCEDULA3_NPRE || s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_PHAR || s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_DIST
                || s.Field == Constants.VAL_CAMBIOTIPO_PHAR || s.Field == Constants.VAL_CAMBIOTIPO_DIST || s.Field == Constants.VAL_CAMBIOTIPO_INST || s.Field == Constants.VAL_CAMBIOSUBTIPO_PHAR
                || s.Field == Constants.VAL_CAMBIOSUBTIPO_DIST || s.Field == Constants.VAL_CAMBIOSUBTIPO_INST
                || s.Field == Constants.VAL_CAMBIOCOMPANY_PHAR || s.Field == Constants.VAL_CAMBIOCOMPANY_INST || s.Field == Constants.VAL_CAMBIOCOMPANY_DIST
                || s.Field == Constants.VAL_CAMBIOURL_PHAR || s.Field == Constants.VAL_CAMBIOURL_INST || s.Field == Constants.VAL_CAMBIOURL_DIST
                || s.Field ==Constants.VAL_CAMBIOPARAMETRO_DCTR
                || s.Field ==Constants.VAL_CAMBIOPARAMETRO_PHAR
                || s.Field ==Constants.VAL_CAMBIOPARAMETRO_INST
                || s.Field ==Constants.VAL_CAMBIOPARAMETRO_DIST
                || s.Field ==Constants.VAL_CAMBIOPARAMETRO_NPRE
                || s.Field ==Constants.VAL_BAJAPARAMETRO_DCTR
                || s.Field ==Constants.VAL_BAJAPARAMETRO_PHAR
                || s.Field ==Constants.VAL_BAJAPARAMETRO_INST
                || s.Field ==Constants.VAL_BAJAPARAMETRO_DIST
                || s.Field==Constants.VAL_BAJAPARAMETRO_NPRE
                ).ToList())
                {
                    // ValidationsCustomer is cleared first, so after this loop it holds only the
                    // validations kept by this load.
                    ValidationsCustomer.Add(val);
                }
                #region Deshabilitar parametros
                // Only parameter change or removal validations are checked here. Each one refers
                // to a parameter whose entry gets disabled.
                foreach (ValidationModel val in ValidationsCustomer.Where(s => s.Field==Constants.VAL_CAMBIOPARAMETRO_DCTR
                ||s.Field==Constants.VAL_CAMBIOPARAMETRO_PHAR
                ||s.Field==Constants.VAL_CAMBIOPARAMETRO_INST
                ||s.Field==Constants.VAL_CAMBIOPARAMETRO_DIST
                ||s.Field==Constants.VAL_CAMBIOPARAMETRO_NPRE
                ||s.Field==Constants.VAL_BAJAPARAMETRO_DCTR
                ||s.Field==Constants.VAL_BAJAPARAMETRO_PHAR
                ||s.Field==Constants.VAL_BAJAPARAMETRO_INST
                ||s.Field==Constants.VAL_BAJAPARAMETRO_DIST
                ||s.Field==Constants.VAL_BAJAPARAMETRO_NPRE).ToList())
                {
                    // A validation whose RawNewValue cannot be read or split is skipped without a
                    // message, and the loop moves on to the next validation.
                    try
                    {
                        // The parameter id is the text before the first "|" in RawNewValue. For
                        // example, "45|x" gives "45", which is then compared with each entry's
                        // Extra1.
                        string sTemp1=val.RawNewValue.Split("|")[0];
                        // Take(1) keeps only the first matching entry, so SingleOrDefault cannot
                        // throw here even when several entries share the same Extra1.
                        FieldValueModel sTemp2= ParameterSection.Where(s=>s.Extra1==sTemp1).Take(1).SingleOrDefault();
                        if(sTemp2!=null)
                        {
                            // The entry found is a reference into ParameterSection, so setting
                            // IsEnable through its index changes the entry that is shown.
                            int indexParameter=ParameterSection.IndexOf(sTemp2);
                            // A parameter with a pending change or removal is marked not enabled.
                            ParameterSection[indexParameter].IsEnable=false;
                        }
                    }
                    catch{}
                }
                #endregion
                //Mensaje de validaciones
                if (ValidationsCustomer.Count > 0)
                {
                    // Each message overwrites Mensaje, so the last description returned wins. If
                    // no message comes back, Mensaje keeps whatever value it had before.
                    foreach (SystemMessageDescriptionModel sysMsg in _defaultRepository.GetSystemMessage("ID0136", SelectedItem.CustomerType, Default.Sesion.SalesForceId))
                    {
                        Mensaje = "";
                        Mensaje = sysMsg.Description;
                    }

                    // The alert is shown only when at least one pending validation was kept.
                    Dialogs.AlertAsync(Mensaje);
                }
            }
            else
            {
                // A new customer only gets the view for its type. None of the saved data above is
                // loaded.
                SetView(SelectedItem.CustomerType);
            }

            //**************************
            //REGLA PARA FORMATO LATAM
            //**************************

            //Obtener reglas de city state de latam

            LatamRule = Default.Sesion.GetRuleConfigValueFromMemory("e63ba275-0d7b-4220-a29d-ceba5b3b81b7", customerType).Value == 1;
            try
            {
                // If reading the maximum age rule throws, the maximum falls back to 80.
                birthvalmax = Default.Sesion.GetRuleConfigValueFromMemory("d4cd0f69-2023-4fa4-9f81-fef3bfa96549", customerType).Value;
            }
            catch
            {
                birthvalmax = 80;
            }
            try
            {
                // If reading the minimum age rule throws, the minimum falls back to 15.
                birthvalmin = Default.Sesion.GetRuleConfigValueFromMemory("955a6913-d704-4803-899a-4d0460ed7b8b", customerType).Value;
            }
            catch
            {
                birthvalmin = 15;
            }

           // An inverted range falls back to both defaults. For example, max 10 and min 20 become
           // max 80 and min 15.
           if(birthvalmax<birthvalmin)
           {
                birthvalmax = 80;
                birthvalmin = 15;
           }

            // With LatamRule on, LATAMCODE is 12 and LATAMCODEMin is 6. With it off, both are 10.
            if (LatamRule)
            {
                LATAMCODE = LatamRule ? 12 : 10;
                LATAMCODEMin = LatamRule ? 6 : 8;
            }
            else
            {
                LATAMCODE = LatamRule ? 8 : 10;
                LATAMCODEMin = LatamRule ? 6 : 10;
            }

            //Obtener regla notificaciones virtual call
            BRuleModel virtualCall = Default.Sesion.GetRuleConfigValueFromMemory("08a1baef-ae47-4cc5-852f-0c1d23423a9d", customerType);

            // Virtual call is enabled only when the rule value is exactly 1. Any other value turns
            // it off.
            EnableVirtualCall = virtualCall.Value == 1;

            // EnableVc always copies EnableVirtualCall at the end of the load.
            EnableVc = EnableVirtualCall;

            try
            {
                // This rule is read through the customer repository rather than from the session's
                // in-memory rules. Any failure during the lookup leaves SinDirVisible false.
                SinDirVisible = _customerRepository.GetBusinessRuleById("cf15c41f-e583-4be3-ab49-d4ef07cfd6e1", customerType).Value == 1;
            }
            catch {
                SinDirVisible = false;
            }
            
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets if the customer current view is a doctor
        /// </summary>
        public bool IsDoctor
        {
            // Returns the backing field _IsDoctor.
            get
            {
                return _IsDoctor;
            }
            set
            {
                // The notification is raised only when the value actually changes, so bindings are
                // not refreshed when the same value is set again.
                if (_IsDoctor != value)
                {
                    _IsDoctor = value;
                    // nameof keeps the raised property name in step if the property is renamed.
                    OnPropertyChanged(nameof(IsDoctor));
                }
            }
        }
        #endregion
    }
}
