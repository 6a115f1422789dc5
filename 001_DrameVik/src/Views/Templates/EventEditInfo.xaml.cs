/*
 * Builds the event-register info section of an event edit screen at runtime from CRM configuration
 * records. Whenever the binding context becomes an EventEditViewModel, OnBindingContextChanged
 * picks the visible field configs for the selected item's customer type and asks
 * GetControlForGeneral for one control per config. It stacks each control, followed by a
 * separator, inside the expandable view's secondary content. Most controls start hidden and are
 * shown by data triggers while the view model's PlannedEvent or VapEvent is true. Focus-loss and
 * text-change handlers set the view model's infoModifed flag, and the two free-text entries also
 * copy their text into the global event session.
 */
using Expandable;
using DrameVik.Modules;
using DrameVik.Models;
using DrameVik.ViewModels;
using Realms;
using System;
using System.Diagnostics;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using static DrameVik.Models.CrmConfigModel;
using Syncfusion.XForms.TextInputLayout;

namespace DrameVik.Views.Templates
{
    public partial class EventEditInfo : ContentView
    {
        /// <summary>
        /// Holds the switch built for the ACO1 config; it is reassigned each time the controls are
        /// rebuilt, so it refers to the latest instance only.
        /// </summary>
        private Xamarin.Forms.Switch stch;
        /// <summary>
        /// Holds the picker built for the ACO2 config; like stch, it is overwritten on every
        /// rebuild.
        /// </summary>
        private KPickerBorderless ddl1;

        /// <summary>
        /// The as-cast yields null whenever the BindingContext is anything other than an
        /// EventEditViewModel. The event handlers below dereference it without checking, so they
        /// assume the view model is still attached when they fire.
        /// </summary>
        private EventEditViewModel _viewModel
        {
            get { return this.BindingContext as EventEditViewModel; }
        }

        public EventEditInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same as the default constructor, but also shows the config's Label as the section title.
        /// </summary>
        public EventEditInfo(CrmConfigModel model)
        {
            InitializeComponent();

            lblTitle.Text = model.Label;
        }

        /// <summary>
        /// Rebuilds the whole field list each time the binding context changes, so the controls
        /// always reflect the current view model's config and event state.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // No view model means there is no config to read. The stack is then left exactly as it
            // was, including any controls from a previous context.
            if (_viewModel == null)
                return;
      
            // A config is kept only if it is a CRM field in the event-register section, is
            // Visible, and targets either the selected item's customer type or "ALL". For example,
            // a config with CustomerType "ALL" and Sort 3 appears after a matching-type config
            // with Sort 1. SelectedItem must be non-null here or this line throws.
            var crmConfigOrder = _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FIELD && s.CrmSection == Constants.CRM_EVENT_REGISTER_SECTION && s.Visible && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();
            // The stack lives inside the expandable view's secondary (collapsible) view, so it is
            // looked up by name there rather than through a generated field.
            var stack = (StackLayout)expandableViewinf.SecondaryView.FindByName("stk1");
            // Clearing first keeps a second binding-context change from appending a duplicate set
            // of controls.
            stack.Children.Clear();

