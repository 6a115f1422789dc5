/*
 * Builds a customer edit form at run time from the CRM configuration rows held by the bound
 * CustomerEditViewModel, then checks required inputs before running the view model's save command.
 * The constructor opens a loading mask, and OnAppearing subscribes to the view model's
 * PropertyChanged. When LoadFinished is raised, the section rows for the customer's type are
 * sorted and turned into views by GetControlForSection. That method either builds a grid of inputs
 * through GetControlForGeneral or GetControlForFlag, or returns a section template bound to the
 * same view model. Layouts of required inputs are collected in ObsList, which the unfocus handlers
 * and Button_Clicked use to flag and count missing values.
 */
using FFImageLoading.Forms;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Views.Templates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Xamarin.Essentials;

namespace DrameVik.Views
{
    public partial class CustomerEditPage : ContentPage
    {
        /// <summary>
        /// Holds the text of the confirmation prompt most recently looked up by the back or home
        /// handler; it is set just before the matching DisplayAlert call and read only there.
        /// </summary>
        public string Mensaje { get; set; }
        /// <summary>
        /// Input layouts of required fields, appended while the form is built and walked by
        /// Button_Clicked before saving. Entries are only ever added, never removed, so whatever
        /// was registered in earlier builds stays in the list.
        /// </summary>
        ObservableCollection<SfTextInputLayout> ObsList = new ObservableCollection<SfTextInputLayout>();
        /// <summary>
        /// Typed view of BindingContext, evaluated again on every access. It is null until a
        /// CustomerEditViewModel is set as the binding context, and the builders below assume it is
        /// set.
        /// </summary>
        private ViewModels.CustomerEditViewModel _viewModel => BindingContext as ViewModels.CustomerEditViewModel;

        /// <summary>
        /// Colors the shared navigation bar from the BackgroudHomeColor resource and turns off the
        /// default back button, so leaving the page goes through OnBackButtonPressed or HomeButton
        /// and their confirmation prompts.
        /// </summary>
        public CustomerEditPage()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            // The loading mask opened here is closed only in OnViewModelPropertyChanged after
            // LoadFinished is handled, so it covers the page until the view model reports that
            // loading has finished.
            UserDialogs.Instance.ShowLoading("Espere", MaskType.Black);
        }

