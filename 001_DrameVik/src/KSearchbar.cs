/*
 * Empty SearchBar subclass adding no members or behavior of its own.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik
{
    public class KSearchbar : SearchBar
    {
        public KSearchbar()
        {
        }
    }
}
