/*
 * Lays out a three-row page (30-unit header, star content, 60-unit footer). Its controls bind by
 * path to the BindingContext, and result double-taps and comment edits go to
 * dataGrid_GridDoubleTapped and Editor_TextChanged.
 */
using System.Collections.Generic;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class CustomerRelationEditPage : ContentPage
    {
        private Label lblTitle;
        private SfDataGrid dataGrid;

        /// <summary>
        /// Builds the page in code; search controls show with BeginEdit, selection and footer with
        /// FinishEdit.
        /// </summary>
        private void InitializeComponent()
        {
            var kangaroo = new Kangaroo();

            var textSize = new OnPlatform<double>
            {
                Platforms =
                {
                    new On
                    {
                        Platform = new List<string> {"iOS", "UWP"},
                        Value = "14"
                    },
                    new On
                    {
                        Platform = new List<string>{"Android", "macOS"},
                        Value = "13"
                    }
                }
            };

            var font = new OnPlatform<string>
            {
                Platforms =
                {
                    new On
                    {
                        Platform = new List<string> {"Android"},
                        Value = "Roboto-Regular"
                    },
                    new On
                    {
                        Platform = new List<string>{"iOS", "macOS"},
                        Value = "SFProText-Regular"
                    },
                    new On
                    {
                        Platform = new List<string>{"UWP"},
                        Value = "SegoeUI"
                    }
                }
            };

            var customerButtonStyle = new Style(typeof(SfButton))
            {
                Setters = {
                    new Setter { Property = SfButton.TextColorProperty, Value = Application.Current.Resources["KangarooColor2"]},
                    new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent},
                    new Setter { Property = SfButton.FontSizeProperty, Value = new FontSizeConverter().ConvertFromInvariantString("16")}
                }
            };

            var customerLabelStyle = new Style(typeof(Label)){
                Setters = {
                    new Setter {Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter {Property = Label.FontSizeProperty, Value = new FontSizeConverter().ConvertFromInvariantString("14")}
                }
            };

            this.Resources = new ResourceDictionary
            {
                {"Kangaroo", kangaroo},
                {"CustomerRelationLabel1", new Style(typeof(Label)){
                    Setters = {
                        new Setter {Property = Label.TextColorProperty, Value = Application.Current.Resources["KangarooGray"]},
                        new Setter {Property = Label.FontAttributesProperty, Value = FontAttributes.Bold},
                        new Setter {Property = Label.FontSizeProperty, Value = new FontSizeConverter().ConvertFromInvariantString("16")}
                    }
                }},
                {"CustomerButton", customerButtonStyle},
                {"textSize", textSize},
                {"font", font},
                {
                    "maximumWidth", new OnPlatform<double>
                    {
                        Platforms =
                        {
                            new On
                            {
                                Platform = new List<string>{"Android", "UWP", "iOS", "macOS"},
                                Value = new OnIdiom<double>
                                {
                                    Phone = 150,
                                    Tablet = 300,
                                    Desktop = 500
                                }
                            }
                        }
                    }
                },
                {
                    "minimumWidth", new OnPlatform<double>()
                    {
                        Platforms =
                        {
                            new On
                            {
                                Platform = new List<string>{"Android", "UWP", "iOS", "macOS"},
                                Value = new OnIdiom<double>()
                                {
                                    Phone = 60,
                                    Tablet = 60
                                }
                            }
                        }
                    }
                },
                {"CustomerLabel1", customerLabelStyle},
            };

            BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];

            var gridMain = new Grid()
            {
                ColumnSpacing = 0,
                RowSpacing = 5,
                Padding = new Thickness(5, 5, 5, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition(){Height= (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("30")},
                    new RowDefinition(){Height= (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*")},
                    new RowDefinition(){Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("60")},
                }
            };

            #region Header

            lblTitle = new Label()
            {
                FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("21"),
                Text = "Relaciones y Afiliaciones",
                FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment) new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                TextColor = (Color)Application.Current.Resources["KangarooColor2"]
            };

            var stackHeader = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 0, 0, 0),
                Spacing = 0,
                Children =
                {
                    lblTitle
                },
            };
            Grid.SetRow(stackHeader, 0);

            #endregion

            #region Content

            var inputSearch = new SfTextInputLayout()
            {
                Hint = "Nombre",
                ContainerType = ContainerType.Outlined,
                LeadingViewPosition = ViewPosition.Inside,
                UnfocusedStrokeWidth = 1,
            };
            var entrySearch = new Entry()
            {
                MaxLength = 100,
                IsSpellCheckEnabled = false
            };
            entrySearch.SetBinding(Entry.TextProperty, "SearchText");
            inputSearch.InputView = entrySearch;
            Grid.SetColumn(inputSearch, 0);

            var buttonSearch = new SfButton()
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "Buscar",
                Style = customerButtonStyle
            };
            buttonSearch.SetBinding(SfButton.CommandProperty, "SearchCommand");
            Grid.SetRow(buttonSearch, 0);
            Grid.SetColumn(buttonSearch, 1);

            var gridSearch = new Grid()
            {
                ColumnSpacing = 2,
                ColumnDefinitions =
                {
                    new ColumnDefinition(){ Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString(".8*") },
                    new ColumnDefinition(){ Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString(".2*") },
                },
                RowDefinitions =
                {
                    new RowDefinition(){ Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                },
                Children =
                {
                    inputSearch,
                    buttonSearch
                }
            };
            gridSearch.SetBinding(IsVisibleProperty, "BeginEdit");

            dataGrid = new SfDataGrid()
            {
                IsVisible = true,
                BackgroundColor = Color.Transparent,
                SelectionMode = Syncfusion.SfDataGrid.XForms.SelectionMode.None,
                AutoGenerateColumns = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSizer = ColumnSizer.Star,
                GridStyle = kangaroo,
                Columns = {
                    new GridTextColumn()
                    {
                        HeaderText    = "ID",
                        MappingName   = "ID",
                        AllowEditing = false,
                        HeaderCellTextSize = textSize,
                        CellTextSize = textSize,
                        HeaderFont = font,
                        RecordFont = font,
                    },
                    new GridTextColumn()
                    {
                        HeaderText    = "Nombre",
                        MappingName   = "NameDescription2",
                        AllowEditing = false,
                        HeaderCellTextSize = textSize,
                        CellTextSize = textSize,
                        HeaderFont = font,
                        RecordFont = font,
                    },
                    new GridTextColumn()
                    {
                        HeaderText    = "Especialidad",
                        MappingName   = "Type1",
                        AllowEditing = false,
                        HeaderCellTextSize = textSize,
                        CellTextSize = textSize,
                        HeaderFont = font,
                        RecordFont = font,
                    },
                    new GridTextColumn()
                    {
                        HeaderText    = "Dirección",
                        MappingName   = "LineAddressFull",
                        AllowEditing = false,
                        HeaderCellTextSize = textSize,
                        CellTextSize = textSize,
                        HeaderFont = font,
                        RecordFont = font,
                    },
                }
            };
            dataGrid.GridDoubleTapped += dataGrid_GridDoubleTapped;
            dataGrid.SetBinding(SfDataGrid.ItemsSourceProperty, "SearchCollection");

            var gridResults = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    dataGrid
                }
            };
            gridResults.SetBinding(IsVisibleProperty, "BeginEdit");

            var labelName = new Label()
            {
                FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                Style = customerLabelStyle
            };
            labelName.SetBinding(Label.TextProperty, "SelectedItem.CustomerName");
            Grid.SetRow(labelName, 0);

            var labelAddress = new Label();
            labelAddress.SetBinding(Label.TextProperty, "SelectedItem.CustomerAddressLine");
            Grid.SetRow(labelAddress, 1);

            var labelSpecialty = new Label();
            labelSpecialty.SetBinding(Label.TextProperty, "SelectedItem.SpecialtyDescription");
            Grid.SetRow(labelSpecialty, 2);

            var gridSelected = new Grid()
            {
                RowSpacing = 3,
                Margin = new Thickness(0, 0, 0, 10),
                RowDefinitions =
                {
                    new RowDefinition(){ Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                    new RowDefinition(){ Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*") }
                },
                Children =
                {
                    labelName,
                    labelAddress,
                    labelSpecialty
                }
            };
            gridSelected.SetBinding(IsVisibleProperty, "FinishEdit");

            var pickerInfluence = new Picker()
            {
                Title = "Tipo de Influencia",
                ItemDisplayBinding = new Binding("Description")
            };
            pickerInfluence.SetBinding(Picker.ItemsSourceProperty, "InfluenceCollection");
            pickerInfluence.SetBinding(Picker.SelectedItemProperty, "SelectedInfluenceItem");

            var inputInfluence = new SfTextInputLayout()
            {
                Hint = "Tipo de Influencia",
                ContainerType = ContainerType.Outlined,
                LeadingViewPosition = ViewPosition.Inside,
                UnfocusedStrokeWidth = 1,
                InputView = pickerInfluence
            };
            inputInfluence.SetBinding(IsVisibleProperty, "FinishEdit");

            var pickerSubType = new Picker()
            {
                Title = "Tipo de Relación",
                ItemDisplayBinding = new Binding("Description")
            };
            pickerSubType.SetBinding(Picker.ItemsSourceProperty, "SubTypeCollection");
            pickerSubType.SetBinding(Picker.SelectedItemProperty, "SelectedSubTypeItem");

            var inputSubType = new SfTextInputLayout()
            {
                Hint = "Tipo de Relación",
                ContainerType = ContainerType.Outlined,
                LeadingViewPosition = ViewPosition.Inside,
                UnfocusedStrokeWidth = 1,
                InputView = pickerSubType
            };
            inputSubType.SetBinding(IsVisibleProperty, "FinishEdit");

            var editorComment = new Editor()
            {
                MaxLength = 150,
                HeightRequest = 120
            };
            editorComment.TextChanged += Editor_TextChanged;
            editorComment.SetBinding(Editor.TextProperty, "Comment");

            var inputComment = new SfTextInputLayout()
            {
                ShowCharCount = true,
                CharMaxLength = 150,
                Hint = "Comentario",
                ContainerType = ContainerType.Outlined,
                LeadingViewPosition = ViewPosition.Inside,
                UnfocusedStrokeWidth = 1,
                InputView = editorComment
            };
            inputComment.SetBinding(IsVisibleProperty, "FinishEdit");

            var stackContent = new StackLayout()
            {
                Margin = new Thickness(10, 5, 10, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 2,
                Children =
                {
                    gridSearch,
                    gridResults,
                    gridSelected,
                    inputInfluence,
                    inputSubType,
                    inputComment
                }
            };
            Grid.SetRow(stackContent, 1);

            #endregion

            #region Footer

            var buttonCancel = new KButton()
            {
                Text = "Cancelar",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 10,
                BackgroundColor = (Color)Application.Current.Resources["KangarooGray"],
                TextColor = Color.White,
                FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("18"),
                BorderColor = (Color)Application.Current.Resources["KangarooGray"],
                BorderWidth = 1,
                HeightRequest = 50,
                Margin = new Thickness(5, 0, 5, 0)
            };
            buttonCancel.SetBinding(Button.CommandProperty, "CancelCommand");
            Grid.SetColumn(buttonCancel, 0);

            var buttonSave = new KButton()
            {
                Text = "Guardar",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 10,
                BackgroundColor = (Color)Application.Current.Resources["KangarooBaseColor2"],
                TextColor = Color.White,
                Margin = new Thickness(5, 0, 5, 0),
                FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("18"),
                BorderColor = (Color)Application.Current.Resources["KangarooBaseColor2"],
                BorderWidth = 1,
                HeightRequest = 50
            };
            buttonSave.SetBinding(Button.CommandProperty, "SaveCommand");
            Grid.SetColumn(buttonSave, 1);

            var gridFooterLarge = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.End,
                Spacing = 0,
                Margin = new Thickness(0,0,0,5),
                Children =
                {
                    new Grid()
                    {
                        VerticalOptions= LayoutOptions.CenterAndExpand,
                        ColumnSpacing = 0,
                        ColumnDefinitions =
                        {
                            new ColumnDefinition(){ Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString(".5*") },
                            new ColumnDefinition(){ Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString(".5*") },
                        },
                        Children =
                        {
                            buttonCancel,
                            buttonSave
                        }
                    },
                }
            };
            gridFooterLarge.SetBinding(IsVisibleProperty, "FinishEdit");
            Grid.SetRow(gridFooterLarge, 2);

            #endregion

            gridMain.Children.Add(stackHeader);
            gridMain.Children.Add(stackContent);
            gridMain.Children.Add(gridFooterLarge);

            Content = gridMain;
        }
    }
}
