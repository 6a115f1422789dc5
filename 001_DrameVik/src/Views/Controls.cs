using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace DrameVik
{
    /// <summary>
    /// Entry with the border and padding settings the calendar search and the survey screens set.
    /// </summary>
    public class EntryKangaroo : Entry
    {
        public Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
        public int CornerRadius { get; set; }
        public Thickness Padding { get; set; }
    }

    /// <summary>
    /// Date and time picker shown while IsOpen. SelectedItem holds the value as the schedule view
    /// models read it: year, month (first three letters of its name), day, hour and minute.
    /// </summary>
    public class DateTimePicker : ContentView
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DateTimePicker), null,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((DateTimePicker)b).Show(n as IList<object>));
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(DateTimePicker), false,
            propertyChanged: (b, o, n) => ((DateTimePicker)b).Content.IsVisible = (bool)n);

        private readonly DatePicker _date = new DatePicker();
        private readonly TimePicker _time = new TimePicker();
        private bool _showing;

        public DateTimePicker()
        {
            Content = new StackLayout { Children = { _date, _time }, IsVisible = false };
            _date.DateSelected += (s, e) => Pick();
            _time.PropertyChanged += (s, e) => { if (e.PropertyName == TimePicker.TimeProperty.PropertyName) Pick(); };
        }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public double ColumnHeaderHeight { get; set; }
        public double PickerHeight { get; set; }
        public string PickerMode { get; set; }

        private void Pick()
        {
            if (_showing)
                return;
            DateTime d = _date.Date + _time.Time;
            SelectedItem = new ObservableCollection<object> { d.Year.ToString(), MonthText(d.Month), d.Day.ToString("00"), d.Hour.ToString("00"), d.Minute.ToString("00") };
        }

        private static string MonthText(int month) => CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month).Substring(0, 3);

        // Puts the view model's value into the pickers; a value that does not read as a date leaves them as they are.
        private void Show(IList<object> value)
        {
            if (value == null || value.Count < 5 || !int.TryParse(value[0]?.ToString(), out int year))
                return;
            int month = 1;
            while (month <= 12 && !string.Equals(MonthText(month), value[1]?.ToString(), StringComparison.OrdinalIgnoreCase))
                month++;
            if (month > 12 || !int.TryParse(value[2]?.ToString(), out int day) || !int.TryParse(value[3]?.ToString(), out int hour) || !int.TryParse(value[4]?.ToString(), out int minute))
                return;
            _showing = true;
            _date.Date = new DateTime(year, month, day);
            _time.Time = new TimeSpan(hour, minute, 0);
            _showing = false;
        }
    }

    /// <summary>
    /// Sort menu: a button with OpenIcon; tapping it shows the other children (the options) and
    /// turns the icon into CloseIcon; tapping again hides them.
    /// </summary>
    public class FloatingMenu : StackLayout
    {
        public static readonly BindableProperty BGColorProperty = BindableProperty.Create(nameof(BGColor), typeof(Color), typeof(FloatingMenu), Color.Default,
            propertyChanged: (b, o, n) => ((FloatingMenu)b).BackgroundColor = (Color)n);
        public static readonly BindableProperty OpenIconProperty = BindableProperty.Create(nameof(OpenIcon), typeof(string), typeof(FloatingMenu), null,
            propertyChanged: (b, o, n) => ((FloatingMenu)b).Show());
        public static readonly BindableProperty CloseIconProperty = BindableProperty.Create(nameof(CloseIcon), typeof(string), typeof(FloatingMenu), null,
            propertyChanged: (b, o, n) => ((FloatingMenu)b).Show());

        private readonly ImageButton _button = new ImageButton { BackgroundColor = Color.Transparent, WidthRequest = 50, HeightRequest = 50 };
        private bool _open;

        public FloatingMenu()
        {
            _button.Clicked += (s, e) =>
            {
                _open = !_open;
                Show();
            };
            ChildAdded += (s, e) => Show();
            Children.Add(_button);
        }

        public Color BGColor { get => (Color)GetValue(BGColorProperty); set => SetValue(BGColorProperty, value); }
        public string OpenIcon { get => (string)GetValue(OpenIconProperty); set => SetValue(OpenIconProperty, value); }
        public string CloseIcon { get => (string)GetValue(CloseIconProperty); set => SetValue(CloseIconProperty, value); }

        private void Show()
        {
            _button.Source = _open ? CloseIcon : OpenIcon;
            foreach (View child in Children)
            {
                if (child != _button)
                    child.IsVisible = _open;
            }
        }
    }

    /// <summary>
    /// Settings the ABC history rows read: the session's date format.
    /// </summary>
    public static class APP_SETTINGS
    {
        public static string DATE_FORMAT => Global.Default.DateFormat;
    }

    /// <summary>
    /// Grid style of the relationships page: the data grid's default colours.
    /// </summary>
    public class DefaultStyle : DataGridStyle
    {
    }

    /// <summary>
    /// Grid style of the customer lists (the "Kangaroo" resource): the data grid's default colours.
    /// </summary>
    public class Kangaroo : DataGridStyle
    {
    }
}

namespace DrameVik.Controls
{
    /// <summary>
    /// The customer and visit map.
    /// </summary>
    public class CustomGalvorioMap : Map
    {
        public void AddPin(Pin pin)
        {
            Pins.Add(pin);
        }
    }