            foreach (var config in crmConfigOrder)
            {
                // Configs whose CrmField matches none of the known fields come back as null. They
                // add neither a control nor a separator.
                var view = GetControlForGeneral(config);

                // A separator is added only after a control that was actually created, so the
                // number of separators always equals the number of controls.
                if (view != null)
                {
                    stack.Children.Add(view);

                    // The separator starts hidden and is shown by the two triggers below, in step
                    // with the pickers and grids that use the same rule.
                    var separator = new EventSeparator()
                    {
                        BindingContext = _viewModel,
                        IsVisible = false,
                    };

                    // While PlannedEvent is true, the trigger's setter makes the separator
                    // visible. When it turns false, the setter is undone and the separator falls
                    // back to its base IsVisible of false.
                    var triggerPlan = new DataTrigger(typeof(EventSeparator))
                    {
                        Binding = new Binding()
                        {
                            Source = _viewModel,
                            Path = "PlannedEvent",
                        },

                        Value = true,
                        Setters = {
                            new Setter { Property = EventSeparator.IsVisibleProperty, Value = true },
                        }
                    };

                    separator.Triggers.Add(triggerPlan);

                    // A second trigger on VapEvent, so the separator shows while either flag is
                    // true and hides only when both are false.
                    var triggerVap = new DataTrigger(typeof(EventSeparator))
                    {
                        Binding = new Binding()
                        {
                            Source = _viewModel,
                            Path = "VapEvent",
                        },

                        Value = true,
                        Setters = {
                            new Setter { Property = EventSeparator.IsVisibleProperty, Value = true },
                        }
                    };

                    separator.Triggers.Add(triggerVap);

                    stack.Children.Add(separator);
                }
            }
        }

