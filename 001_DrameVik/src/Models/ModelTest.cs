/*
 * Pairs a month label with a numeric target, both set through the constructor.
 */
namespace DrameVik.Models
{
    public class ModelTest
    {
        public string Month { get; set; }
        public double Target { get; set; }
        public ModelTest(string xValue, double yValue)
        {
            Month = xValue;
            Target = yValue;
        }
    }
}
