/*
 * Empty Entry subclass providing a distinct entry type for this namespace.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class KEntry : Entry
    {


        public KEntry()
        {


        }


        
    }
}
