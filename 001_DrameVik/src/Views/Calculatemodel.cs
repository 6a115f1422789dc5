/*
 * Plain data holder with three string properties, a bool and two nullable decimals, and no
 * behavior.
 */
namespace DrameVik.Views
{
    public class Calculatemodel
    {

        public string data1 { get; set; }
        public string sign { get; set; }
        public string data2 { get; set; }
        public bool value { get; set; }
        /// <summary>
        /// Nullable, so these stay null rather than zero until set.
        /// </summary>
        public decimal? aux1 { get; set; }
        public decimal? aux2 { get; set; }
    }
}
