/*
 * Empty Entry subclass, separate from KEntry, adding no behavior of its own.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class KLoginEntry : Entry
    {
        public KLoginEntry()
        {
        }
    }
}
