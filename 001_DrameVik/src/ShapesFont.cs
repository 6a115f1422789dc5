/*
 * Maps names to single characters from the Unicode Private Use Area, U+E000 to U+F8FF, which
 * appear as icons only when drawn with a font that defines those code points.
 */
namespace DrameVik
{
    public class ShapesFont
    {
        /// <summary>
        /// Location and Locations share one character, as do Service and Sync, and Email and
        /// Messages2, while Sinc uses a different code point from Sync.
        /// </summary>
        public const string Location = "\uF1BB";
        public const string Events = "\uF1F3";
        public const string Customers = "\uF264";
        public const string Samples = "\uF121";
        public const string Validation = "\uF1A8";

        public const string ExtraActivity = "\uF1B9";
        public const string Stadistics = "\uF23F";
        public const string Sinc = "\uF134";
        public const string Messages = "\uF224";
        public const string Support = "\uF261";
        public const string Password = "\uF1AA";
        public const string Territory1 = "\uF25E";
        public const string Service = "\uF133";
        public const string Territory2 = "\uF199";
        public const string Email = "\uF1E3";
        public const string Sync = "\uF133";
        public const string Locations = "\uF1BB";
        public const string Planner = "\uF12B";
        public const string NewCustomer = "\uF101";
        public const string Messages2 = "\uF1E3";
        public const string SearchEnter = "\uF209";
        public const string SearchCancel = "\uF15D";
    }
       
}
