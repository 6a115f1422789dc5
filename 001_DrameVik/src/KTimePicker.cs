/*
 * TimePicker subclass with a Placeholder string held as a plain auto-property, beside a bindable
 * property registered under that name.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class KTimePicker : TimePicker

    {

        public static readonly BindableProperty EnterTextProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(KTimePicker), null);

        public KTimePicker()
        {
        }

        public string Placeholder
        {
            get;
            set;
        }
    }
}
