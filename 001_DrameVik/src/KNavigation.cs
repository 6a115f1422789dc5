/*
 * NavigationPage subclass that only passes the given root page to the base constructor.
 */
using Xamarin.Forms;

namespace DrameVik
{
   public class KNavigation:NavigationPage
    {
        public KNavigation(Page p):base(p)
        {
        }
    }
}
