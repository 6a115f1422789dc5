/*
 * A chart point that pairs a text category in XValue with a numeric value in YValue. Both are set
 * by the constructor and can be changed later.
 */
using Xamarin.Forms;

namespace DrameVik.ViewModels.Charts
{
    public class MultipleSeriesCoberturaModel
    {
        public MultipleSeriesCoberturaModel(string Rubro, double Visitas)
        {
            this.XValue = Rubro;
            this.YValue = Visitas;

        }

        public string XValue { get; set; }

        public double YValue { get; set; }


    }
}
