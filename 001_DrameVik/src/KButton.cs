/*
 * Empty Button subclass giving the namespace its own button type.
 */
namespace DrameVik
{
   public class KButton:Xamarin.Forms.Button
    {
        public KButton()
        {
        }
    }
}
