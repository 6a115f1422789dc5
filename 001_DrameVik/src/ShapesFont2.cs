/*
 * Adds a single Private Use Area character, named Back.
 */
namespace DrameVik
{
    public class ShapesFont2
    {
        public const string Back = "\uF102";
    }
       
}