        /// <summary>
        /// Maps one config to its control by comparing CrmField against the known field constants
        /// in order. The first match wins, and anything else returns null. Relative binding paths
        /// such as "CommentsCollection" resolve against the BindingContext the control inherits
        /// once it is added to the stack, which is the view model. Paths starting with
        /// "SelectedItem." reach into the item being edited.
        /// </summary>
        private View GetControlForGeneral(CrmConfigModel model)
        {
            // The first comment field is a picker whose items show their Description; the chosen
            // item is bound to the view model's Comment.
            if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_COM1)
            {
                var comments1 = new KPickerBorderless()
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                // The ItemsSource is bound before SelectedItem so the picker has its list when the
                // selected value arrives.
                comments1.SetBinding(Picker.ItemsSourceProperty, "CommentsCollection");
                comments1.SetBinding(Picker.SelectedItemProperty, "Comment");

                // Every picker here shares the visibility pattern of the separator: hidden by
                // default, shown while PlannedEvent or VapEvent is true.
                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                // Leaving the picker marks the info as modified, whether or not the selection
                // changed.
                comments1.Unfocused += Ddl_Unfocused;
                comments1.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                comments1.Triggers.Add(triggerVap);

                return comments1;
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_COM2)
            {
                // The second comment field is a free-text KEntry wrapped in an SfTextInputLayout
                // that has no container, hint or focus colours and shows a character count against
                // CharMaxLength.
                var input = new SfTextInputLayout()
                {
                    ContainerType = ContainerType.None,
                    CharMaxLength = 280,
                    ShowCharCount = true,
                    BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.Start,
                    IsHintAlwaysFloated = false,
                    ShowHint = false,   
                    UnfocusedColor = Color.Transparent,
                    FocusedColor   = Color.Transparent,
                    InputViewPadding = new Thickness(0, 0, 0, 0)
                };

                // The entry's own MaxLength limits typing to 100 characters, and its Placeholder
                // takes the role of the label.
                var entry = new KEntry()
                {
                    Placeholder = model.Label,
                    MaxLength = 100,
                    HeightRequest = 120,
                    FontSize = 17,
                    VerticalOptions = LayoutOptions.Start

                };

                // A dynamic resource lets the "entryCustomerField" style be replaced at runtime
                // and still apply.
                entry.SetDynamicResource(VisualElement.StyleProperty, "entryCustomerField");

                // Entry.Text binds two-way by default, so edits flow back into
                // SelectedItem.Comment2.
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Comment2");
                // The handler normalises the typed text and mirrors it into the event session; see
                // Entry1_TextChanged.
                entry.TextChanged += Entry1_TextChanged;

                input.InputView = entry;
                return input;

            }

            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_OBJ1)
            {
                // The first objective field mirrors the first comment picker, but reads
                // ObjectiveCollection and writes Objective.
                var objectives1 = new KPickerBorderless()
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                objectives1.SetBinding(Picker.ItemsSourceProperty, "ObjectiveCollection");
                objectives1.SetBinding(Picker.SelectedItemProperty, "Objective");

                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                objectives1.Unfocused += Ddl_Unfocused1;
                objectives1.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                objectives1.Triggers.Add(triggerVap);

                return objectives1;
               
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_OBJ2)
            {
                // The second objective field matches the second comment field in layout and
                // limits. It binds to SelectedItem.Objective2 and is handled by
                // Entry2_TextChanged.
                var input = new SfTextInputLayout()
                {
                    ContainerType = ContainerType.None,
                    CharMaxLength = 280,
                    ShowCharCount = true,
                    BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.Start,
                    IsHintAlwaysFloated = false,
                    ShowHint = false,
                    UnfocusedColor = Color.Transparent,
                    FocusedColor = Color.Transparent,
                    InputViewPadding = new Thickness(0, 0, 0, 0)


                };

                var entry = new KEntry()
                {
                    Placeholder = model.Label,
                    MaxLength = 100,
                    HeightRequest = 120,
                    FontSize = 17,
                    
                };
                entry.SetDynamicResource(VisualElement.StyleProperty, "entryCustomerField");
                entry.SetBinding(Entry.TextProperty, "SelectedItem.Objective2");
                entry.TextChanged += Entry2_TextChanged;

                input.InputView = entry;
                return input;

            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_DATE)
            {
                // For a check-in event the date is shown read-only as a label; otherwise it is an
                // editable picker.
                if (_viewModel.CheckInEvent)
                {
                    var labDate = new Label()
                    {
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = 17
                    };

                    labDate.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                    // The format is built by concatenation. For example, a DateFormat of
                    // dd/MM/yyyy gives the string format {0:dd/MM/yyyy}, applied to RegisterDate.
                    labDate.SetBinding(Label.TextProperty, "SelectedItem.RegisterDate", stringFormat: "{0:" + Global.Default.DateFormat + "}");
                    return labDate;
                }
                else
                {
                    // The editable date picker writes back to RegisterDate two-way and uses the
                    // same DateFormat for display.
                    var datep = new KDatePicker()
                    {
                        Placeholder = model.Label
                    };

                    datep.SetBinding(DatePicker.DateProperty, "SelectedItem.RegisterDate", BindingMode.TwoWay);
                    datep.Format = Global.Default.DateFormat;
                    // IsEnabled follows EnableRegisterDateTime on the view model, so the picker
                    // can be locked without being hidden.
                    datep.SetBinding(IsEnabledProperty, "EnableRegisterDateTime");
                    datep.Unfocused += Datep_Unfocused;
                    datep.FontSize = 17;

                    return datep;
                }
                }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_HOUR)
            {
                // The time field follows the same rule as the date: a read-only label for check-in
                // events, otherwise an editable time picker.
                if (_viewModel.CheckInEvent)
                {
                    var labDateTime = new Label()
                    {
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = 17
                    };

                    labDateTime.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                    // The colon is escaped because TimeSpan custom formats need literal separators
                    // escaped. A RegisterTime of 14:05 displays as "14:05".
                    labDateTime.SetBinding(Label.TextProperty, "SelectedItem.RegisterTime", stringFormat: "{0:hh\\:mm}");

                    return labDateTime;
                }
                else
                {
                    // The placeholder is the current time when the control is built. Hours are not
                    // padded and minutes are padded to two digits, so 09:05 gives "9:05" and 14:30
                    // gives "14:30". It is not refreshed afterwards.
                    var datetp = new KTimePicker()
                    {
                        Placeholder = DateTime.Now.TimeOfDay.Hours.ToString() + ":" + (DateTime.Now.TimeOfDay.Minutes.ToString().Length != 1 ? DateTime.Now.TimeOfDay.Minutes.ToString() : "0" + DateTime.Now.TimeOfDay.Minutes.ToString()),
                        FontSize = 17
                    };

                    // Unlike the date picker, the focus handler is attached before the bindings.
                    // The order has no effect on behaviour.
                    datetp.Unfocused += Datep_Unfocused1;

                    datetp.SetBinding(TimePicker.TimeProperty, "SelectedItem.RegisterTime", BindingMode.TwoWay);
                    datetp.SetBinding(IsEnabledProperty, "EnableRegisterDateTime");

                    return datetp;
                }
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_ACO1)
            {
                // The "accompanied" switch row is a grid, hidden by default and shown by the
                // Planned/Vap triggers further down.
                var gFlexNoBorder = new Grid()
                {
                    IsVisible = false,
                };

                // Star widths of .6 and .3 split the row 2:1, so the label gets two thirds of the
                // width and the switch one third.
                gFlexNoBorder.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) });
                gFlexNoBorder.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });

                var lblAccompanied1 = new Label()
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = model.Label,
                    FontSize = Device.RuntimePlatform == Device.iOS ? 17 : 17,
                    FontAttributes = FontAttributes.None
                };

                lblAccompanied1.SetDynamicResource(Label.TextColorProperty, "KangarooGray");
                // The switch is kept in the stch field and is right-aligned within its column.
                stch = new Xamarin.Forms.Switch()
                {
                    HorizontalOptions = LayoutOptions.End
                };

                stch.Unfocused += Stch_Unfocused;
                // A two-way binding to AccompaniedToggle lets the switch both show and set the
                // flag that the ACO2 picker's enable trigger reads.
                stch.SetBinding(Xamarin.Forms.Switch.IsToggledProperty, "AccompaniedToggle", BindingMode.TwoWay);

                stch.SetDynamicResource(Xamarin.Forms.Switch.OnColorProperty, "AccentColor");

                gFlexNoBorder.Children.Add(lblAccompanied1, 0, 0);
                gFlexNoBorder.Children.Add(stch, 1, 0);


                // These triggers target the grid, so hiding it hides both the label and the switch
                // together.
                var triggerPlanFlex = new DataTrigger(typeof(Grid))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = Grid.IsVisibleProperty, Value = true },
                    }
                };

                gFlexNoBorder.Triggers.Add(triggerPlanFlex);

                var triggerVapFlex = new DataTrigger(typeof(Grid))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = Grid.IsVisibleProperty, Value = true },
                    }
                };

                gFlexNoBorder.Triggers.Add(triggerVapFlex);

                return gFlexNoBorder;
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_ACO2)
            {
                // The accompanied-by picker is kept in the ddl1 field. It lists
                // AccompaniedByCollection and binds the choice to AccompaniedBy.
                ddl1 = new KPickerBorderless()
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                ddl1.SetBinding(Picker.ItemsSourceProperty, "AccompaniedByCollection");
                ddl1.SetBinding(Picker.SelectedItemProperty, "AccompaniedBy");

                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddl1.Unfocused += Ddl1_Unfocused;
                ddl1.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddl1.Triggers.Add(triggerVap);

                // The converter's output is what the trigger compares with false.
                var boolConverter = new BoolConverter();

                // While the converted AccompaniedToggle equals false, this trigger disables the
                // picker. It stays visible under the Planned/Vap rules but cannot be changed until
                // the switch is turned on.
                var trigger = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "AccompaniedToggle",
                        Converter = boolConverter
                    },

                    Value = false,
                    Setters = { new Setter { Property = KPickerBorderless.IsEnabledProperty, Value = false } }
                };

                ddl1.Triggers.Add(trigger);

                return ddl1;
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_INFO_DURATION)
            {
                // The duration picker lists DurationCollection and binds the choice to
                // MinutesDuration. Its focus handler is attached before the triggers, unlike the
                // other pickers, which makes no difference.
                var ddlDuration = new KPickerBorderless()
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                ddlDuration.SetBinding(Picker.ItemsSourceProperty, "DurationCollection");
                ddlDuration.SetBinding(Picker.SelectedItemProperty, "MinutesDuration");
                ddlDuration.Unfocused += Ddl_Unfocused2;

                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddlDuration.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddlDuration.Triggers.Add(triggerVap);

                return ddlDuration;
            }
            else if (model.CrmField == Constants.CRM_EVENT_REGISTER_TYPE)
            {
                // The register-type picker uses EventRegisterTypeColeccion as its list and
                // ERegisterType as its selection. The spelling must match the view model's
                // property names exactly, or the bindings silently resolve to nothing.
                var ddlActType = new KPickerBorderless()
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                ddlActType.SetBinding(Picker.ItemsSourceProperty, "EventRegisterTypeColeccion");
                ddlActType.SetBinding(Picker.SelectedItemProperty, "ERegisterType");

                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddlActType.Unfocused += Ddl_Unfocused3;
                ddlActType.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                ddlActType.Triggers.Add(triggerVap);


                return ddlActType;
            } else if (model.CrmField == Constants.CRM_EVENT_CONTACT_IN) {
                // The contact-in picker uses EventContactinColeccion as its list and ContactIn as
                // its selection, with the same visibility triggers as the other pickers.
                var contact = new KPickerBorderless
                {
                    Title = model.Label,
                    ItemDisplayBinding = new Binding("Description"),
                    IsVisible = false,
                    FontSize = 17
                };

                contact.SetBinding(Picker.ItemsSourceProperty, "EventContactinColeccion");
                contact.SetBinding(Picker.SelectedItemProperty, "ContactIn");

                var triggerPlan = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "PlannedEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                contact.Unfocused += Ddl_Unfocused4;
                contact.Triggers.Add(triggerPlan);

                var triggerVap = new DataTrigger(typeof(KPickerBorderless))
                {
                    Binding = new Binding()
                    {
                        Source = _viewModel,
                        Path = "VapEvent",
                    },

                    Value = true,
                    Setters = {
                        new Setter { Property = KPickerBorderless.IsVisibleProperty, Value = true },
                    }
                };

                contact.Triggers.Add(triggerVap);

                return contact;
            }

            // Unrecognised fields produce no control, which the caller relies on to skip the
            // separator as well.
            return null;
        }

        /// <summary>
        /// Each focus-loss handler from here down only sets infoModifed, so the flag means a field
        /// was visited, not necessarily that its value changed.
        /// </summary>
        private void Ddl_Unfocused4(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused3(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused2(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Ddl1_Unfocused(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Stch_Unfocused(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Datep_Unfocused1(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Datep_Unfocused(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused1(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }

        private void Ddl_Unfocused(object sender, FocusEventArgs e) {
            _viewModel.infoModifed = true;
        }


        /// <summary>
        /// Runs on every keystroke in the second comment entry and rewrites the text in normalised
        /// form.
        /// </summary>
        private void Entry1_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            // Assigning Text triggers TextChanged again, but the second pass assigns the same
            // normalised value. Setting a bindable property to an equal value raises no change, so
            // the loop stops after one extra call.
            entry.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
            _viewModel.infoModifed = true;

            // The session copy of Comment2 is updated only when a global event session exists;
            // otherwise only the bound SelectedItem receives the text.
            if (Global.Default.EventSession != null){
                    Global.Default.EventSession.Comment2 = entry.Text;
            }
        }

                /// <summary>
                /// Counterpart of Entry1_TextChanged for the second objective entry, writing to
                /// Objective2 in the session.
                /// </summary>
                private void Entry2_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            // Re-entry settles after one extra pass for the same reason as in Entry1_TextChanged.
            entry.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
            _viewModel.infoModifed = true;

            if (Global.Default.EventSession != null){
                    Global.Default.EventSession.Objective2 = entry.Text;
            }
        }


        /// <summary>
        /// Keeps the header button's icon in step with the expandable view: a minus icon while
        /// expanded, a plus-style icon while collapsed.
        /// </summary>
        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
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
