/*
 * Builds the customer-address editor in code and sets it as the view's Content: a title, a "Sin
 * Dirección" switch, an add button, an edit grid of pickers and entries, and a swipeable address
 * list. Nearly every control gets its values from bindings to BindingContext property paths, and
 * the pickers, entries and switches bind two-way so user edits flow back. FieldLabel, FieldPicker
 * and FieldEntry place each control in column 0 or 1 of a given row. GetStyle and GetColor read
 * application resources, so those keys must exist before InitializeComponent runs.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;

using Ninject;


using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerAddressEdit : ContentView
    {

        /// <summary>
        /// Row 0 is star-sized and holds the search box. Rows 1 to 13 are auto-sized, one per
        /// field, with the buttons on row 13. A new field needs a new row definition.
        /// </summary>
        void InitializeComponent()
        {
            var layout = new StackLayout();

            lblTitle = new Label
            {
                Text = "",
                FontSize = 21,
                FontAttributes = FontAttributes.Bold,
                TextColor = GetColor("KangarooColor2")
            };
            layout.Children.Add(lblTitle);

            var noAddressGrid = new Grid();
            noAddressGrid.SetBinding(VisualElement.IsVisibleProperty, "SinDirVisible");
            noAddressGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            noAddressGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            noAddressGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            noAddressGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            SinDir = FieldLabel("Sin Dirección", 0);
            noAddressGrid.Children.Add(SinDir);

            switchSindir = new Switch { OnColor = GetColor("AccentColor") };
            Grid.SetRow(switchSindir, 0);
            Grid.SetColumn(switchSindir, 1);
            switchSindir.SetBinding(Switch.IsToggledProperty, "SinDireccion", BindingMode.TwoWay);
            noAddressGrid.Children.Add(switchSindir);
            layout.Children.Add(noAddressGrid);

            var addButton = new SfButton
            {
                Text = "Agregar",
                HorizontalOptions = LayoutOptions.Center,
                Style = GetStyle("AddButton")
            };
            addButton.SetBinding(VisualElement.IsVisibleProperty, "AllowAdd");
            addButton.SetBinding(SfButton.CommandProperty, "AddAddress");
            addButton.Clicked += Button_Clicked;
            layout.Children.Add(addButton);

            var editLayout = new StackLayout();
            editLayout.SetBinding(VisualElement.IsVisibleProperty, "BeginEditAddress");

            var editGrid = new Grid { RowSpacing = 10, ColumnSpacing = 5 };
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.5, GridUnitType.Star) });
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.5, GridUnitType.Star) });
            editGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            for (int row = 1; row <= 13; row++)
                editGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var searchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(searchLayout, 0);
            Grid.SetColumnSpan(searchLayout, 2);
            Grid.SetRow(searchLayout, 0);

            autoComplete = new Syncfusion.SfAutoComplete.XForms.SfAutoComplete
            {
                DisplayMemberPath = "Description",
                Watermark = "¿Cp ,Colonia?",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                SuggestionMode = Syncfusion.SfAutoComplete.XForms.SuggestionMode.Custom,
                NoResultsFoundText = "No se encontraron resultados"
            };
            autoComplete.SetBinding(Syncfusion.SfAutoComplete.XForms.SfAutoComplete.DataSourceProperty, "CpZoneCollecion");
            searchLayout.Children.Add(autoComplete);
            editGrid.Children.Add(searchLayout);

            state = FieldLabel("Estado", 1);
            editGrid.Children.Add(state);
            adpicker1 = FieldPicker("StateCollection", "SelectedState", 1);
            editGrid.Children.Add(adpicker1);

            city = FieldLabel("Ciudad", 2);
            editGrid.Children.Add(city);
            adpicker2 = FieldPicker("CityCollection", "SelectedCity", 2);
            editGrid.Children.Add(adpicker2);

            muni = FieldLabel("Municipio/Alcaldia", 3);
            editGrid.Children.Add(muni);
            adpicker3 = FieldPicker("MunicipalityCollection", "SelectedMunicipality", 3);
            editGrid.Children.Add(adpicker3);

            zone = FieldLabel("Colonia", 4);
            editGrid.Children.Add(zone);
            adpicker4 = FieldPicker("ColonyCollection", "SelectedColony", 4);
            editGrid.Children.Add(adpicker4);

            cp = FieldLabel("CP", 5);
            editGrid.Children.Add(cp);
            adpicker5 = FieldPicker("CpCollecion", "SelectedCP", 5);
            editGrid.Children.Add(adpicker5);

            bcrk = FieldLabel("Brick", 6);
            editGrid.Children.Add(bcrk);
            adpicker6 = FieldPicker("BrickCollecion", "SelectedBrick", 6);
            editGrid.Children.Add(adpicker6);

            strt = FieldLabel("Calle", 7);
            editGrid.Children.Add(strt);
            adtxt1 = FieldEntry("AddressLine1", 7);
            adtxt1.MaxLength = 199;
            editGrid.Children.Add(adtxt1);

            numext = FieldLabel("Número Ext.", 8);
            editGrid.Children.Add(numext);
            adtxt2 = FieldEntry("AddressLine2", 8);
            adtxt2.MaxLength = 50;
            editGrid.Children.Add(adtxt2);

            numint = FieldLabel("Número Int.", 9);
            editGrid.Children.Add(numint);
            adtxt3 = FieldEntry("AddressLine3", 9);
            adtxt3.MaxLength = 50;
            editGrid.Children.Add(adtxt3);

            refe = FieldLabel("Referencia", 10);
            editGrid.Children.Add(refe);
            adtxt4 = FieldEntry("AddressReference", 10);
            editGrid.Children.Add(adtxt4);

            addtype = FieldLabel("Tipo Dirección", 11);
            editGrid.Children.Add(addtype);
            adpicker7 = FieldPicker("AddressTypeCollection", "SelectedAddressType", 11);
            editGrid.Children.Add(adpicker7);

            isprin = FieldLabel("¿Es principal?", 12);
            editGrid.Children.Add(isprin);
            switchprin = new Switch { OnColor = GetColor("AccentColor") };
            Grid.SetRow(switchprin, 12);
            Grid.SetColumn(switchprin, 1);
            switchprin.SetBinding(Switch.IsToggledProperty, "PrincipalAddress", BindingMode.TwoWay);
            editGrid.Children.Add(switchprin);

            var buttonsLayout = new StackLayout
            {
                Spacing = 8,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(buttonsLayout, 13);
            Grid.SetColumn(buttonsLayout, 0);
            Grid.SetColumnSpan(buttonsLayout, 2);

            var cancelButton = new SfButton
            {
                Text = "Cancelar",
                HorizontalOptions = LayoutOptions.Center,
                Style = GetStyle("CancelButton")
            };
            cancelButton.Clicked += AddressCancelHandle_Clicked;
            cancelButton.SetBinding(SfButton.CommandProperty, "CancelAddress");
            buttonsLayout.Children.Add(cancelButton);

            var saveButton = new SfButton
            {
                Text = "Guardar",
                HorizontalOptions = LayoutOptions.Center,
                Style = GetStyle("SaveBotton")
            };
            saveButton.Clicked += AddressHandle_Clicked;
            saveButton.SetBinding(SfButton.CommandProperty, "SaveAddress");
            buttonsLayout.Children.Add(saveButton);

            editGrid.Children.Add(buttonsLayout);
            editLayout.Children.Add(editGrid);
            layout.Children.Add(editLayout);

            lstAddress = new SfListView
            {
                MinimumHeightRequest = 30,
                ItemSize = 75,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Single,
                SelectionGesture = Syncfusion.ListView.XForms.TouchGesture.DoubleTap,
                AllowSwiping = true,
                SwipeOffset = OnPhoneOrTablet(30, 120),
                SwipeThreshold = OnPhoneOrTablet(20, 30)
            };
            lstAddress.SetBinding(SfListView.ItemsSourceProperty, "AddressCollection");
            lstAddress.SetBinding(VisualElement.HeightRequestProperty, "heightAddres");
            lstAddress.SetBinding(SfListView.SelectedItemProperty, "SelectedAddressItem");
            lstAddress.SelectionChanged += ListViewAddress_SelectionChanged;
            lstAddress.SwipeEnded += ListViewAddress_SwipeEnded;
            lstAddress.SwipeStarted += ListViewAddress_SwipeStarted;

            lstAddress.ItemTemplate = CreateAddressItemTemplate();
            RightSwipeTemplate2 = CreateRightSwipeTemplate();
            lstAddress.RightSwipeTemplate = RightSwipeTemplate2;
            layout.Children.Add(lstAddress);

            Content = layout;
        }

        Label FieldLabel(string text, int row)
        {
            // Labels always go in column 0, top-aligned so they stay level with a taller control
            // in column 1.
            var label = new Label { Text = text };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            label.Style = GetStyle("labelCustomerField");
            label.VerticalOptions = LayoutOptions.Start;
            return label;
        }

        KPickerBorderless FieldPicker(string itemsSource, string selectedItem, int row)
        {
            // Title is shown until an item is selected.
            var picker = new KPickerBorderless { Title = "Seleccione" };
            picker.SetBinding(Picker.ItemsSourceProperty, itemsSource);
            Grid.SetRow(picker, row);
            Grid.SetColumn(picker, 1);
            // Each item is displayed through its Description property.
            picker.ItemDisplayBinding = new Binding("Description");
            picker.SetBinding(Picker.SelectedItemProperty, selectedItem, BindingMode.TwoWay);
            picker.WidthRequest = 100;
            return picker;
        }

        /// <summary>
        /// The text parameter is a binding path, not displayed text.
        /// </summary>
        KEntry FieldEntry(string text, int row)
        {
            var entry = new KEntry { Placeholder = "---" };
            Grid.SetRow(entry, row);
            Grid.SetColumn(entry, 1);
            entry.VerticalOptions = LayoutOptions.Start;
            entry.Style = GetStyle("entryCustomerField");
            entry.WidthRequest = 100;
            // Two-way, so typing writes straight back to the bound property.
            entry.SetBinding(Entry.TextProperty, text, BindingMode.TwoWay);
            return entry;
        }

        static Style GetStyle(string key)
        {
            // Throws if the resource key is missing or holds a value of another type.
            return (Style)Application.Current.Resources[key];
        }

        static Color GetColor(string key)
        {
            // Throws like GetStyle if the key is missing or holds a value of another type.
            return (Color)Application.Current.Resources[key];
        }

        /// <summary>
        /// An Android phone gets the first argument, for example a SwipeOffset of 30 and a
        /// SwipeThreshold of 20, and an iOS phone or tablet gets the second, 120 and 30.
        /// </summary>
        static double OnPhoneOrTablet(double android, double ios)
        {
            // Idioms other than phone or tablet, and platforms other than Android and iOS, get 0.
            // That gives a zero swipe offset and threshold.
            if (Device.Idiom != TargetIdiom.Phone && Device.Idiom != TargetIdiom.Tablet)
                return 0;

            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return ios;
                default:
                    return 0;
            }
        }




    }
}
