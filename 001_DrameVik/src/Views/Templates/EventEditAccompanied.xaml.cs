using DrameVik.ViewModels;
using Syncfusion.XForms.Buttons;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Expandable;
using DrameVik.Models;

namespace DrameVik.Views.Templates
{
    /// <summary>
    /// Acompañado
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditAccompanied : ContentView
    {
        private EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        /// <summary>
        /// Constructor del componente "Acompañado"
        /// </summary>
        public EventEditAccompanied()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor que recibe el modelo con info
        /// </summary>
        /// <param name="model">El modelo con la info</param>
        public EventEditAccompanied(CrmConfigModel model)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
        }

        /// <summary>
        /// Sobreescribe el evento del binding list para hacer unos cambios en la info
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;
            // Needs the binding context to be an EventEditViewModel with a non-null option
            // collection; with no options no checkboxes are built.
            if (_viewModel.AccompaniedByMultipleCollection.Count > 0)
            {
                var stacklayout = (StackLayout)(expandableView4.SecondaryView).FindByName("stckContent");
                stacklayout.Children.Clear();

                // Saved entries tick the option with the same Code and lend it their ID; saved
                // entries with no matching option are ignored.
                foreach (var item in _viewModel.DBAccompaniedByMultipleCollection)
                {
                    // Only the first option with this Code is updated; null when none matches.
                    var diss = _viewModel.AccompaniedByMultipleCollection.Where(s => s.Code == item.Code).Take(1).SingleOrDefault();
                    if (diss != null)
                    {
                        diss.Checked = true;
                        diss.ID = item.ID;
                    }

                }

                foreach (EventAccompaniedMultipleModel model in _viewModel.AccompaniedByMultipleCollection)
                {
                    SfCheckBox checkBox = new SfCheckBox()
                    {
                        FontSize = 14
                    };
                    checkBox.StateChanged += CheckBox_StateChanged;
                    checkBox.SetBinding(SfCheckBox.TextProperty, new Binding() { Source = model, Path = "Description", Mode = BindingMode.OneWay });
                    checkBox.SetBinding(SfCheckBox.IsCheckedProperty, new Binding() { Source = model, Path = "Checked", Mode = BindingMode.TwoWay });

                    stacklayout.Children.Add(checkBox);


                }

                // The XAML starts the panel expanded, so it collapses only after the checkboxes
                // are added.
                expandableView4.IsExpanded = false;

            }

        }

        private void CheckBox_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (_viewModel.AccompaniedByMultipleCollection != null && _viewModel.AccompaniedByMultipleCollection.Count() > 0)
            {
                // The marker dot shows while at least one option's Checked is true.
                var diss = _viewModel.AccompaniedByMultipleCollection.Where(s => s.Checked == true).Count();

                if (diss > 0)
                {
                    Checkacompained.IsVisible = true;
                }
                else
                {
                    Checkacompained.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Valida que al aumentar el acompañado aparezca el check correctamente
        /// </summary>
        /// <param name="sender">Objeto de accion del evento</param>
        /// <param name="e">Informacion de los eventos</param>
        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            // Minus icon while expanded, plus icon while collapsed.
            if (expandableView4.IsExpanded)
                BtnAcompained.Source = "minus_icon.png";
            else
                BtnAcompained.Source = "btnmas.png";
        }

        /// <summary>
        /// Valida si la prop es visible sea true y si es expandible sea true
        /// </summary>
        /// <param name="sender">Objeto de la accion del evento</param>
        /// <param name="e">Informacion de lo que cambio</param>
        public void test(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to IsVisible, which the AccompaniedToggle trigger sets on the content.
            if (e.PropertyName.ToString() == "IsVisible")
            {
                if (expandableView4.IsExpanded)
                {
                    var estaVisible = true;

                    try
                    {
                        // If the content lookup throws, estaVisible stays true and the minus icon
                        // is shown.
                        estaVisible = ((StackLayout)(expandableView4.SecondaryView).FindByName("stckContent")).IsVisible;
                    }
                    catch { }

                    if (!estaVisible)
                        BtnAcompained.Source = "btnmas.png";
                    else
                        BtnAcompained.Source = "minus_icon.png";
                }
            }
        }
    }
}
