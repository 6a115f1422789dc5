/*
 * Builds, each time a suitable binding context arrives, the form controls for the event-register
 * section from the view model's CRM field configuration. OnBindingContextChanged filters and sorts
 * the configuration entries, asks GetControlForGeneral for one control per entry, and places each
 * non-null control plus a separator into the expandable view's "stk1" stack. Most controls and
 * separators start hidden and appear through DataTriggers when the view model's PlannedEvent or
 * VapEvent is true. The focus-loss and text-change handlers raise the view model's infoModifed
 * flag. The two free-text entries also copy their normalized text into Global.Default.EventSession
 * when one exists.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistroCensoInfo : ContentView
    {
        /// <summary>
        /// Null whenever BindingContext is not a RegistrarCensoViewModel. Only OnBindingContextChanged
        /// checks it before reading through it.
        /// </summary>
        private DrameVik.ViewModels.RegistrarCensoViewModel _viewModel => BindingContext as ViewModels.RegistrarCensoViewModel;
        /// <summary>
        /// Set to the switch created for the CRM_EVENT_REGISTER_INFO_ACO1 field. It is replaced
        /// each time GetControlForGeneral builds that field.
        /// </summary>
        private Switch stch;
        /// <summary>
        /// Set to the picker created for the CRM_EVENT_REGISTER_INFO_ACO2 field. It is replaced on
        /// every rebuild of that field.
        /// </summary>
        private KPickerBorderless ddl1;
        /// <summary>
        /// Leaves the title label as the XAML defines it. Field controls are only created later,
        /// once the binding context is set.
        /// </summary>
        public RegistroCensoInfo()
        {

            InitializeComponent();
        }
        /// <summary>
        /// Same as the parameterless constructor, but also shows the configuration label as the
        /// section title. model must be non-null, since its Label is read directly.
        /// </summary>
        public RegistroCensoInfo(Models.CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }
        /// <summary>
        /// Rebuilds the section whenever the binding context changes. If the new context is not a
        /// RegistrarCensoViewModel, it returns before Clear. The controls from an earlier view
        /// model then stay in place.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;

            

            // Keeps only visible field entries of the event-register section whose CustomerType
            // matches the selected item's or is "ALL". It then sorts them ascending by Sort. For
            // example, with the selected customer type "X", entries typed "X" or "ALL" pass, while
            // entries typed "Y" or with Visible false are dropped. SelectedItem must be non-null
            // here.
            var secondaryList = _viewModel.CrmConfig
                                    .Where(s => s.CrmType == Constants.CRM_FIELD && s.CrmSection == Constants.CRM_EVENT_REGISTER_SECTION && s.Visible
                                    && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL"))
                                    .OrderBy(o => o.Sort)
                                    .ToList();
            // The stack is looked up by name inside the expander's secondary view. If no element
            // is named "stk1", the cast yields null and the following Clear throws. If the element
            // is another type, the cast itself throws.
            StackLayout stkinf = (StackLayout)expandableViewinf.SecondaryView.FindByName("stk1");
            // Clearing first keeps repeated binding-context changes from stacking a second copy of
            // every control.
            stkinf.Children.Clear();

            foreach (var item in secondaryList)
            {
                // Entries whose CrmField matches no known field return null. They add neither a
                // control nor a separator.
                var crmControl = GetControlForGeneral(item);
                if (crmControl != null)
                {

                  
                    stkinf.Children.Add(crmControl);


                    // A separator follows each created control. Its two DataTriggers act as an OR:
                    // either PlannedEvent or VapEvent being true sets IsVisible to true. When both
                    // are false, no trigger applies and the local IsVisible = false stays in
                    // force.
                    var ev = new EventSeparator();
                    ev.BindingContext = this._viewModel;
                    ev.IsVisible = false;
                    DataTrigger dtd = new DataTrigger(typeof(EventSeparator))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dtd.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ev.Triggers.Add(dtd);
                    dtd = new DataTrigger(typeof(EventSeparator))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dtd.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ev.Triggers.Add(dtd);
                    stkinf.Children.Add(ev);
                }
            }

            
        }

        
        /// <summary>
        /// Creates a fresh control for one configuration entry by matching CrmField against the
        /// event-register constants, in order; the first match wins. Property paths without a
        /// Source resolve against the binding context the control inherits once it is added to the
        /// stack. The visibility triggers, however, bind directly to the view model captured at
        /// creation time. If a later binding context has different flags, the section must be
        /// rebuilt for the triggers to follow it.
        /// </summary>
        private View GetControlForGeneral(Models.CrmConfigModel model)
        {
            switch (model.CrmField)
            {
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_COM1:
                    // A picker whose list and selection come from the view model's
                    // CommentsCollection and Comment. Each item is shown by its Description
                    // property.
                    KPickerBorderless ddl = new KPickerBorderless();
                    ddl.SetBinding(Picker.ItemsSourceProperty, "CommentsCollection");
                    ddl.SetBinding(Picker.SelectedItemProperty, "Comment");
                    ddl.Title = model.Label;
                    ddl.ItemDisplayBinding = new Binding("Description");
                    ddl.IsVisible = false;
                    ddl.Unfocused += Ddl_Unfocused;
                    ddl.FontSize = 17;
                    // This pair of triggers follows the same OR pattern as the separator. The
                    // picker is visible only while PlannedEvent or VapEvent is true.
                    DataTrigger dt = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl.Triggers.Add(dt);
                    dt = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl.Triggers.Add(dt);
                    return ddl;
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_COM2:
                    // An outlined container with a 280-character counter, transparent focus
                    // colours and no hint. The entry's own MaxLength of 100 limits what can
                    // actually be typed.
                    Syncfusion.XForms.TextInputLayout.SfTextInputLayout layout = new Syncfusion.XForms.TextInputLayout.SfTextInputLayout()
                    {
                        ContainerType = Syncfusion.XForms.TextInputLayout.ContainerType.Outlined,
                        CharMaxLength = 280,
                        ShowCharCount = true,
                        UnfocusedColor = Color.Transparent,
                        FocusedColor = Color.Transparent
                    };
                    layout.BackgroundColor = Color.White;
                    layout.VerticalOptions = LayoutOptions.Start;
                    layout.IsHintAlwaysFloated = false;
                    layout.ShowHint = false;
                    layout.InputViewPadding = new Thickness(0, 0, 0, 0);
                    KEntry entry = new KEntry
                    {
                        Placeholder = model.Label,
                        MaxLength = 100,
                        HeightRequest = 120,
                        FontSize = 17
                    };

                    entry.SetDynamicResource(StyleProperty, "entryCustomerField");
                    entry.VerticalOptions = LayoutOptions.Start;
                    // The text binds to SelectedItem.Comment2. Every change also passes through
                    // Entry1_TextChanged, which rewrites the text and mirrors it into the event
                    // session.
                    entry.SetBinding(Entry.TextProperty, "SelectedItem.Comment2");
                    entry.TextChanged += Entry1_TextChanged;
                    layout.InputView = entry;
                    return layout;
                // Same construction as the comment picker, but bound to ObjectiveCollection and
                // Objective, with its own focus-loss handler.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_OBJ1:
                    KPickerBorderless ddlObjective = new KPickerBorderless();
                    ddlObjective.SetBinding(Picker.ItemsSourceProperty, "ObjectiveCollection");
                    ddlObjective.SetBinding(Picker.SelectedItemProperty, "Objective");
                    ddlObjective.Title = model.Label;
                    ddlObjective.ItemDisplayBinding = new Binding("Description");
                    ddlObjective.IsVisible = false;
                    ddlObjective.Unfocused += Ddl_Unfocused1;
                    ddlObjective.FontSize = 17;
                    DataTrigger dt1 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt1.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddlObjective.Triggers.Add(dt1);
                    dt1 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt1.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddlObjective.Triggers.Add(dt1);
                    return ddlObjective;
                // Same layout as the comment entry. The differences: the text binds to
                // SelectedItem.Objective2, changes go through Entry2_TextChanged, and the entry's
                // VerticalOptions is left at its default.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_OBJ2:
                    Syncfusion.XForms.TextInputLayout.SfTextInputLayout layout1 = new Syncfusion.XForms.TextInputLayout.SfTextInputLayout()
                    {
                        ContainerType = Syncfusion.XForms.TextInputLayout.ContainerType.Outlined,
                        CharMaxLength = 280,
                        ShowCharCount = true,
                        UnfocusedColor = Color.Transparent,
                        FocusedColor = Color.Transparent
                    };
                    layout1.BackgroundColor = Color.White;
                    layout1.VerticalOptions = LayoutOptions.Start;
                    layout1.IsHintAlwaysFloated = false;
                    layout1.ShowHint = false;
                    layout1.InputViewPadding = new Thickness(0, 0, 0, 0);
                    KEntry entry1 = new KEntry
                    {
                        Placeholder = model.Label,
                        MaxLength = 100,
                        HeightRequest = 120,
                        FontSize = 17
                    };

                    entry1.SetDynamicResource(StyleProperty, "entryCustomerField");
                    entry1.SetBinding(Entry.TextProperty, "SelectedItem.Objective2");
                    entry1.TextChanged += Entry2_TextChanged;
                    layout1.InputView = entry1;
                    return layout1;
                // CheckInEvent is read once, when the control is created. A check-in event gets a
                // read-only label, anything else an editable date picker. Changing the flag later
                // does not swap the control until the section is rebuilt.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_DATE:
                    if (_viewModel.CheckInEvent)
                    {
                        Label lblDate = new Label
                        {
                            HorizontalTextAlignment = TextAlignment.Start,
                            VerticalTextAlignment = TextAlignment.Center,
                            FontSize = 17
                        };
                        lblDate.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                        // The format string is assembled around the global date format. For
                        // example, a DateFormat of dd/MM/yyyy produces "{0:dd/MM/yyyy}".
                        lblDate.SetBinding(Label.TextProperty, "SelectedItem.RegisterDate", stringFormat: "{0:" + Global.Default.DateFormat + "}");
                        return lblDate;
                    }
                    else
                    {
                        KDatePicker datep = new KDatePicker
                        {
                            Placeholder = model.Label
                        };
                        
                        // A two-way binding writes the chosen date back to
                        // SelectedItem.RegisterDate. The picker can only be edited while the view
                        // model's EnableRegisterDateTime is true.
                        datep.SetBinding(DatePicker.DateProperty, "SelectedItem.RegisterDate", BindingMode.TwoWay);
                        datep.Format = Global.Default.DateFormat;
                        datep.SetBinding(IsEnabledProperty, "EnableRegisterDateTime");
                        datep.Unfocused += Datep_Unfocused;
                        datep.FontSize = 17;
                        return datep;
                    }
                // As with the date, CheckInEvent chooses between a read-only label and an editable
                // picker, and is checked only at creation time.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_HOUR:
                    if (_viewModel.CheckInEvent)
                    {
                        Label lblTime = new Label
                        {
                            HorizontalTextAlignment = TextAlignment.Start,
                            VerticalTextAlignment = TextAlignment.Center,
                            FontSize = 17
                        };
                        lblTime.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                        // For a TimeSpan value, hh gives two-digit hours, and the colon is escaped
                        // because TimeSpan custom formats need literal characters escaped. 9 hours
                        // 5 minutes therefore shows as 09:05.
                        lblTime.SetBinding(Label.TextProperty, "SelectedItem.RegisterTime", stringFormat: "{0:hh\\:mm}");
                        return lblTime;
                    }
                    else
                    {
                        KTimePicker timep = new KTimePicker();
                        timep.Unfocused += Datep_Unfocused1;
                        // The placeholder is the current clock time taken once, at creation. Hours
                        // are unpadded; minutes are padded to two digits only when they have a
                        // single digit. At 9:05 it reads "9:05", at 14:30 it reads "14:30".
                        timep.Placeholder =  DateTime.Now.TimeOfDay.Hours.ToString() + ":" + (DateTime.Now.TimeOfDay.Minutes.ToString().Length != 1 ? DateTime.Now.TimeOfDay.Minutes.ToString() : "0" + DateTime.Now.TimeOfDay.Minutes.ToString());
                        timep.FontSize = 17;
                        // A two-way binding stores the chosen time in SelectedItem.RegisterTime.
                        // As with the date picker, editing is gated by EnableRegisterDateTime.
                        timep.SetBinding(TimePicker.TimeProperty, "SelectedItem.RegisterTime", mode: BindingMode.TwoWay);
                        timep.SetBinding(IsEnabledProperty, "EnableRegisterDateTime");
                        return timep;
                    }
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_ACO1:
                    // A label and a switch on one row. The star widths .60 and .30 are
                    // proportional, so the label column gets 0.6 / 0.9, about two thirds, of the
                    // width, and the switch one third.
                    Grid grColor = new Grid();
                    grColor.IsVisible = false;
                    grColor.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.60, GridUnitType.Star) });
                    grColor.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.30, GridUnitType.Star) });
                    Label lblAuthorization =  new Label
                    {
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        Text = model.Label,
                        FontSize = DeviceInfo.Platform.ToString() == "IOS" ? 17 : 17,
                        FontAttributes = FontAttributes.None
                    };
                    lblAuthorization.SetDynamicResource(Label.TextColorProperty, "KangarooGray");

                   

                    // The switch is also kept in the stch field.
                    stch = new Switch
                    {
                        HorizontalOptions = LayoutOptions.End
                    };
                    stch.Unfocused += Stch_Unfocused;
                    // Two-way binding to AccompaniedToggle. The ACO2 picker reads the same
                    // property to decide whether it is enabled.
                    stch.SetBinding(Switch.IsToggledProperty, "AccompaniedToggle", mode: BindingMode.TwoWay);
                    stch.SetDynamicResource(Switch.OnColorProperty, "AccentColor");

                    grColor.Children.Add(lblAuthorization, 0, 0);
                    grColor.Children.Add(stch, 1, 0);

                    // The whole row, label and switch together, is shown only while PlannedEvent
                    // or VapEvent is true.
                    DataTrigger dt2 = new DataTrigger(typeof(Grid))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt2.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    grColor.Triggers.Add(dt2);
                    dt2 = new DataTrigger(typeof(Grid))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt2.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    grColor.Triggers.Add(dt2);

                    return grColor;
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_ACO2:
                    // Stored in ddl1 as well as returned.
                    ddl1 = new KPickerBorderless();
                    ddl1.SetBinding(Picker.ItemsSourceProperty, "AccompaniedByCollection");
                    ddl1.SetBinding(Picker.SelectedItemProperty, "AccompaniedBy");
                    ddl1.Title = model.Label;
                    ddl1.ItemDisplayBinding = new Binding("Description");
                    ddl1.IsVisible = false;
                    ddl1.Unfocused += Ddl1_Unfocused;
                    ddl1.FontSize = 17;
                    DataTrigger dt3 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt3.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl1.Triggers.Add(dt3);
                    dt3 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt3.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl1.Triggers.Add(dt3);

                    // The picker is disabled when AccompaniedToggle, after BoolConverter, equals
                    // false. Any other value leaves the picker's own IsEnabled in effect. This
                    // trigger is separate from the visibility pair, so a visible picker can still
                    // be disabled.
                    DataTrigger dt30 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding
                        {
                            Source = _viewModel, Path = "AccompaniedToggle",
                            Converter = new BoolConverter()
                        },
                        Value = false
                    };
                    dt30.Setters.Add(new Setter { Property = IsEnabledProperty, Value = false });
                    ddl1.Triggers.Add(dt30);
                    return ddl1;
                // The duration picker lists DurationCollection, binds its selection to
                // MinutesDuration, and has the same visibility triggers.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_INFO_DURATION:
                    KPickerBorderless ddl2 = new KPickerBorderless();
                    ddl2.SetBinding(Picker.ItemsSourceProperty, "DurationCollection");
                    ddl2.SetBinding(Picker.SelectedItemProperty, "MinutesDuration");
                    ddl2.Title = model.Label;
                    ddl2.ItemDisplayBinding = new Binding("Description");
                    ddl2.IsVisible = false;
                    ddl2.FontSize = 17;
                    ddl2.Unfocused += Ddl_Unfocused2;
                    DataTrigger dt4 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt4.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl2.Triggers.Add(dt4);
                    dt4 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt4.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl2.Triggers.Add(dt4);
                    return ddl2;
                // The register-type picker binds to EventRegisterTypeColeccion and ERegisterType,
                // with the same visibility triggers.
                case var crmField when crmField == Constants.CRM_EVENT_REGISTER_TYPE:
                    KPickerBorderless ddl3 = new KPickerBorderless();
                    ddl3.SetBinding(Picker.ItemsSourceProperty, "EventRegisterTypeColeccion");
                    ddl3.SetBinding(Picker.SelectedItemProperty, "ERegisterType");
                    ddl3.Title = model.Label;
                    ddl3.ItemDisplayBinding = new Binding("Description");
                    ddl3.IsVisible = false;
                    ddl3.FontSize = 17;
                    ddl3.Unfocused += Ddl_Unfocused3;
                    DataTrigger dt5 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt5.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl3.Triggers.Add(dt5);
                    dt5 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt5.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl3.Triggers.Add(dt5);

                    return ddl3;
                // The contact-in picker binds to EventContactinColeccion and ContactIn, with the
                // same visibility triggers.
                case var crmField when crmField == Constants.CRM_EVENT_CONTACT_IN:
                    KPickerBorderless ddl4 = new KPickerBorderless();
                    ddl4.SetBinding(Picker.ItemsSourceProperty, "EventContactinColeccion");
                    ddl4.SetBinding(Picker.SelectedItemProperty, "ContactIn");
                    ddl4.Title = model.Label;
                    ddl4.ItemDisplayBinding = new Binding("Description");
                    ddl4.IsVisible = false;
                    ddl4.Unfocused += Ddl_Unfocused4;
                    ddl4.FontSize = 17;
                    DataTrigger dt6 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "PlannedEvent" },
                        Value = true
                    };
                    dt6.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl4.Triggers.Add(dt6);
                    dt6 = new DataTrigger(typeof(KPickerBorderless))
                    {
                        Binding = new Binding { Source = _viewModel, Path = "VapEvent" },
                        Value = true
                    };
                    dt6.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
                    ddl4.Triggers.Add(dt6);
                    return ddl4;
            }

            // Reached for any CrmField without a case. The caller skips such entries.
            return null;
            
        }

        /// <summary>
        /// This and the other Unfocused handlers only raise infoModifed. They read _viewModel
        /// without a null check, so they expect the binding context to still be the view model when
        /// focus leaves.
        /// </summary>
        private void Ddl_Unfocused4(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused3(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused2(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        /// <summary>
        /// Handles focus loss on the accompanied-by picker stored in ddl1.
        /// </summary>
        private void Ddl1_Unfocused(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        /// <summary>
        /// Handles focus loss on the accompanied toggle switch.
        /// </summary>
        private void Stch_Unfocused(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        /// <summary>
        /// Handles focus loss on the time picker, despite its name.
        /// </summary>
        private void Datep_Unfocused1(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        private void Datep_Unfocused(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        private void Ddl_Unfocused1(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        private void Ddl_Unfocused(object sender, FocusEventArgs e)
        {
            _viewModel.infoModifed = true;
        }
        /// <summary>
        /// Replaces the typed text with its normalized form through ToCleanString and
        /// ToUpperOrOriginal. Setting entry.Text raises TextChanged again. The nested call stops
        /// raising events once the normalized text equals what is already set, because assigning an
        /// unchanged value raises no event. The result is also copied to the current event
        /// session's Comment2, if a session exists.
        /// </summary>
        private void Entry1_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            entry.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
            _viewModel.infoModifed = true;
            if (Global.Default.EventSession != null)
            {
                Global.Default.EventSession.Comment2 = entry.Text;
            }
        }
        /// <summary>
        /// Same normalization as Entry1_TextChanged. The result goes to the event session's
        /// Objective2 instead of Comment2.
        /// </summary>
        private void Entry2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            entry.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
            _viewModel.infoModifed = true;
            if (Global.Default.EventSession != null)
            {
                Global.Default.EventSession.Objective2 = entry.Text;
            }
        }
        /// <summary>
        /// Chooses the expander button's icon from the view's current IsExpanded state, not from
        /// the event arguments: a minus icon when expanded, the plus image when collapsed.
        /// </summary>
        public void OnStatusChanged(object sender, Expandable.StatusChangedEventArgs e)
        {
            if (expandableViewinf.IsExpanded)
            {
                btninfo.Source = "minus_icon.png";
            }
            else
            {
                btninfo.Source = "btnmas.png";
            }
        }
    }
}
