/*
 * Constructing this class creates a Syncfusion chart and does not keep it.
 */
namespace DrameVik.Views.Charts
{
    internal class SfChart
    {
        public SfChart(){
           new Syncfusion.SfChart.XForms.SfChart();
        }
    }
}
