/*
 * Builds the event list's filter panel at runtime from configuration entries held by the view
 * model. When the binding context changes, it reads CrmConfig and picks the filter-field entries
 * of three sections: dates, event types, and specialty and related lists. An entry is kept when it
 * is visible, matches the current customer type or "ALL", and has no sales force or the session's
 * one; kept entries are ordered by Sort. Each entry becomes a control added to group1, stckTipo or
 * stckSpe, and its CrmField decides which view-model property the control binds to, so user
 * choices flow back into EventListViewModel. A separate click handler resets the geography
 * dropdown and the autocomplete boxes declared in XAML.
 */
using static DrameVik.Global;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventFilterData : ContentView
    {
        /// <summary>
        /// Cast again on each access, so it always follows the current BindingContext and yields
        /// null for any context that is not an EventListViewModel.
        /// </summary>
        private EventListViewModel _viewModel => BindingContext as EventListViewModel;

        public EventFilterData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The filter controls need CrmConfig and the bound properties of the view model, so they
        /// are built here, once a context is set, rather than in the constructor.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // LoadControl only appends children to the containers and never removes existing ones.
            this.LoadControl();
        }

        /// <summary>
        /// Builds nothing unless IsLoaded.Value is true and CrmConfig holds at least one entry. For
        /// example, an entry with CustomerType "ALL" and a null SalesForceId shows for every
        /// customer type and session. An entry whose SalesForceId is set shows only when it equals
        /// Default.Sesion.SalesForceId.
        /// </summary>
        private void LoadControl()
        {
            //Cargar Paneles de Filtros
            if (_viewModel.IsLoaded.Value && _viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
            {
                //Cargar Fechas de Filtros
                foreach (var it in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FILTER_FIELD 
                    && s.CrmSection == Constants.CRM_EVENT_FILTER_DATES && s.Visible
                    && (s.CustomerType == _viewModel.FilterSearchItem.CustomerType || s.CustomerType == "ALL")
                    && (s.SalesForceId == null || s.SalesForceId != null && s.SalesForceId == Default.Sesion.SalesForceId)).OrderBy(o => o.Sort).ToList())
                {
                    // One radio button per date entry, with the configured label as its text.
                    SfRadioButton radio1 = new SfRadioButton();
                    radio1.Text = it.Label;
                    // The context is assigned before the button is added to group1, so the binding
                    // below resolves against the view model straight away.
                    radio1.BindingContext = _viewModel;

                    // A date entry whose CrmField matches none of the three constants still gets a
                    // radio button, but with no binding.
                    if (it.CrmField == Constants.CRM_EVENT_FILTER_FECHANA)
                    {
                        // No mode is passed, so the binding uses the default mode of
                        // IsCheckedProperty.
                        radio1.SetBinding(SfRadioButton.IsCheckedProperty, nameof(_viewModel.DateFilterNa));
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_FECHAREG)
                    {
                        radio1.SetBinding(SfRadioButton.IsCheckedProperty, nameof(_viewModel.DateFilterReg));
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_FECHAPLAN)
                    {
                        radio1.SetBinding(SfRadioButton.IsCheckedProperty, nameof(_viewModel.DateFilterPlan));
                    }

                    group1.Children.Add(radio1);
                }

                //Cargar Tipos de Filtros
                foreach (var it in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FILTER_FIELD
                 && s.CrmSection == Constants.CRM_EVENT_FILTER_TYPES && s.Visible
                 && (s.CustomerType == _viewModel.FilterSearchItem.CustomerType || s.CustomerType == "ALL")
                 && (s.SalesForceId == null || s.SalesForceId != null && s.SalesForceId == Default.Sesion.SalesForceId)).OrderBy(o => o.Sort).ToList())
                {
                    // Each type entry becomes a right-aligned row of a label followed by a switch,
                    // with 10 units between them.
                    StackLayout stackLabel = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 10 };
                    stackLabel.HorizontalOptions = LayoutOptions.End;
                    // A dynamic resource is used, so the style is looked up by the key
                    // "KangarooGray" and follows later changes to that resource.
                    var label = new Label() { Text = it.Label, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center }; label.SetDynamicResource(Label.StyleProperty, "KangarooGray");

                    stackLabel.Children.Add(label);
                    // The switch gets no explicit BindingContext; it inherits one through stckTipo
                    // once the row is added, which is how its binding reaches the view model.
                    var swtch = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.CenterAndExpand };
                    swtch.SetDynamicResource(Switch.OnColorProperty, "AccentColor");

                    if (it.CrmField == Constants.CRM_EVENT_FILTER_NOVISTADO)
                    {
                        // TwoWay, so toggling the switch writes the value back into the view
                        // model; the same holds for every switch branch below.
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.NonVisited), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_ENPROGESO)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.ProgressEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_EXPRESS)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.ExpressEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_VAP)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.VapEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_VP)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.VpEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_VIRTUAL)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.VirtualEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_CLOSED)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.ClosedEvent), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_VIRTUAL_FINISHED)
                    {
                        swtch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.VirtualFinishedEvent), BindingMode.TwoWay);
                    }

                    // The row is added to the panel only after the switch is bound; an entry whose
                    // CrmField matches no branch still gets a label and an unbound switch.
                    stackLabel.Children.Add(swtch);
                    stckTipo.Children.Add(stackLabel);
                }

                //Cargar Especialidad,Target, Frecuencia,Mercadeo, Categoria, Rx, Flags y Contacto
                foreach (var it in _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FILTER_FIELD 
                && s.CrmSection == Constants.CRM_EVENT_FILTER_SPECIALTIES && s.Visible
                && (s.CustomerType == _viewModel.FilterSearchItem.CustomerType || s.CustomerType == "ALL")
                && (s.SalesForceId == null || s.SalesForceId != null && s.SalesForceId == Default.Sesion.SalesForceId)).OrderBy(o => o.Sort).ToList())
                {
                    // Each entry in this section is wrapped in a text input layout whose hint
                    // shows the configured label; a combo box is the default input.
                    var inputSpe = new Syncfusion.XForms.TextInputLayout.SfTextInputLayout();
                    var comboSpe = new SfComboBox();

                    inputSpe.InputView = comboSpe;
                    inputSpe.Hint = it.Label;
                    inputSpe.BackgroundColor = Color.Transparent;
                    inputSpe.SetDynamicResource(Syncfusion.XForms.TextInputLayout.SfTextInputLayout.UnfocusedColorProperty, "KangarooBaseColor2");
                    inputSpe.SetDynamicResource(Syncfusion.XForms.TextInputLayout.SfTextInputLayout.FocusedColorProperty, "KangarooBaseColor1");

                    // Every collection bound below must expose a Description member, because that
                    // is what the combo box displays.
                    comboSpe.DisplayMemberPath = "Description";
                    comboSpe.BindingContext = _viewModel;

                    if (it.CrmField == Constants.CRM_EVENT_FILTER_SPECIALTY1)
                    {
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.SpecialtyCollection));
                        // Token mode allows several selections at once, and SelectedIndices is
                        // bound TwoWay so the chosen positions flow back into SelectedSpecialties.
                        // The next four branches follow the same pattern.
                        comboSpe.MultiSelectMode = MultiSelectMode.Token;
                        comboSpe.SetBinding(SfComboBox.SelectedIndicesProperty, nameof(_viewModel.SelectedSpecialties), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_TARGET)
                    {
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.TargetCollection));
                        comboSpe.MultiSelectMode = MultiSelectMode.Token;
                        comboSpe.SetBinding(SfComboBox.SelectedIndicesProperty, nameof(_viewModel.SelectedTargets), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_FREC)
                    {
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.FrecCollection));
                        comboSpe.MultiSelectMode = MultiSelectMode.Token;
                        comboSpe.SetBinding(SfComboBox.SelectedIndicesProperty, nameof(_viewModel.SelectedCallGoals), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_MKT)
                    {
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.MarketingCollection));
                        comboSpe.MultiSelectMode = MultiSelectMode.Token;
                        comboSpe.SetBinding(SfComboBox.SelectedIndicesProperty, nameof(_viewModel.SelectedMarketings), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_CATEGORY)
                    {
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.CategoryCollection));
                        comboSpe.MultiSelectMode = MultiSelectMode.Token;
                        comboSpe.SetBinding(SfComboBox.SelectedIndicesProperty, nameof(_viewModel.SelectedCategories), BindingMode.TwoWay);
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_RX)
                    {
                        // Rx takes a single choice through SelectedItem with the default binding
                        // mode, not a list of indices.
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.RxCollection));
                        comboSpe.SetBinding(SfComboBox.SelectedItemProperty, nameof(_viewModel.SelectedRxItem));
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_FLAGS)
                    {
                        // For the flags entry, a KEntry replaces the combo box as the input view,
                        // and it is bound to the Flags text.
                        var entryFlags = new KEntry();
                        inputSpe.InputView = entryFlags;
                        entryFlags.SetDynamicResource(StyleProperty, "entryCustomerField");
                        // The KEntry has no explicit context and inherits one through inputSpe
                        // once that layout is added to stckSpe.
                        entryFlags.SetBinding(Entry.TextProperty, nameof(_viewModel.Flags));
                    }
                    else if (it.CrmField == Constants.CRM_EVENT_FILTER_CONTACTO)
                    {
                        // Contact works like Rx: one selected item instead of multi-select tokens.
                        comboSpe.SetBinding(SfComboBox.DataSourceProperty, nameof(_viewModel.ContactEventCollection));
                        comboSpe.SetBinding(SfComboBox.SelectedItemProperty, nameof(_viewModel.SelectedEventContactItem));
                    }

                    // Entries whose CrmField matches no branch still add a layout holding an
                    // unbound combo box.
                    stckSpe.Children.Add(inputSpe);
                }
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets only the controls declared in XAML. The dynamically built date, type and list
        /// filters keep their state in the view model and are left untouched.
        /// </summary>
        private void Handle_Clicked(object sender, EventArgs e)
        {
            // An index of -1 leaves the geography dropdown with no selection.
            this.ddlGeografia.SelectedIndex = -1;
            this.autoComplete11.Clear();
            this.autoComplete2.Clear();
            this.autoComplete3.Clear();
            this.autoComplete4.Clear();
            this.autoComplete5.Clear();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
        }
    }
}
