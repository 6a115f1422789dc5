/*
 * DatePicker subclass with a Placeholder string stored as a plain auto-property, plus a bindable
 * property registered under that name.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik
{
    public class KDatePicker : DatePicker
    {
        public static readonly BindableProperty EnterTextProperty =

        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(KDatePicker), null);

        public KDatePicker()
        {
        }

        public string Placeholder
        {
            get;

            set;

        }
    }
}
