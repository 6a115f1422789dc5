using System;
using System.Globalization;
using System.IO;
using DrameVik.Models;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;

namespace DrameVik
{
    /// <summary>
    /// Negates a bool: the image list shows while no image is being edited.
    /// </summary>
    public class BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// Background of a customer or visit row from its ActiveMode: 1 a pending to-do, 2 a check-in,
    /// 3 both; 0 leaves the row plain.
    /// </summary>
    public class CustomerCellConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as int?)
            {
                case 1: return Color.FromHex("#FFF4D6");
                case 2: return Color.FromHex("#E3F7D4");
                case 3: return Color.FromHex("#FDE3C8");
                default: return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Colour of a visit's status badge, in the order and colours of the visit list's badges.
    /// </summary>
    public class ConverterHistoryEvent : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var e = value as EventModel;
            if (e == null)
                return Color.Transparent;
            if (e.NVisEvent)
                return Resource("KangarooColor3");
            if (e.RegisteredEvent)
                return Resource("KangarooColor0");
            if (e.ClosedEvent)
                return Resource("KangarooBaseColor1");
            if (e.PendientReprogramEvent)
                return Resource("KangarooBaseColor2");
            if (e.VirtuCallFinishedEvent)
                return Resource("KangarooColor9");
            if (e.VirtualCallEvent)
                return Color.Black;
            if (e.ProgressEvent)
                return Resource("KangarooColor4");
            if (e.PendientEvent)
                return Resource("KangarooColor2");
            return Color.Transparent;
        }

        private static object Resource(string key) => Application.Current.Resources[key];

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing; // EventVirtualCallPage binds it TwoWay: nothing goes back to SelectedItem.
    }

    /// <summary>
    /// Background of a customer parameter picker: grey while the field is disabled.
    /// </summary>
    public class CustomerParameterValidationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b && !b ? Color.LightGray : Color.Transparent;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A date as text in the session's date format; no date gives an empty text.
    /// </summary>
    public class KangarooDateFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTimeOffset offset)
                value = offset.LocalDateTime;
            return value is DateTime d ? d.ToString(Global.Default.DateFormat) : "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class DateTimeToStringConverter : KangarooDateFormatConverter
    {
    }

    /// <summary>
    /// True while a message is unread (no ReadDate): shows the unread mark.
    /// </summary>
    public class MessageReadConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Image bytes (a visit photo) as an image source.
    /// </summary>
    public class MyByteToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bytes = value as byte[];
            return bytes == null ? null : ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A customer's or visit's name in the order the session's CustomerNameType chooses
    /// (its NameDescription0 to NameDescription4), as the visit list shows it.
    /// </summary>
    public class NameToFullNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.GetType().GetProperty("NameDescription" + Global.Default.Sesion.CustomerNameType)?.GetValue(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class NameToFullNameConverter3 : NameToFullNameConverter
    {
    }

    /// <summary>
    /// A numeric item field as the double a numeric box shows, and back to the field's type.
    /// </summary>
    public class ObjectDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null ? 0d : System.Convert.ToDouble(value, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return value == null ? null : System.Convert.ChangeType(value, type, culture);
        }
    }

    /// <summary>
    /// The week-view rule (a number) as the schedule's view.
    /// </summary>
    public class WeekViewCalendarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (ScheduleView)System.Convert.ToInt32(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (int)(ScheduleView)value;
    }

    /// <summary>
    /// True when the text has something in it.
    /// </summary>
    public class stringtobool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrWhiteSpace(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
