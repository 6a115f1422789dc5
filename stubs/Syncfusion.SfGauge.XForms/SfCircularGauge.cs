// Stand-in for the Syncfusion circular gauge (assembly Syncfusion.SfGauge.XForms) of the dashboard: it keeps its
// scales, their range pointers with their values, and the annotations laid over it. Drawing is left to the host.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfGauge.XForms
{
    public enum RangeCap
    {
        Both
    }

    public class SfCircularGauge : View
    {
        public double CircularCoefficient { get; set; }
        public IList<GaugeAnnotation> Annotations { get; } = new List<GaugeAnnotation>();
        public IList<Scale> Scales { get; } = new List<Scale>();
    }

    public class GaugeAnnotation
    {
        public LayoutAlignment HorizontalAlignment { get; set; }
        public LayoutAlignment VerticalAlignment { get; set; }
        public View View { get; set; }
    }

    public class Scale
    {
        public bool ShowLabels { get; set; }
        public bool ShowTicks { get; set; }
        public double RimThickness { get; set; }
        public double RadiusFactor { get; set; }
        public Color RimColor { get; set; }
        public double StartAngle { get; set; }
        public double SweepAngle { get; set; }
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public double Interval { get; set; }
        public IList<RangePointer> Pointers { get; } = new List<RangePointer>();
    }

    public class RangePointer
    {
        public double Value { get; set; }
        public double Offset { get; set; }
        public double Thickness { get; set; }
        public RangeCap RangeCap { get; set; }
        public Color Color { get; set; }
        public bool EnableAnimation { get; set; }
        public double AnimationDuration { get; set; }
    }
}
