/*
 * Empty Picker subclass, a type distinct from KPicker, with no members.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class KPickerBorderless : Picker
    {

        public KPickerBorderless()
        {

        }

    }
}