    /// <summary>
    /// Frame with the border and shadow settings the new-customer list's style sets.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
        public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth));
        public static readonly BindableProperty RadiusProperty = Create(nameof(Radius));
        public static readonly BindableProperty ShadowOffSetHeightProperty = Create(nameof(ShadowOffSetHeight));
        public static readonly BindableProperty ShadowOffsetWidthProperty = Create(nameof(ShadowOffsetWidth));
        public static readonly BindableProperty ShadowOpacityProperty = Create(nameof(ShadowOpacity));

        private static BindableProperty Create(string name) => BindableProperty.Create(name, typeof(double), typeof(CustomShadowFrame), 0d);

        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public double Radius { get => (double)GetValue(RadiusProperty); set => SetValue(RadiusProperty, value); }
        public double ShadowOffSetHeight { get => (double)GetValue(ShadowOffSetHeightProperty); set => SetValue(ShadowOffSetHeightProperty, value); }
        public double ShadowOffsetWidth { get => (double)GetValue(ShadowOffsetWidthProperty); set => SetValue(ShadowOffsetWidthProperty, value); }
        public double ShadowOpacity { get => (double)GetValue(ShadowOpacityProperty); set => SetValue(ShadowOpacityProperty, value); }
    }
}

namespace DrameVik.Views.Charts
{
    /// <summary>
    /// A customer type's coverage: its image and description, and the current count against the
    /// target (Color1 to Color4 are the bands of the range).
    /// </summary>
    public class CustomerRange : ContentView
    {
        public static readonly BindableProperty CustomerImageProperty = Create(nameof(CustomerImage), typeof(ImageSource));
        public static readonly BindableProperty CustomerTypeDescriptionProperty = Create(nameof(CustomerTypeDescription), typeof(string));
        public static readonly BindableProperty CurrentValueProperty = Create(nameof(CurrentValue), typeof(double));
        public static readonly BindableProperty MaximunValueProperty = Create(nameof(MaximunValue), typeof(double));
        public static readonly BindableProperty Color1Property = Create(nameof(Color1), typeof(Color));
        public static readonly BindableProperty Color2Property = Create(nameof(Color2), typeof(Color));
        public static readonly BindableProperty Color3Property = Create(nameof(Color3), typeof(Color));
        public static readonly BindableProperty Color4Property = Create(nameof(Color4), typeof(Color));

        private readonly Image _image = new Image { HeightRequest = 40 };
        private readonly Label _text = new Label();

        public CustomerRange()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _image, _text } };
        }

        private static BindableProperty Create(string name, Type type) => BindableProperty.Create(name, type, typeof(CustomerRange), type.IsValueType ? Activator.CreateInstance(type) : null,
            propertyChanged: (b, o, n) => ((CustomerRange)b).Show());

        public ImageSource CustomerImage { get => (ImageSource)GetValue(CustomerImageProperty); set => SetValue(CustomerImageProperty, value); }
        public string CustomerTypeDescription { get => (string)GetValue(CustomerTypeDescriptionProperty); set => SetValue(CustomerTypeDescriptionProperty, value); }
        public double CurrentValue { get => (double)GetValue(CurrentValueProperty); set => SetValue(CurrentValueProperty, value); }
        public double MaximunValue { get => (double)GetValue(MaximunValueProperty); set => SetValue(MaximunValueProperty, value); }
        public Color Color1 { get => (Color)GetValue(Color1Property); set => SetValue(Color1Property, value); }
        public Color Color2 { get => (Color)GetValue(Color2Property); set => SetValue(Color2Property, value); }
        public Color Color3 { get => (Color)GetValue(Color3Property); set => SetValue(Color3Property, value); }
        public Color Color4 { get => (Color)GetValue(Color4Property); set => SetValue(Color4Property, value); }

        // The band of the current value: a quarter of the target each.
        private void Show()
        {
            _image.Source = CustomerImage;
            _text.Text = CustomerTypeDescription + " " + CurrentValue + " / " + MaximunValue;
            double part = MaximunValue > 0 ? CurrentValue / MaximunValue : 0;
            _text.TextColor = part < 0.25 ? Color1 : part < 0.5 ? Color2 : part < 0.75 ? Color3 : Color4;
        }
    }
}

namespace DatePickerCustomView.Renderer
{
    /// <summary>
    /// Date picker of the ABC history rows: a DatePicker whose font size and format the rows set.
    /// </summary>
    public class DatePickerCustomView : DatePicker
    {
        public double FontSizeDatePicker { get => FontSize; set => FontSize = value; }
        public string DateFormat { get => Format; set => Format = value; }
    }
}

namespace DrameVik.Templates
{
    /// <summary>
    /// Item view of the customer detail's option list.
    /// </summary>
    public class OptionTemplate : ContentView
    {
        public double MinWidth { get; set; }

        // The action's icon (its Description is the image file).
        public OptionTemplate()
        {
            var icon = new Image { HeightRequest = 35 };
            icon.SetBinding(Image.SourceProperty, "Description");
            Content = icon;
        }
    }
}

namespace DrameVik.Interfaces
{
    /// <summary>
    /// A page driven by a view model of type T.
    /// </summary>
    public interface IView<T>
    {
        T ViewModel { get; }
    }
}
