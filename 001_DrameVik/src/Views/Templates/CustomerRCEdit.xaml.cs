/*
 * Rebuilds an editable section of picker inputs each time the view's binding context changes.
 * LoadControl reads the config list from the bound CustomerEditViewModel and keeps the visible,
 * editable field entries for this section that match the selected customer's type or "ALL". It
 * adds one outlined picker per kept entry, in Sort order, to a single-column grid. Two known
 * fields bind their items and selection to view-model properties by name, and each is disabled
 * when a matching customer validation exists. Required pickers flag an error on losing focus when
 * nothing is selected.
 */
using System;
using System.Linq;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRCEdit : ContentView
    {
        /// <summary>
        /// Null whenever the binding context is not a CustomerEditViewModel, in which case
        /// LoadControl leaves the stack empty.
        /// </summary>
        private CustomerEditViewModel _viewModel => BindingContext as CustomerEditViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs on every context change, so the section is rebuilt for the new view model.
            LoadControl();
        }

        public CustomerRCEdit()
        {
            InitializeComponent();
        }

        public CustomerRCEdit(CrmConfigModel model)
        {
            InitializeComponent();
            // Only this constructor sets the title; the parameterless one leaves lblTitle as the
            // XAML defines it.
            lblTitle.Text = model.Label;
        }

        private void LoadControl()
        {
            // Clearing first means repeated context changes replace the grid instead of stacking
            // copies.
            stckRC.Children.Clear();

            if (_viewModel != null && _viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
            {
                // For example, with a selected customer of type X, entries typed X or "ALL" pass.
                // Entries with equal Sort keep their config order because OrderBy is stable.
                var crm = _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FIELD
                                                     && s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_RC
                                                     && s.Visible == true
                                                     && s.Editable == true
                                                     && (s.CustomerType == _viewModel.SelectedItem.CustomerType
                                                        || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();

                Grid form = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    RowSpacing = 2
                };

                // i is the grid row, so the first kept entry lands in row 0 and the third in row
                // 2.
                var i = 0;
                foreach (CrmConfigModel model in crm)
                {
                    Picker picker = new Picker();


                    SfTextInputLayout layout = new SfTextInputLayout()
                    {
                        InputView = picker,
                        Hint = model.Label,
                        ContainerType = ContainerType.Outlined,
                        ErrorLabelStyle = new LabelStyle() { FontSize = 12 },
                        ErrorText = "Debe ingresar " + model.Label
                    };

                    if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_Frecuencia)
                    {
                        // These are property paths only; they resolve against the binding context
                        // the picker inherits once the layout joins the view tree.
                        picker.SetBinding(Picker.ItemsSourceProperty, "FrecCollection");
                        picker.SetBinding(Picker.SelectedItemProperty, "SelectedFrecItem");

                        // Take(1).SingleOrDefault() yields the first matching validation or null,
                        // so a match on any one of these five fields disables the whole input.
                        if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOFRECUENCIA_DCTR
                             || s.Field == Constants.VAL_CAMBIOFRECUENCIA_INST
                             || s.Field == Constants.VAL_CAMBIOFRECUENCIA_PHAR
                             || s.Field == Constants.VAL_CAMBIOFRECUENCIA_NPRE
                             || s.Field == Constants.VAL_CAMBIOFRECUENCIA_DIST)
                         .Take(1).SingleOrDefault() != null)
                        {
                            layout.IsEnabled = false;
                        }
                    }
                    else if (model.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_PromoSpecialty)
                    {
                        picker.SetBinding(Picker.ItemsSourceProperty, "StrategyPromoCollection");
                        picker.SetBinding(Picker.SelectedItemProperty, "SelectedPromoStrategyItem");

                        if (_viewModel.ValidationsCustomer.Where(s => s.Field == Constants.VAL_CAMBIOAUDIENCIA_DCTR
                             || s.Field == Constants.VAL_CAMBIOAUDIENCIA_PHAR
                             || s.Field == Constants.VAL_CAMBIOAUDIENCIA_INST
                             || s.Field == Constants.VAL_CAMBIOAUDIENCIA_NPRE
                             || s.Field == Constants.VAL_CAMBIOAUDIENCIA_DIST)
                         .Take(1).SingleOrDefault() != null)
                        {
                            layout.IsEnabled = false;
                        }
                    }

                    // Applied to every picker, so items in both collections are shown by their
                    // Description property; pickers for other fields get no item source here.
                    picker.ItemDisplayBinding = new Binding("Description");

                    if (model.Required == true)
                    {
                        // The handler walks three parents up from the picker to reach its
                        // SfTextInputLayout, so it relies on how the layout nests its input view.
                        picker.Unfocused += (o, e) =>
                        {
                            var p = (Picker)o;
                            var isValid = p.SelectedItem != null;
                            (p.Parent.Parent.Parent as SfTextInputLayout).HasError = !isValid;
                        };
                    }

                    // Column 0 and row i place one field per row.
                    form.Children.Add(layout, 0, i);
                    i += 1;
                }

                stckRC.Children.Add(form);
            }
        }
    }
}