        /// <summary>
        /// Hooks the page to the view model's change notifications each time the page appears; the
        /// form itself is built later, from the LoadFinished notification, not here.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The handler is attached only if the binding context is already a
            // CustomerEditViewModel when the page appears; if the context is set later, the
            // LoadFinished notification is not seen here and no sections are built.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Reacts only to the LoadFinished notification. It picks the customer-detail section rows
        /// that apply to this customer, builds one view per section in Sort order, appends each
        /// view to stkGeneral and then closes the loading mask. Other property names are ignored.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only the property name is compared and the value of LoadFinished is never read, so
            // each time this notification is raised the sections are built and appended again.
            if (args.PropertyName == nameof(_viewModel.LoadFinished))
            {
                // A new customer shows the sections whose CustomerRegistration is true; an
                // existing customer shows the sections whose Editable is true. Both filters also
                // need a section row of the customer-detail area whose CustomerType equals the
                // selected customer's type or is the wildcard ALL.
                if (_viewModel.IsNew)
                {
                    // A null or empty CrmConfig builds no sections, but the code still reaches the
                    // HideLoading call below, so the mask closes on an empty page.
                    if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                    {
                        // ToList materialises the filtered rows in Sort order before any view is
                        // built. Example: rows A (Sort 3, ALL), B (Sort 1, the customer's type)
                        // and C (Sort 2, some other type) give B then A; C is dropped.
                        foreach (var item in _viewModel.CrmConfig.Where(s =>
                        s.CrmType == Constants.CRM_SECTION &&
                        s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_SECTION &&
                        s.CustomerRegistration == true &&
                        (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                        {
                            // GetControlForSection never returns null: unknown section fields come
                            // back as an empty StackLayout, so each selected row adds one child
                            // here.
                            var template = GetControlForSection(item);
                            // Sections are appended after whatever stkGeneral already holds, in
                            // the same order as the sorted rows.
                            stkGeneral.Children.Add(template);
                        }
                    }
                }
                else
                {
                    // Same pipeline as for a new customer, with Editable replacing
                    // CustomerRegistration as the gate for each section row.
                    if (_viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
                    {
                        foreach (var item in _viewModel.CrmConfig.Where(s =>
                                        s.CrmType == Constants.CRM_SECTION &&
                                        s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_SECTION &&
                                        s.Editable == true &&
                                        (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList())
                        {
                            var template = GetControlForSection(item);
                            stkGeneral.Children.Add(template);
                        }
                    }
                }
                // Reached whether or not any section was built, so once LoadFinished is handled
                // without an exception the mask is hidden.
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Maps one section row to its view by comparing CrmField against the section constants in
        /// turn. The general-data and flags sections are assembled here as a title label over a
        /// two-column grid of inputs. The address, parameter, RC, phone, plan, schedule and notes
        /// sections are template controls that take this page's view model as binding context. A
        /// field with no branch gets an empty StackLayout.
        /// </summary>
        private View GetControlForSection(CrmConfigModel model)
        {
            // The general-data section draws its field rows from the whole CrmConfig list: field
            // rows whose CrmSection equals this section's field constant, not children of the
            // section row.
            if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES)
            {
                // Zero margin and vertical stacking put the title directly above the input grid.
                var stack = new StackLayout
                {
                    Margin = new Thickness(0),
                    Orientation = StackOrientation.Vertical
                };

                // The title text is the section row's Label, and its look comes from the
                // CustomerSectionNameStyle dynamic resource, so a change to that resource restyles
                // the title at run time.
                Label sectionTitle = new Label { Text = model.Label };
                sectionTitle.SetDynamicResource(Label.StyleProperty, "CustomerSectionNameStyle");
                stack.Children.Add(sectionTitle);

                // Filled by one of the two queries below, chosen by IsNew.
                List<CrmConfigModel> configModels; 
                // Field rows use the same gate as sections: CustomerRegistration for a new
                // customer, Editable for an existing one. A null nullable bool already compares
                // unequal to true, so the extra != null test and the == true test together exclude
                // both null and false.
                if (_viewModel.IsNew)
                    configModels = _viewModel.CrmConfig.Where(s =>
                                s.CrmType == Constants.CRM_FIELD &&
                                s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES &&
                                s.CustomerRegistration != null &&
                                s.CustomerRegistration == true &&
                                (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();
                else
                    configModels = _viewModel.CrmConfig.Where(s =>
                                s.CrmType == Constants.CRM_FIELD &&
                                s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES &&
                                s.Editable != null &&
                                s.Editable == true &&
                                (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();
                // FLAG1 to FLAG10 are removed here because the flags section selects exactly those
                // ten fields from the same CrmSection; without this step they would appear in both
                // sections.
                configModels = configModels.Where(s => s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG1 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG2 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG3 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG4 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG5 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG6 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG7 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG8 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG9 &&
                                                       s.CrmField != Constants.CRM_CUSTOMER_DETAIL_FLAG10).ToList();

                // RowSpacing separates stacked inputs; ColumnSpacing applies between the two
                // columns declared next.
                var formGrid = new Grid
                {
                    RowSpacing = 8,
                    ColumnSpacing = 5
                };

                // Two equal star columns of 0.5 each split the width in half, but every control
                // below is placed in column 0 with a span of 2, so each input has the full width
                // of its own row available. No RowDefinitions are declared; the Grid adds rows as
                // children are placed at row i.
                formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

                // i counts only controls actually placed, so a field with no builder leaves no
                // empty row. Example: fields Name1, an unknown field and Email land in rows 0 and
                // 1.
                int i = 0;
                foreach (var item in configModels)
                {
                    Label label = new Label { Text = item.Label };
                    label.SetDynamicResource(Label.StyleProperty, "labelCustomerField");

                    // GetControlForGeneral returns null for any CrmField it has no branch for;
                    // such fields are skipped and do not advance i.
                    var control = GetControlForGeneral(item);
                    if (control != null)
                    {
                        // Start alignment keeps the input at its own width instead of stretching
                        // it across both columns.
                        control.HorizontalOptions = LayoutOptions.Start;
                        formGrid.Children.Add(control, 0, i);
                        Grid.SetColumnSpan(control, 2);
                        i += 1;
                    }
                }
                stack.Children.Add(formGrid);
                // The section is returned as a single view: the title stack with the grid as its
                // last child.
                return stack;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DIRECCIONES)
            {
                // The address, RC and notes controls receive the whole configuration row, while
                // the parameter, phone, plan and schedule controls receive only its Label. All of
                // them get this page's view model as binding context, so their edits land on the
                // same object this page validates and saves through.
                return new CustomerAddressEdit(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_PARAMETROS)
            {
                // Gets only the section's Label as its title; its data comes through the shared
                // view model set as BindingContext.
                return new CustomerParameterEdit(model.Label)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC)
            {
                // Receives the full configuration row rather than just its Label.
                return new CustomerRCEdit(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_TELEFONOS)
            {
                // Like the parameter section, gets only the Label and reads everything else from
                // the view model.
                return new CustomerPhoneEdit(model.Label)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_PLAN)
            {
                // CustomerPlanMode picks between two plan editors: exactly 1 selects
                // CustomerPlanEdit, and any other value, 0 included, selects CustomerPlanEdit2.
                if (_viewModel.CustomerPlanMode == 1)
                {
                    return new CustomerPlanEdit(model.Label)
                    {
                        BindingContext = _viewModel,
                    };
                }
                else
                {
                    // Fallback plan editor for every CustomerPlanMode other than 1; it takes the
                    // same Label and binding context.
                    return new CustomerPlanEdit2(model.Label)
                    {
                        BindingContext = _viewModel,
                    };
                }
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_HORARIOS)
            {
                // Schedule section, built from the Label and the shared view model.
                return new CustomerScheduleEdit(model.Label)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_NOTES)
            {
                // The selected customer's type is copied into the shared Global.Default before the
                // note control is created, so it already holds this customer's type when
                // CustomerNoteEdit is constructed.
                Global.Default.CustomerType = _viewModel.SelectedItem.CustomerType;
                return new CustomerNoteEdit(model)
                {
                    BindingContext = _viewModel
                };
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAGS)
            {
                // Laid out like the general-data section, but its field list is the complement of
                // that section's: only the FLAG1 to FLAG10 rows from the general-data CrmSection,
                // built through GetControlForFlag.
                var stack = new StackLayout
                {
                    Margin = new Thickness(0),
                    Orientation = StackOrientation.Vertical
                };

                Label sectionTitle = new Label { Text = model.Label };
                sectionTitle.SetDynamicResource(Label.StyleProperty, "CustomerSectionNameStyle");
                stack.Children.Add(sectionTitle);

                // Filled by one of the two queries below; the flag fields' CrmSection is the
                // general-data constant, not the flags constant.
                List<CrmConfigModel> configModels;
                // Same gate as for general data, CustomerRegistration for a new customer and
                // Editable for an existing one, plus the CustomerType or ALL match, ordered by
                // Sort. Only the ten flag fields can pass.
                if(_viewModel.IsNew)
                    configModels = _viewModel.CrmConfig.Where(s =>
                                s.CrmType == Constants.CRM_FIELD &&
                                s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES &&
                                s.CustomerRegistration != null &&
                                s.CustomerRegistration == true &&
                                (s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG1 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG2 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG3 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG4 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG5 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG6 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG7 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG8 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG9 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG10) &&
                                (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();
                else
                    configModels = _viewModel.CrmConfig.Where(s =>
                                s.CrmType == Constants.CRM_FIELD &&
                                s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES &&
                                s.Editable != null &&
                                s.Editable == true &&
                                (s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG1 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG2 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG3 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG4 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG5 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG6 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG7 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG8 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG9 ||
                                s.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG10) &&
                                (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();

                // Same spacing and two-column layout as the general-data grid.
                var formGrid = new Grid
                {
                    RowSpacing = 8,
                    ColumnSpacing = 5                    
                };

                // Equal halves again; each flag control is placed in column 0 with a span of 2, so
                // it has the full width of its row.
                formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

                int i = 0;
                // i counts placed controls only, so rows stay contiguous.
                foreach (var item in configModels)
                {
                    Label label = new Label { Text = item.Label };
                    label.SetDynamicResource(Label.StyleProperty, "labelCustomerField");

                    // GetControlForFlag returns null for anything outside FLAG1 to FLAG10, which
                    // the filter above already excludes, so in practice every row here yields a
                    // control.
                    var control = GetControlForFlag(item);
                    if (control != null)
                    {
                        control.HorizontalOptions = LayoutOptions.Start;
                        // Each flag takes the next free row in Sort order.
                        formGrid.Children.Add(control, 0, i);
                        Grid.SetColumnSpan(control, 2);
                        i += 1;
                    }                    
                }
                stack.Children.Add(formGrid);
                return stack;
            }
            // Fallback for section fields with no branch: an empty layout means the caller always
            // adds a non-null child.
            return new StackLayout();
        }

        /// <summary>
        /// Builds the input for one general-data field, wrapped in an SfTextInputLayout whose hint
        /// is the row's Label and whose error text is the fixed Debe ingresar prefix followed by
        /// that label. Pickers bind ItemsSource and SelectedItem to view-model collections and
        /// selections, and show each item's Description. Entries bind Text to a path under
        /// SelectedItem. When Required is true, an unfocus check is attached and the layout is
        /// registered in ObsList. Unknown fields return null.
        /// </summary>
        private View GetControlForGeneral(CrmConfigModel model)
        {
            // The branches are tested in order and the first CrmField match wins.
            if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subespecialidad)
            {
                Picker picker = new Picker();
                // Binding paths resolve against the inherited binding context, which is the page's
                // view model once the grid is inside the page; a path the view model lacks leaves
                // the picker empty without an exception.
                picker.SetBinding(Picker.ItemsSourceProperty, "SubSpecialtyCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedSubSpecialtyItem");
                // Only the Description text is displayed; the selected object itself flows back
                // through SelectedSubSpecialtyItem.
                picker.ItemDisplayBinding = new Binding("Description");

                // The wrapper carries the hint, the error text and the HasError flag that
                // PickerUnfocus and Button_Clicked set.
                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                // No container box is drawn around the input, only the hint, the input and the
                // error line.
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // Where(...).Take(1).SingleOrDefault() != null is true when at least one
                // validation entry carries either key, the same as Any; Take(1) keeps
                // SingleOrDefault from throwing when both keys are present. A match disables the
                // whole layout, so the user cannot change the value.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOSUBESPECIALIDAD_NPRE ||
                                                         s.Field == Constants.VAL_CAMBIOSUBESPECIALIDAD_DCTR).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }

                // Required is a nullable bool; null and false both leave the picker optional, with
                // no unfocus check and no ObsList entry.
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        // PickerUnfocus flags the layout when the picker loses focus with nothing
                        // selected; the ObsList entry lets Button_Clicked check it again before
                        // saving.
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Social)
            {
                // The Social picker reads SocialStyleCollection and writes SelectedSocialStyleItem
                // on the view model.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "SocialStyleCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedSocialStyleItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // The lock keys come in per-customer-type variants, and the layout is disabled if
                // any variant listed for the field is present, whatever the current customer's
                // type. Social uses the two estilo keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOESTILO_NPRE ||
                                                         s.Field == Constants.VAL_CAMBIOESTILO_DCTR).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Marketing)
            {
                // The Marketing picker reads MarketingCollection and writes SelectedMarketingItem.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "MarketingCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedMarketingItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // Marketing checks five lock variants, one for each key suffix listed.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOMARKETING_DCTR ||
                                                            s.Field == Constants.VAL_CAMBIOMARKETING_INST ||
                                                            s.Field == Constants.VAL_CAMBIOMARKETING_PHAR ||
                                                            s.Field == Constants.VAL_CAMBIOMARKETING_NPRE ||
                                                            s.Field == Constants.VAL_CAMBIOMARKETING_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_FechaNac)
            {
                // KDatePicker is the exact type that Button_Clicked matches when checking dates.
                // The format shows the day, the full month name and the year, separated by dots.
                var customDatePicker = new KDatePicker();
                customDatePicker.Format = "dd.MMMM.yyyy";
                // The picker's Date stays in step with SelectedItem.FechaNacd on the view model
                // through this binding.
                customDatePicker.SetBinding(DatePicker.DateProperty, "SelectedItem.FechaNacd");

                // birthvalmax sets the earliest selectable year. Example: with birthvalmax 100,
                // MinimumDate is January 1 of the year 100 years before the current one. year is
                // also captured by the required-only handler below.
                int year = DateTime.Now.Year - _viewModel.birthvalmax;
                customDatePicker.MinimumDate = new DateTime(year, 1, 1);
                
                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = customDatePicker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        // Required-only check: the date passes only when it is strictly after max
                        // (January 1 of the earliest allowed year) and strictly before min
                        // (January 1 of the year birthvalmin years back). Example: with
                        // birthvalmin 18 and birthvalmax 100, dates from January 2 of the year 100
                        // years back to December 31 of the year 19 years back pass.
                        customDatePicker.Unfocused += (o, e) =>
                        {
                            // The sender is cast back to DatePicker so that the handler reads the
                            // value the user just left.
                            var p = (DatePicker)o;
                            // min is computed again from today on each unfocus, while max reuses
                            // year captured when the control was built.
                            DateTime min = new DateTime(DateTime.Today.Year - _viewModel.birthvalmin, 1, 1);
                            DateTime max = new DateTime(year, 1, 1);
                            // The expression is true when the date is outside the open range, and
                            // that value is written to HasError.
                            var isNotVal = !(p.Date > max && p.Date < min);
                            ((p.Parent.Parent.Parent as SfTextInputLayout)).HasError = isNotVal;                            
                        };
                        ObsList.Add(inputLayout);
                    }
                }
                // Attached whatever Required says, and after the required-only handler. Delegates
                // run in subscription order, so for a required field this handler's result is the
                // one left in HasError. It flags any date that is not before January 1 of the year
                // birthvalmin years back, and it does not check the lower bound.
                customDatePicker.Unfocused += (o, e) =>
                {
                    var p = (DatePicker)o;
                    DateTime min = new DateTime(DateTime.Today.Year - _viewModel.birthvalmin, 1, 1);
                    // Example: with birthvalmin 18, any date on or after January 1 of the year 18
                    // years back sets HasError.
                    var isNotVal = !(p.Date < min);
                    ((p.Parent.Parent.Parent as SfTextInputLayout)).HasError = isNotVal;
                };
                // The layout is added to ObsList here for every FechaNac field, and added a second
                // time when Required is true, so Button_Clicked checks this date against its
                // cut-off in all cases.
                ObsList.Add(inputLayout);

                // FechaNac is locked by either of its two per-type keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFECHANAC_NPRE ||
                                                     s.Field == Constants.VAL_CAMBIOFECHANAC_DCTR).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Genero)
            {
                // The Genero picker reads GenderCollection and writes SelectedGenderItem. Unlike
                // the other pickers here, it has no ValidationsCustomer lock, so it stays enabled
                // for every customer.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "GenderCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedGenderItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // Required handling for Genero is the same as for the other pickers: PickerUnfocus
                // plus an ObsList entry.
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia1)
            {
                // KEntry's MaxLength of 99 caps typing at the same number that the layout's
                // character counter displays through ShowCharCount and CharMaxLength.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // The Licencia1 field edits SelectedItem.CedProfesional on the view model.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.CedProfesional");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                // Editor_TextChanged rewrites every change of the text through ToCleanString and
                // ToUpperOrOriginal, so the bound property receives the rewritten value rather
                // than the raw input.
                entry.TextChanged += Editor_TextChanged;
                // Locked by either the DCTR or the NPRE cedula key.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOCEDULA_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOCEDULA_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                // Required text fields all follow this pattern: EntryUnfocus on losing focus, plus
                // an ObsList entry for the check in Button_Clicked.
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        // EntryUnfocus flags only null or empty text; whitespace-only text passes
                        // on losing focus but is caught by Button_Clicked, which uses
                        // IsNullOrWhiteSpace.
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2)
            {
                // The Licencia2 field edits SelectedItem.License2 and has the same length cap and
                // rewrite as Licencia1.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.License2");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Locked by the cedula2 keys rather than the ones used for Licencia1.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOCEDULA2_DCTR ||
                                                     s.Field == Constants.VAL_CAMBIOCEDULA2_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3)
            {
                // The Licencia3 field edits SelectedItem.License3.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.License3");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Locked by the cedula3 pair of keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOCEDULA3_DCTR ||
                                                     s.Field == Constants.VAL_CAMBIOCEDULA3_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1)
            {
                // The Name1 field edits SelectedItem.Name1, with the 99-character cap.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Name1");

                SfTextInputLayout inputLayout = new SfTextInputLayout { ErrorText = "Debe llenar el campo" };
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Name1 has five lock variants, covering each key suffix listed.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIONOMBRE_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIONOMBRE_INST ||
                                                         s.Field == Constants.VAL_CAMBIONOMBRE_NPRE ||
                                                         s.Field == Constants.VAL_CAMBIONOMBRE_DIST ||
                                                         s.Field == Constants.VAL_CAMBIONOMBRE_PHAR).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name2)
            {
                // The Name2 field edits SelectedItem.Name2.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Name2");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Name2 checks four lock variants; no INST key is listed for it.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_NPRE ||
                                                         s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOSEGUNDONOMBRE_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3)
            {
                // The Name3 field edits SelectedItem.Name3.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Name3");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Name3 is locked only by its DCTR and NPRE keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOAPPATERNO_DCTR ||
                                                     s.Field == Constants.VAL_CAMBIOAPPATERNO_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name4)
            {
                // The Name4 field edits SelectedItem.Name4.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Name4");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Like Name3, Name4 has only DCTR and NPRE lock keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOAPMATERNO_DCTR ||
                                                     s.Field == Constants.VAL_CAMBIOAPMATERNO_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Especialidad)
            {
                // The Especialidad picker reads SpecialtyCollection and writes
                // SelectedSpecialtyItem; the sub-specialty picker above uses separate view-model
                // properties.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "SpecialtyCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedSpecialtyItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // Locked by either the DCTR or the NPRE especialidad key.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOESPECIALIDAD_DCTR ||
                                                             s.Field == Constants.VAL_CAMBIOESPECIALIDAD_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Email)
            {
                // The email entry has the 99-character cap and the same Editor_TextChanged rewrite
                // as the name fields, so ToUpperOrOriginal applies to the address as well.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Email");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Email checks five lock variants, the same set of suffixes as Name1.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOSMMAIL_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOSMMAIL_NPRE ||
                                                         s.Field == Constants.VAL_CAMBIOSMMAIL_INST ||
                                                         s.Field == Constants.VAL_CAMBIOSMMAIL_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOSMMAIL_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_RazonSocial)
            {
                // RazonSocial edits SelectedItem.RSocial; no MaxLength is set on this KEntry,
                // unlike the name and license entries.
                KEntry entry = new KEntry();
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.RSocial");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // RazonSocial is locked only by its PHAR and DIST keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIORAZONSOCIAL_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIORAZONSOCIAL_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Tipo)
            {
                // The Tipo picker reads PharTypeCollection and writes SelectedPharTypeItem. For
                // Tipo, Subtipo and Compania, registration comes before the lock check; neither
                // step reads the other's result, so the order has no effect.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "PharTypeCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedPharTypeItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                // A locked required picker is still registered, so Button_Clicked reports it when
                // it is empty even though the user cannot change it.
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }

                // Tipo checks its PHAR, DIST and INST lock keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOTIPO_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOTIPO_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOTIPO_INST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subtipo)
            {
                // The Subtipo picker reads PharSubTypeCollection and writes
                // SelectedPharSubTypeItem.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "PharSubTypeCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedPharSubTypeItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }

                // Subtipo uses the same three key suffixes as Tipo.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOSUBTIPO_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOSUBTIPO_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOSUBTIPO_INST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Compania)
            {
                // The Compania picker reads CompanyCollection and writes SelectedCompanyItem.
                Picker picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, "CompanyCollection");
                picker.SetBinding(Picker.SelectedItemProperty, "SelectedCompanyItem");
                picker.ItemDisplayBinding = new Binding("Description");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = picker;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };

                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        picker.Unfocused += PickerUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }

                // Compania is locked by its DIST, PHAR or INST key.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOCOMPANY_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOCOMPANY_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOCOMPANY_INST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Rfc)
            {
                // The Rfc field edits SelectedItem.Rfc; like RazonSocial, this KEntry has no
                // MaxLength set and goes through Editor_TextChanged.
                KEntry entry = new KEntry();
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Rfc");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Rfc checks its INST, PHAR and DIST lock keys.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIORFC_INST ||
                                                         s.Field == Constants.VAL_CAMBIORFC_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIORFC_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Url)
            {
                // The Url field edits SelectedItem.Url; this KEntry has no MaxLength set.
                KEntry entry = new KEntry();
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Url");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };                

                // Url gets no Editor_TextChanged rewrite; instead, when the session's
                // TextInputUpperCaseRule is on, only the keyboard is switched to capitalize
                // characters.
                if (Global.Default.Sesion.TextInputUpperCaseRule)
                {
                    entry.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }

                // The Url lock is checked after registration, and its keys are the PHAR, INST and
                // DIST variants.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOURL_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOURL_INST ||
                                                         s.Field == Constants.VAL_CAMBIOURL_DIST).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG1)
            {
                // Built the same way as the FLAG1 branch of GetControlForFlag: bound to
                // SelectedItem.Flag1 and locked by any of its five per-type keys.
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag1");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Same five FLAG1 lock variants as in GetControlForFlag.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG1_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            // Fields with no branch yield null, which the section builder skips without using a
            // grid row.
            return null;
        }

        /// <summary>
        /// Rewrites the entry's text through ToCleanString and then ToUpperOrOriginal. Setting Text
        /// inside its own TextChanged handler raises the event again with the rewritten value; the
        /// chain stops once a pass produces the text already there, because assigning an equal
        /// value to a bindable property raises no change.
        /// </summary>
        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Entry).Text = (e.NewTextValue).ToCleanString().ToUpperOrOriginal();
        }
        /// <summary>
        /// Hides MyImage once the scroll offset passes span and shows it again above that point.
        /// Example: content height 2000, visible height 800 and a BtnSeccion height of 60 give a
        /// span of 1140; a ScrollY of 1150 hides the image and 1100 shows it.
        /// </summary>
        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // span is the content height minus the visible height and the height of BtnSeccion,
            // that is, the offset at which the last BtnSeccion-height of content starts to come
            // into view.
            double span = ScrollView_2.ContentSize.Height - (ScrollView_2.Height + BtnSeccion.Height);
            // The comparison is strict, so at exactly span the image stays visible.
            if (e.ScrollY > span)
            {
                MyImage.IsVisible = false;
            }
            else
            {
                MyImage.IsVisible = true;
            }
        }

        /// <summary>
        /// Asks for confirmation with the message that ObtenerMensaje returns for ID0300, and runs
        /// the view model's CloseCommand only when the user answers Si; No leaves the page and its
        /// edits as they are.
        /// </summary>
        private async void OnBackButtonPressed(object sender, EventArgs e)
        {
            Mensaje = "";
            // The prompt text is looked up by message id rather than being fixed here.
            string mse = ((App)Application.Current).ObtenerMensaje("ID0300");
            Mensaje = mse;
            // DisplayAlert with two buttons resolves to true for the accept button, here Si.
            if (await DisplayAlert("Aviso", Mensaje, "Si", "No"))
            {
                // CloseCommand is called directly as a method here, not through an ICommand.
                _viewModel.CloseCommand();
            }            
        }

        /// <summary>
        /// Same confirmation flow as the back handler, using message ID0301, and on Si it awaits
        /// the view model's HomeButton.
        /// </summary>
        private async void HomeButton(object sender, EventArgs e)
        {
            Mensaje = "";
            string mse = ((App)Application.Current).ObtenerMensaje("ID0301");
            Mensaje = mse;
            // Answering No leaves the page open with its edits as they are.
            if (await DisplayAlert("Aviso", Mensaje, "Si", "No"))
            {
                await _viewModel.HomeButton();
            }
        }

        /// <summary>
        /// Sets HasError on the owning layout when the picker has no selected item and clears it
        /// once an item is chosen. The layout is reached three parents up, which relies on the
        /// InputView sitting three levels below its SfTextInputLayout in the visual tree; any other
        /// nesting makes the cast yield null.
        /// </summary>
        private void PickerUnfocus(object o, EventArgs e)
        {
            var p = (Picker)o;
            // Despite its name, isNotVal is true when a selection exists, hence the negation when
            // HasError is set.
            var isNotVal = p.SelectedItem != null;
            ((p.Parent.Parent.Parent as SfTextInputLayout)).HasError = !isNotVal;
        }
        /// <summary>
        /// Text counterpart of PickerUnfocus: HasError is true while the entry's text is null or
        /// empty and false otherwise, found through the same three-level parent walk.
        /// </summary>
        private void EntryUnfocus(object o, EventArgs e)
        {
            var p = (Entry)o;
            // Whitespace counts as text here; only Button_Clicked treats whitespace-only text as
            // missing.
            var isNotVal = !string.IsNullOrEmpty(p.Text);
            ((p.Parent.Parent.Parent as SfTextInputLayout)).HasError = !isNotVal;
        }

        /// <summary>
        /// Trigger-based alternative to the unfocus handlers for a required entry. It adds a
        /// DataTrigger that sets HasError while the entry's Text.Length is 0, restores the previous
        /// value when text appears, and registers the layout in ObsList. A null Text gives the
        /// binding no Length to read, so the trigger does not fire for it.
        /// </summary>
        private void CheckRequiredValidation(CrmConfigModel model, KEntry entry, SfTextInputLayout inputLayout)
        {
            if (model.Required != null)
            {
                if (model.Required.Value == true)
                {
                    // The trigger targets SfTextInputLayout because it is added to the layout's
                    // Triggers, while its binding reads the entry.
                    var dataTrigger = new DataTrigger(typeof(SfTextInputLayout));

                    // Setting Source to the entry makes the path resolve against the entry itself
                    // rather than the layout's binding context.
                    var binding = new Binding();
                    binding.Source = entry;
                    binding.Path = "Text.Length";

                    dataTrigger.Binding = binding;
                    // A boxed int 0 is compared with the bound Length value, so the trigger is
                    // active only while the text is exactly empty.
                    dataTrigger.Value = 0;

                    var setter = new Setter();
                    setter.Property = SfTextInputLayout.HasErrorProperty;
                    setter.Value = true;

                    dataTrigger.Setters.Add(setter);

                    // Once attached, the trigger keeps evaluating for the life of the layout; no
                    // code removes it.
                    inputLayout.Triggers.Add(dataTrigger);
                    // Registered so that Button_Clicked also checks this input on save.
                    ObsList.Add(inputLayout);
                }
            }
        }

        /// <summary>
        /// Picker version of CheckRequiredValidation: the trigger sets HasError while SelectedIndex
        /// is -1, the picker's value for no selection, and the layout is added to ObsList.
        /// </summary>
        private void CheckRequiredValidationPicker(CrmConfigModel model, Picker picker, SfTextInputLayout inputLayout)
        {
            if (model.Required != null)
            {
                if (model.Required.Value == true)
                {
                    var dataTrigger = new DataTrigger(typeof(SfTextInputLayout));

                    var binding = new Binding();
                    binding.Source = picker;
                    // The binding reads SelectedIndex, an int, so no null case arises as it can
                    // for Text.Length.
                    binding.Path = "SelectedIndex";

                    dataTrigger.Binding = binding;
                    // -1 matches the picker's state before any item is chosen and after its
                    // selection is cleared.
                    dataTrigger.Value = -1;

                    var setter = new Setter();
                    setter.Property = SfTextInputLayout.HasErrorProperty;
                    setter.Value = true;

                    dataTrigger.Setters.Add(setter);

                    inputLayout.Triggers.Add(dataTrigger);
                    ObsList.Add(inputLayout);
                }
            }
        }

        /// <summary>
        /// Final check before saving. It walks ObsList, appends the ErrorText of each empty input
        /// to a message and sets its HasError, then counts the layouts still in error. Any error
        /// shows the collected texts in one alert; with none, IsDataValidated is true and
        /// SaveCommand runs.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            var str = new StringBuilder();

            // Layouts are visited in ObsList order, which is the order in which the inputs were
            // built; a layout registered twice is visited twice.
            foreach (var layout in ObsList)
            {
                // GetType() equality matches exact types only. The registered inputs are plain
                // Pickers, KEntry and KDatePicker instances, so each one falls into one of the
                // three branches.
                if (layout.InputView.GetType() == typeof(Picker))
                {
                    if ((layout.InputView as Picker).SelectedIndex == -1)
                    {
                        str.AppendLine(layout.ErrorText);
                        layout.HasError = true;
                    }
                }
                else if (layout.InputView.GetType() == typeof(KEntry))
                {
                    // Whitespace-only text counts as empty here, stricter than EntryUnfocus.
                    if (string.IsNullOrWhiteSpace((layout.InputView as Entry).Text))
                    {
                        str.AppendLine(layout.ErrorText);
                        layout.HasError = true;
                    }
                }
                else if (layout.InputView.GetType() == typeof(KDatePicker))
                {
                    // A date earlier than the fixed cut-off built here counts as unset. The
                    // FechaNac range checks done on unfocus are not repeated, but their HasError
                    // results still count below.
                    if ((layout.InputView as KDatePicker).Date < new DateTime(1901,1,2))
                    {
                        str.AppendLine(layout.ErrorText);
                        layout.HasError = true;
                    }
                }
            }

            // The count covers every layout in ObsList with HasError set, including ones flagged
            // earlier by an unfocus handler and not cleared since, so a field flagged on losing
            // focus still blocks saving until its own handler clears it.
            var count = ObsList.Where(s => s.HasError).ToList().Count;
            // IsDataValidated is written before the branch, so the view model holds the result
            // whether or not the save goes ahead.
            _viewModel.IsDataValidated = (count == 0);

            // The alert lists one ErrorText per line for each input found empty by this pass;
            // inputs in error only through an earlier unfocus check block the save without adding
            // a line.
            if (count > 0)
            {
                DisplayAlert("Información", str.ToString(), "Ok");
            }
            else
            {
                // SaveCommand receives no parameter; the data comes from the bindings that have
                // been writing to the view model all along.
                _viewModel.SaveCommand.Execute(null);
            }
        }

        /// <summary>
        /// Builds the text input for one of FLAG1 to FLAG10: a KEntry limited to 99 characters,
        /// bound to SelectedItem.FlagN and rewritten through Editor_TextChanged. The layout is
        /// disabled when ValidationsCustomer holds any of that flag's five per-type lock keys, and
        /// registered in ObsList with EntryUnfocus when Required is true. Any other field returns
        /// null.
        /// </summary>
        private View GetControlForFlag(CrmConfigModel model)
        {
            if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG1)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG1 binds SelectedItem.Flag1; each later branch binds the matching FlagN
                // property and checks the matching VAL_CAMBIOFLAGN keys.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag1");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Any one of the five per-type FLAG1 keys disables the input, whatever the current
                // customer's type.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG1_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG1_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG2)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG2 edits SelectedItem.Flag2 with the same cap, rewrite and required handling.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag2");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                // Locked by any of the five FLAG2 variants.
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG2_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG2_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG2_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG2_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG2_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG3)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG3 edits SelectedItem.Flag3.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag3");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG3_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG3_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG3_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG3_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG3_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG4)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG4 edits SelectedItem.Flag4.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag4");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG4_DCTR ||
                                                        s.Field == Constants.VAL_CAMBIOFLAG4_INST ||
                                                        s.Field == Constants.VAL_CAMBIOFLAG4_DIST ||
                                                        s.Field == Constants.VAL_CAMBIOFLAG4_PHAR ||
                                                        s.Field == Constants.VAL_CAMBIOFLAG4_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG5)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG5 edits SelectedItem.Flag5.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag5");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG5_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG5_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG5_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG5_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG5_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG6)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG6 edits SelectedItem.Flag6.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag6");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG6_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG6_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG6_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG6_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG6_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG7)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG7 edits SelectedItem.Flag7.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag7");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG7_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG7_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG7_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG7_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG7_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG8)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG8 edits SelectedItem.Flag8.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag8");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG8_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG8_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG8_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG8_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG8_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG9)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG9 edits SelectedItem.Flag9.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag9");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG9_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG9_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG9_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG9_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG9_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG10)
            {
                KEntry entry = new KEntry { MaxLength = 99 };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // FLAG10 edits SelectedItem.Flag10, the last of the ten flag fields.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Flag10");

                SfTextInputLayout inputLayout = new SfTextInputLayout();
                inputLayout.InputView = entry;
                inputLayout.Hint = model.Label;
                inputLayout.ContainerType = ContainerType.None;
                inputLayout.ShowCharCount = true;
                inputLayout.ErrorText = string.Concat("Debe ingresar ", model.Label);
                inputLayout.CharMaxLength = 99;
                inputLayout.ErrorLabelStyle = new LabelStyle
                {
                    FontSize = 12
                };
                entry.TextChanged += Editor_TextChanged;
                if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFLAG10_DCTR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG10_INST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG10_DIST ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG10_PHAR ||
                                                         s.Field == Constants.VAL_CAMBIOFLAG10_NPRE).Take(1).SingleOrDefault() != null)
                {
                    inputLayout.IsEnabled = false;
                }
                // As with the other flags, a null or false Required leaves FLAG10 without an
                // unfocus check and out of ObsList.
                if (model.Required != null)
                {
                    if (model.Required.Value == true)
                    {
                        entry.Unfocused += EntryUnfocus;
                        ObsList.Add(inputLayout);
                    }
                }
                return inputLayout;
            }
            // Anything outside the ten flag fields yields null, which the flags grid skips.
            return null;
        }
    }
}
