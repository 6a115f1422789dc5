/*
 * Builds a read-only inventory detail form at run time from a list of field rules held by the view
 * model, and keeps up to three derived "Calculate" values current as numeric fields change. The
 * constructor shows a loading overlay. OnAppearing subscribes to the view model's PropertyChanged
 * event; once IsLoaded turns true, the handler adds a last-inventory header and then one control
 * per rule, and hides the overlay. GetControlForInventory picks the control kind from the rule's
 * field name and binds it to view-model properties. It also records each Calculate rule's formula
 * in one of three Calculatemodel fields. Txt_ValueChanged reads those fields on every numeric edit
 * and writes results back to the view model.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.SfNumericTextBox.XForms;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class EventInventoryDetailPage : ContentPage
    {
        /// <summary>
        /// One formula slot per derived value, filled by the Calculate1, Calculate2 and Calculate3
        /// rules. While value is false, Txt_ValueChanged skips that slot. data1 and data2 hold the
        /// operand field names and sign holds the operator. aux1 and aux2 cache the last operand
        /// numbers.
        /// </summary>
        public Calculatemodel calulate1 = new Calculatemodel();
        public Calculatemodel calulate2 = new Calculatemodel();
        public Calculatemodel calulate3 = new Calculatemodel();
        /// <summary>
        /// Null when BindingContext is not an EventInventoryDetailViewModel. OnAppearing checks for
        /// that case; the other handlers use it without a check.
        /// </summary>
        private EventInventoryDetailViewModel _viewModel { get => (BindingContext as EventInventoryDetailViewModel); }
        public EventInventoryDetailPage()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            // The navigation bar's back button is hidden, so the page is left through
            // OnBackButtonPressed rather than the default back action.
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            // The overlay stays up until OnViewModelPropertyChanged sees IsLoaded become true and
            // calls HideLoading. If that never happens, the overlay is never dismissed.
            UserDialogs.Instance.ShowLoading("Cargando", MaskType.Black);
            // Every slot starts disabled with both operands at 0. A later Calculate rule turns its
            // slot on, and a result can appear after only one operand has been entered, because
            // the other still counts as 0.
            calulate1.value = false;
            calulate2.value = false;
            calulate3.value = false;
            calulate1.aux1 = 0;
            calulate2.aux1 = 0;
            calulate3.aux1 = 0;
            calulate1.aux2 = 0;
            calulate2.aux2 = 0;
            calulate3.aux2 = 0;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here, and not in the constructor, lets the BindingContext be assigned
            // after construction. The form is built only when the view model raises IsLoaded, not
            // when the page appears.
            if (_viewModel != null)
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;

        }
        /// <summary>
        /// Reacts only to the IsLoaded notification. IsLoaded is a nullable bool, so reading Value
        /// throws if it is still null when the event fires.
        /// </summary>
        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsLoaded")
            {
                if (_viewModel.IsLoaded.Value)
                {
                    try
                    {
                        // The last-inventory block is added first, so it sits above all
                        // rule-driven controls in stkGeneral.
                        this.stkGeneral.Children.Add(GetLastInventory());
                        // Controls are appended in the order of CfgItems. A Calculate rule must
                        // therefore come before any edit it depends on, but its position among the
                        // other fields does not matter.
                        foreach (var item in _viewModel.CfgItems)
                        {
                            var control = this.GetControlForInventory(item.FielName, item);
                            // GetControlForInventory returns null only for the SKU rule, which is
                            // skipped here.
                            if (control != null)
                                this.stkGeneral.Children.Add(control);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building, such as a Calculate rule whose Description
                        // has fewer than three comma-separated parts, stops the loop. The user
                        // sees the message, and only the controls added so far remain on screen.
                        UserDialogs.Instance.Alert(ex.Message);
                    }
                    // Runs after both success and a caught failure, so the loading overlay is
                    // removed either way.
                    UserDialogs.Instance.HideLoading();
                }
            }
        }
        /// <summary>
        /// Returns a vertical stack holding the rule's Description as a label plus one input
        /// control chosen by name. A name that matches none of the lists below yields a stack with
        /// only the label.
        /// </summary>
        private View GetControlForInventory(string name, InventoryRulesModel model)
        {
            // The SKU rule produces no control at all.
            if (name == "SKU")
                return null;
            // This disabled box is used only by the Calculate rules to show a result. Because it
            // is disabled and has no ValueChanged handler, computed values never cause a further
            // recalculation.
            var txt = new SfNumericTextBox
            {
                IsEnabled = false,
                Maximum = 9999999999,
                Watermark = "---",
                MaximumNumberDecimalDigits = 2,
                BorderColor = Color.Transparent,
                FormatString = "n",
                AllowNull = true,
            };
            StackLayout general = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 7 };
            Label lblDist = new Label { Text = model.Description };
            lblDist.Style = (Style)Application.Current.Resources["labelCustomerField"];
            general.Children.Add(lblDist);
            // Numeric fields: each one gets an editable numeric box. Its ClassId carries the field
            // name, so Txt_ValueChanged can match it against Calculate operands.
            if (name == "inventory" ||
                name == "inventory_start" ||
                name == "inventory_last" ||
                name == "inventory_stock" ||
                name == "inventory_sp" ||
                name == "price" ||
                name == "price_retail" ||
                name == "price_promo" ||
                name == "order_det" ||
                name == "order_sos" ||
                name == "sales" ||
                name == "transfer_order" ||
                name == "exhibit" ||
                name == "calculate_days" ||
                name == "calculate_month" ||
                name == "calculate_week"
                )
            {
                // Bindings resolve against the page's BindingContext, so paths like
                // SelectedItem.Inventory read and write properties of the view model's
                // SelectedItem.
                var txt1 = new SfNumericTextBox()
                {
                    Maximum = 999999999999,
                    Watermark = "---",
                    MaximumNumberDecimalDigits = 2,
                    BorderColor = Color.Transparent,
                    FormatString = "n",
                    AllowNull = true,
                };
                // Each branch below follows the same three steps. It hooks the shared ValueChanged
                // handler, tags the box with its field name, and binds TwoWay so edits flow back
                // to SelectedItem through ObjectDoubleConverter.
                if (name == "inventory")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.Inventory", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                    // Inventory and InventoryStart accept whole numbers only. The other numeric
                    // fields keep the two decimal digits set above.
                    txt1.MaximumNumberDecimalDigits = 0;
                }
                else if (name == "inventory_start")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.InventoryStart", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                    txt1.MaximumNumberDecimalDigits = 0;
                }
                else if (name == "inventory_last")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.InventoryLast", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "inventory_stock")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.InventoryStock", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "inventory_sp")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.InventorySp", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "price")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.Price", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "price_retail")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.PriceRetail", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "price_promo")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.PricePromo", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "order_det")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.OrderDet", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "order_sos")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.OrderSos", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "sales")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.Sales", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "transfer_order")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.TransferOrder", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                else if (name == "exhibit")
                {
                    txt1.ValueChanged += Txt_ValueChanged;
                    txt1.ClassId = name;
                    txt1.SetBinding(SfNumericTextBox.ValueProperty, "SelectedItem.Exhibit", mode: BindingMode.TwoWay, converter: new ObjectDoubleConverter());
                }
                // The box is added even when no branch above bound it. Such a box shows the
                // watermark and writes nothing back.
                general.Children.Add(txt1);
            }
            else if (name == "mat_pop" ||
                name == "price_shown" ||
                name == "promo" ||
                name == "promo_shown" ||
                name == "disccount" ||
                name == "catalogo" ||
                name == "dealer" ||
                name == "line" ||
                name == "mark" ||
                name == "notes" ||
                name == "approach_trial" ||
                name == "approach_success"
                )
            {
                // Option fields: a picker whose items show each entry's Description. Its list and
                // selection are bound to a pair of view-model properties named after the field.
                var txt1 = new KPickerBorderless { Title = "Seleccione" };
                general.Children.Add(txt1);
                txt1.ItemDisplayBinding = new Binding("Description");
                if (name == "mat_pop")
                {
                    // ItemsSource supplies the choices, and SelectedItem binds to the view model's
                    // matching Selected…Item property.
                    txt1.SetBinding(Picker.ItemsSourceProperty, "MatPopCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedMatPopItem");
                }
                else if (name == "price_shown")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "PriceShownCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedPriceShownItem");
                }
                else if (name == "promo")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "PromoCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedPromoItem");
                }
                else if (name == "promo_shown")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "PromoShownCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedPromoShownItem");
                }
                else if (name == "disccount")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "DisccountCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedDisccountItem");
                }
                else if (name == "catalogo")
                {
                    // This field's properties do not follow the naming of the others: the list is
                    // CatCollection and the selection is SelectedCatalogadoItem.
                    txt1.SetBinding(Picker.ItemsSourceProperty, "CatCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedCatalogadoItem");
                }
                else if (name == "dealer")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "DealerCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedDealerItem");
                }
                else if (name == "line")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "LineCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedLineItem");
                }
                else if (name == "mark")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "MarkCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedMarkItem");
                }
                else if (name == "notes")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "NotesCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedNotesItem");
                }
                else if (name == "approach_trial")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "ApproachTrialCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedApproachTrialItem");
                }
                else if (name == "approach_success")
                {
                    txt1.SetBinding(Picker.ItemsSourceProperty, "ApproachSuccessCollection");
                    txt1.SetBinding(Picker.SelectedItemProperty, "SelectedApproachSuccessItem");
                }
            }
            // For a Calculate rule, Description holds the formula rather than a caption, as
            // "operand1,sign,operand2". For example, "inventory,-,sales" sets data1 to
            // "inventory", sign to "-" and data2 to "sales". Parts are not trimmed, so spaces
            // around the commas keep the sign or names from matching.
            if (name == "Calculate1")
            {
                // Fewer than three parts makes the index access throw. The exception is caught in
                // OnViewModelPropertyChanged.
                string[] prueba = model.Description.Split(',');
                calulate1.value = true;
                calulate1.data1 = prueba[0];
                calulate1.sign = prueba[1];
                calulate1.data2 = prueba[2];

                // The caption is replaced by the rule name, since Description now holds the
                // formula.
                lblDist.Text = name;
                txt.ClassId = name;
                // Shows the view model's Calculate1 in the disabled box. No converter is used,
                // unlike the input fields.
                txt.SetBinding(SfNumericTextBox.ValueProperty, "Calculate1", mode: BindingMode.TwoWay, converter: null);
                general.Children.Add(txt);
            }
            if (name == "Calculate2")
            {
                string[] prueba = model.Description.Split(',');
                calulate2.value = true;
                calulate2.data1 = prueba[0];
                calulate2.sign = prueba[1];
                calulate2.data2 = prueba[2];

                lblDist.Text = name;
                txt.ClassId = name;
                txt.SetBinding(SfNumericTextBox.ValueProperty, "Calculate2", mode: BindingMode.TwoWay, converter: null);
                general.Children.Add(txt);
            }
            // Same as the two blocks above, except that the caption is set after the binding; the
            // result is the same.
            if (name == "Calculate3")
            {
                string[] prueba = model.Description.Split(',');
                calulate3.value = true;
                calulate3.data1 = prueba[0];
                calulate3.sign = prueba[1];
                calulate3.data2 = prueba[2];
                txt.ClassId = name;
                txt.SetBinding(SfNumericTextBox.ValueProperty, "Calculate3", mode: BindingMode.TwoWay, converter: null);
                lblDist.Text = name;
                general.Children.Add(txt);
            }
            // The same stack is returned for every name except SKU.
            return general;
        }
        /// <summary>
        /// Recomputes every enabled Calculate slot, in the order 1, 2, 3, whenever any numeric
        /// input changes. Later slots can read the earlier results already updated in this call.
        /// Worked example with Calculate1 = "inventory,-,sales": entering inventory 10 sets aux1 to
        /// 10 and Calculate1 to 10 - 0 = 10. Then entering sales 4 sets aux2 to 4 and Calculate1 to
        /// 6.
        /// </summary>
        private void Txt_ValueChanged(object sender, ValueEventArgs e)
        {
            // Sentinel value: an operand equal to -1 blocks that slot's result from being written.
            // Since operands start at 0, this only happens when -1 is actually entered.
            var c = -1;
            var txt = sender as SfNumericTextBox;
            var idClass = txt.ClassId;
            // Operand names are compared without regard to case, against the ClassId tagged on the
            // edited box.
            if (calulate1.value)
            {
                if (idClass.ToUpper() == calulate1.data1.ToUpper())
                {
                    // A cleared box gives a null Value, which Convert.ToDecimal of a null string
                    // turns into 0. The other operand keeps its cached value from earlier edits.
                    calulate1.aux1 = Convert.ToDecimal(txt.Value?.ToString());
                }
                if (idClass.ToUpper() == calulate1.data2.ToUpper())
                {
                    calulate1.aux2 = Convert.ToDecimal(txt.Value?.ToString());
                }
                // Only the block whose sign matches exactly writes a result. Any other sign text
                // leaves Calculate1 unchanged.
                if (calulate1.sign == "+" && calulate1.aux1 != c && calulate1.aux2 != c)
                    _viewModel.Calculate1 = calulate1.aux1 + calulate1.aux2;
                 
                if (calulate1.sign == "-" && calulate1.aux1 != c && calulate1.aux2 != c)
                    _viewModel.Calculate1 =  calulate1.aux1 - calulate1.aux2 ;
               
                if (calulate1.sign == "*" && calulate1.aux1 != c && calulate1.aux2 != c)
                    _viewModel.Calculate1 = calulate1.aux1 * calulate1.aux2;
                
                // Division is skipped when the divisor is 0, so the previous Calculate1 stays
                // displayed instead of an exception being raised.
                if (calulate1.sign == "/" && calulate1.aux1 != c && calulate1.aux2 != c && calulate1.aux2 != 0)                
                    _viewModel.Calculate1 = calulate1.aux1 / calulate1.aux2 ;
            }
            
            // Besides input fields, slot 2 may name Calculate1 as an operand. It is refreshed from
            // the view model after slot 1 has already run in this call.
            if (calulate2.value)
            {
                if (idClass.ToUpper() == calulate2.data1.ToUpper())
                {
                    calulate2.aux1 = Convert.ToDecimal(txt.Value?.ToString());
                }
                if (idClass.ToUpper() == calulate2.data2.ToUpper())
                {
                    calulate2.aux2 = Convert.ToDecimal(txt.Value?.ToString());
                }
                // If Calculate1 is named, the view model's value replaces whatever the input-field
                // match above stored for that operand.
                if ("Calculate1".ToUpper() == calulate2.data1.ToUpper())
                {
                    calulate2.aux1 = _viewModel.Calculate1;
                }
                if ("Calculate1".ToUpper() == calulate2.data2.ToUpper())
                {
                    calulate2.aux2 = _viewModel.Calculate1;
                }
                if (calulate2.sign == "+" && calulate2.aux1 != c && calulate2.aux2 != c)
                    _viewModel.Calculate2 = calulate2.aux1 + calulate2.aux2;

                if (calulate2.sign == "-" && calulate2.aux1 != c && calulate2.aux2 != c)
                    _viewModel.Calculate2 = calulate2.aux1 - calulate2.aux2;

                if (calulate2.sign == "*" && calulate2.aux1 != c && calulate2.aux2 != c)
                    _viewModel.Calculate2 = calulate2.aux1 * calulate2.aux2;

                if (calulate2.sign == "/" && calulate2.aux1 != c && calulate2.aux2 != c && calulate2.aux2 != 0 )
                    _viewModel.Calculate2 = calulate2.aux1 / calulate2.aux2;
            }

            // Slot 3 may use either Calculate1 or Calculate2 as an operand. Since both are
            // computed earlier in this call, a chain such as Calculate3 = Calculate2 * price sees
            // the fresh values.
            if (calulate3.value)
            {
                if (idClass.ToUpper() == calulate3.data1.ToUpper())
                {
                    calulate3.aux1 = Convert.ToDecimal(txt.Value?.ToString());
                }
                if (idClass.ToUpper() == calulate3.data2.ToUpper())
                {
                    calulate3.aux2 = Convert.ToDecimal(txt.Value?.ToString());
                }
                if ("Calculate1".ToUpper() == calulate3.data1.ToUpper())
                {
                    calulate3.aux1 = _viewModel.Calculate1;
                }
                if ("Calculate1".ToUpper() == calulate3.data2.ToUpper())
                {
                    calulate3.aux2 = _viewModel.Calculate1;
                }
                // Checked after the Calculate1 test, so a Calculate2 operand overrides any earlier
                // assignment to the same slot.
                if ("Calculate2".ToUpper() == calulate3.data1.ToUpper())
                {
                    calulate3.aux1 = _viewModel.Calculate2;
                }
                if ("Calculate2".ToUpper() == calulate3.data2.ToUpper())
                {
                    calulate3.aux2 = _viewModel.Calculate2;
                }
                if (calulate3.sign == "+" && calulate3.aux1 != c && calulate3.aux2 != c)
                    _viewModel.Calculate3 = calulate3.aux1 + calulate3.aux2;

                if (calulate3.sign == "-" && calulate3.aux1 != c && calulate3.aux2 != c)
                    _viewModel.Calculate3 = calulate3.aux1 - calulate3.aux2;

                if (calulate3.sign == "*" && calulate3.aux1 != c && calulate3.aux2 != c)
                    _viewModel.Calculate3 = calulate3.aux1 * calulate3.aux2;

                if (calulate3.sign == "/" && calulate3.aux1 != c && calulate3.aux2 != c && calulate3.aux2 != 0)
                    _viewModel.Calculate3 = calulate3.aux1 / calulate3.aux2;
            }
        }

        /// <summary>
        /// Builds the header block shown above the rule controls: a bold caption and a coloured
        /// label bound to the view model's LastInventory text.
        /// </summary>
        private View GetLastInventory()
        {
            var general = new StackLayout { Spacing = 10 };
            general.Margin = new Thickness(0, 0, 0, 10);
            Label lblDist = new Label { Text = "Último Inventario:", FontAttributes = FontAttributes.Bold };
            lblDist.Style = (Style)Application.Current.Resources["labelCustomerField"];
            general.Children.Add(lblDist);
            Label lblInf = new Label();
            lblInf.Style = (Style)Application.Current.Resources["labelCustomerField"];
            lblInf.TextColor = ((Color)Application.Current.Resources["KangarooColor2"]);
            // Binds through the inherited BindingContext, so the label updates whenever the view
            // model raises a change for LastInventory.
            lblInf.SetBinding(Label.TextProperty, "LastInventory");
            general.Children.Add(lblInf);
            return general;
        }

        /// <summary>
        /// With the navigation bar's back button hidden in the constructor, closing the page is
        /// delegated to the view model's CloseCommand method.
        /// </summary>
        private void OnBackButtonPressed(object sender, EventArgs e)
        {
            _viewModel.CloseCommand();
        }
    }
}
