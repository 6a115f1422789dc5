/*
 * Empty Picker subclass adding no members or behavior of its own.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class KPicker : Picker
    {


        public KPicker()
        {


        }


       
        
    }
}
