/*
 * Routing effect that finds its platform implementation through a fixed effect id string.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik
{
    public class NoShiftEffect : RoutingEffect
    {
        public NoShiftEffect() : base("MyCompany.NoShiftEffect")

        {

        }

    }


}
