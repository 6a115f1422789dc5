/*
 * Builds a survey editing form at runtime from numbered properties on a survey detail model. The
 * constructor shows a loading overlay, and OnAppearing subscribes to the view model's
 * PropertyChanged. When IsLoaded turns true, the handler walks question slots 1 to 20. For each
 * slot, GetView uses reflection to read the question text and type, and then picks an entry,
 * picker, checkbox group or radio group. Each control is bound to the matching numbered answer
 * property and to EnableSave. Text typed into entries is rewritten and also copied into the global
 * event session.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Models;
using DrameVik.ViewModels;
using Syncfusion.XForms.Buttons;
using FFImageLoading.Forms;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyEditPage : ContentPage
    {
        /// <summary>
        /// Null whenever BindingContext is not a SurveyEditViewModel, which is why OnAppearing
        /// checks it before subscribing.
        /// </summary>
        private SurveyEditViewModel _viewModel => BindingContext as SurveyEditViewModel;

        public SurveyEditPage()
        {
            InitializeComponent();
            // The overlay stays up until the PropertyChanged handler sees IsLoaded become true and
            // finishes adding the question views.
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Cargando", Acr.UserDialogs.MaskType.Black);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only IsLoaded changes are handled, and the form is built only when the new value is
            // true.
            if (args.PropertyName == nameof(_viewModel.IsLoaded))
            {
                if (_viewModel.IsLoaded.Value)
                {
                    try
                    {
                        // Slots are numbered 1 through 20, matching property names such as
                        // Question1 to Question20 on the detail model.
                        for (int i = 1; i <= 20; i++)
                        {
                            View view = GetView(_viewModel.EntryDetail, i);
                            if (view != null)
                            {
                                stkGeneral.Children.Add(view);
                            }
                        }
                    }
                    catch { }
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
            }
        }

        private View GetView(SurveyDetailModel model, int iSeed)
        {
            PropertyInfo[] properties = model.GetType().GetProperties();
            // For iSeed 3 this finds the property named Question3, or null if the model has none,
            // in which case the next line throws.
            PropertyInfo propertyQuestion = properties.Where(s => s.Name == "Question" + iSeed.ToString()).SingleOrDefault();

            StackLayout stack = new StackLayout() { Orientation = StackOrientation.Vertical, Spacing = 3 };
            Label lblQuestion = new Label() { Text = propertyQuestion.GetValue(model).ToString() };
            lblQuestion.Style = (Style)Application.Current.Resources["labelCustomerField"];
            object resultProperty = properties.Where(s => s.Name == "Type" + iSeed.ToString()).SingleOrDefault().GetValue(model);
            // A null TypeN value becomes an empty string, which matches no branch below, so the
            // slot shows only its question label.
            string sTypeQuestion = resultProperty != null ? resultProperty.ToString() : "";

            stack.Children.Add(lblQuestion);
            if (sTypeQuestion == "TEXTO")
            {
                EntryKangaroo entry = new EntryKangaroo
                {
                    MaxLength = 99,
                    HeightRequest = 30,
                    FontSize = 15,
                    TextColor = Color.Gray,
                    Padding = new Thickness(20, 1, 0, 1),
                    BackgroundColor = Color.Transparent,
                    BorderThickness = 2,
                    BorderColor = Color.Gray,
                    FontAttributes = FontAttributes.None,
                    CornerRadius = 5
                };
                entry.SetDynamicResource(Entry.StyleProperty, "entryCustomerField");
                // The path resolves against the page's BindingContext, which child views inherit.
                // For slot 3 it binds to EntryDetail.AnswerText3.
                entry.SetBinding(Entry.TextProperty, "EntryDetail.AnswerText" + iSeed.ToString());
                entry.TextChanged += Entry_TextChanged;
                // Every generated control follows EnableSave, so the whole form is enabled or
                // disabled together.
                entry.SetBinding(Entry.IsEnabledProperty, "EnableSave");
                stack.Children.Add(entry);
            }
            else if (sTypeQuestion == "CATALOGO")
            {
                PickerKangaroo picker = new PickerKangaroo
                {
                    HeightRequest = 30,
                    FontSize = 15,
                    TextColor = Color.Gray,
                    Padding = new Thickness(20, 1, 0, 1),
                    BackgroundColor = Color.Transparent,
                    BorderThickness = 2,
                    BorderColor = Color.Gray,
                    CornerRadius = 5
                };

                picker.SetBinding(Picker.ItemsSourceProperty, "EntryDetail.Answers" + iSeed.ToString());
                // Items come from AnswersN and the choice is stored in SelectedAnswerN. Each item
                // is shown by its Description.
                picker.SetBinding(Picker.SelectedItemProperty, "EntryDetail.SelectedAnswer" + iSeed.ToString());
                picker.ItemDisplayBinding = new Binding("Description");
                picker.SetBinding(Picker.IsEnabledProperty, "EnableSave");
                stack.Children.Add(picker);
            }
            else if (sTypeQuestion == "CHECK")
            {
                // Both CHECK and OPCION read the AnswersN list directly from EntryDetail, creating
                // one control per item.
                ObservableCollection<UserCatalogInfoCheck> list = (ObservableCollection<UserCatalogInfoCheck>)typeof(SurveyDetailModel).GetProperty("Answers" + iSeed.ToString()).GetValue(_viewModel.EntryDetail);
                StackLayout stackCategoryGroup = new StackLayout { Spacing = 1, Margin = new Thickness(0, 0, 0, 15), Orientation = StackOrientation.Vertical };
                foreach (UserCatalogInfoCheck item in list)
                {
                    SfCheckBox comboBoxCatalogItem = new SfCheckBox { Text = item.Description };
                    // The two-way binding writes each tick back into the item's Checked flag, so
                    // the list itself holds the answers.
                    Binding chekedBinding = new Binding
                    {
                        Source = item,
                        Path = "Checked",
                        Mode = BindingMode.TwoWay
                    };
                    comboBoxCatalogItem.SetBinding(IsEnabledProperty, "EnableSave");
                    comboBoxCatalogItem.SetBinding(SfCheckBox.IsCheckedProperty, chekedBinding);
                    stackCategoryGroup.Children.Add(comboBoxCatalogItem);
                }
                stack.Children.Add(stackCategoryGroup);
            }
            else if (sTypeQuestion == "OPCION")
            {
                ObservableCollection<UserCatalogInfoCheck> list = (ObservableCollection<UserCatalogInfoCheck>)typeof(SurveyDetailModel).GetProperty("Answers" + iSeed.ToString()).GetValue(_viewModel.EntryDetail);
                FlexLayout flexLayout = new FlexLayout { Wrap = FlexWrap.Wrap, Margin = new Thickness(0, 0, 0, 15), AlignItems = FlexAlignItems.End };
                // All radio buttons for this question go into a single SfRadioGroup, which is
                // wrapped in a FlexLayout.
                SfRadioGroup comboBoxCatalogItem = new SfRadioGroup();
                foreach (UserCatalogInfoCheck item in list)
                {
                    SfRadioButton radio = new SfRadioButton { Text = item.Description };
                    Binding chekedBinding = new Binding
                    {
                        Source = item,
                        Path = "Checked",
                        Mode = BindingMode.TwoWay
                    };
                    radio.SetBinding(IsEnabledProperty, "EnableSave");
                    radio.SetBinding(SfRadioButton.IsCheckedProperty, chekedBinding);
                    comboBoxCatalogItem.Children.Add(radio);
                }
                flexLayout.Children.Add(comboBoxCatalogItem);
                stack.Children.Add(flexLayout);
            }

            return stack;
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = sender as Entry;
            // Assigning the rewritten text pushes it back into the entry and, through its binding,
            // into AnswerTextN.
            entry.Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();

            if(Global.Default.EventSession != null)
            {
                // Every text entry writes into the same Objective2 field, so the last edited
                // entry's text is what remains there.
                Global.Default.EventSession.Objective2 = entry.Text;
            }
        }
    }
}
