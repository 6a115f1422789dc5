/*
 * Builds one checkbox per customer relation of the bound EventEditViewModel inside an expandable
 * panel, and keeps the relations and the checkboxes in sync. When the binding context arrives,
 * relations already checked in DBEventMultiple are marked, and a box is created and bound to each
 * relation. Each box's StateChanged shows MultButton while at least one relation is checked. The
 * panel's status handler swaps the expand icon, or raises a one-off alert when there are no
 * relations.
 */
using System.Linq;
using Acr.UserDialogs;
using Expandable;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditMultiple : ContentView
    {
        public string Mensaje { get; set; }
        private readonly RealmDefaultRepository _defaultRepository;
        /// <summary>
        /// Toggles on each status change with no relations: the alert shows when it is false and
        /// sets it true, and the next such change resets it to false, so the alert appears on every
        /// other change.
        /// </summary>
        private bool send_msn;
        /// <summary>
        /// Null whenever the binding context is not an EventEditViewModel.
        /// </summary>
        EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        public EventEditMultiple()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When true, only relations whose CustomerType is "DCTR" get a checkbox.
        /// </summary>
        bool OnlyDctr { get; set; }
        public EventEditMultiple(CrmConfigModel model, bool onlyDctr = false)
        {
            InitializeComponent();
            lblTitle.Text = model.Label;
            OnlyDctr = onlyDctr;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null)
                return;

            // With no relations, the panel content and its expanded state are left untouched.
            if (_viewModel.CustomerRelations.Count > 0)
            {

                var stack = (StackLayout)expandableView3.SecondaryView.FindByName("stckContent");
                // Cleared first so that a repeated binding context change does not stack duplicate
                // checkboxes.
                stack.Children.Clear();
                

                foreach (var item in _viewModel.DBEventMultiple)
                {
                    // SingleOrDefault throws if two relations share a RelationId. The loop only
                    // sets Checked to true and never clears it.
                    var res = _viewModel.CustomerRelations.Where(s => s.RelationId == item.RelationId).SingleOrDefault();
                    if(res != null && item.Checked)
                    {
                        res.Checked = true;
                    }   
                }

                foreach (var relation in _viewModel.CustomerRelations)
                {
                    if (!OnlyDctr || relation.CustomerType == "DCTR")
                    {
                        var checkbox = new SfCheckBox
                        {
                            FontSize = 14
                        };

                        // Every box shares this handler, which re-scans all relations rather than
                        // reading the sender's state.
                        checkbox.StateChanged += CheckBox_StateChanged;

                        checkbox.SetBinding(SfCheckBox.TextProperty, new Binding
                        {
                            Source = relation,
                            Path = nameof(relation.Description),
                            Mode = BindingMode.OneWay
                        });
                        // TwoWay: a Checked value set on the relation shows in the box, and the
                        // box's state is written back to the relation.
                        checkbox.SetBinding(SfCheckBox.IsCheckedProperty, new Binding
                        {
                            Source = relation,
                            Path = nameof(relation.Checked),
                            Mode = BindingMode.TwoWay
                        });
                        stack.Children.Add(checkbox);
                    }


                }

                // The list starts collapsed after it is rebuilt.
                expandableView3.IsExpanded = false;

            }
        }

        private void CheckBox_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (_viewModel.CustomerRelations != null && _viewModel.CustomerRelations.Count() > 0)
            {

                // Visible if any relation is checked, for example one of three, and hidden once
                // none are.
                if (_viewModel.CustomerRelations.Where(s => s.Checked).Count() > 0)
                {
                    MultButton.IsVisible = true;
                }
                else
                {
                    MultButton.IsVisible = false;
                }
            }
        }

        public void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {

            var expandStatus = expandableView3.IsExpanded;

            // The icon only changes when relations exist; otherwise the alert path runs instead.
            if (_viewModel.CustomerRelations != null && _viewModel.CustomerRelations.Count() > 0)
            {
                if (expandStatus)
                {

                    BtnMult.Source = "minus_icon.png";

                }
                else
                {
                    BtnMult.Source = "btnmas.png";
                }

            }
            else
            {
                if(!send_msn)
                {
                    var message = ((App)Application.Current).ObtenerMensaje("ID0341");
                    Mensaje = message;
                    UserDialogs.Instance.AlertAsync(Mensaje);
                    send_msn = true;
                }
                else
                    send_msn = false;
            }
        }
    }
}
