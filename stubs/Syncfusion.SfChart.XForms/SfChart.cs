// Stand-in for the Syncfusion chart (assembly Syncfusion.SfChart.XForms) of the statistics views: a chart keeps
// its title, axes, legend and series; each series keeps its items and the paths of its X and Y values, and takes
// the chart's binding context. Drawing is left to the host.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// This stub offers only Custom, where Syncfusion's palette enum also has built-in palettes.
    /// </summary>
    public enum ChartColorPalette
    {
        Custom
    }

    public class SfChart : View
    {
        public SfChart()
        {
            Series.CollectionChanged += (sender, e) =>
            {
                foreach (ChartSeries series in e.NewItems ?? new ChartSeries[0])
                {
                    SetInheritedBindingContext(series, BindingContext);
                }
            };
        }

        public ChartTitle Title { get; set; } = new ChartTitle();
        public ChartLegend Legend { get; set; }
        public ChartAxis PrimaryAxis { get; set; }
        public ChartAxis SecondaryAxis { get; set; }
        public ChartSeriesCollection Series { get; } = new ChartSeriesCollection();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var series in Series)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }
    }

    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public string Label { get; set; }
        public Color Color { get; set; }
        public bool EnableTooltip { get; set; }
        public ChartDataMarker DataMarker { get; set; }
    }

    public class ColumnSeries : ChartSeries
    {
    }

    public class LineSeries : ChartSeries
    {
    }

    public class StackingColumnSeries : ChartSeries
    {
        public ChartColorModel ColorModel { get; set; }
    }

    public class ChartColorModel
    {
        public ChartColorPalette Palette { get; set; }
        public ChartColorCollection CustomBrushes { get; set; }
    }

    public class ChartColorCollection : List<Color>
    {
    }

    public class ChartTitle
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// This stub's legend carries no settings, where Syncfusion's legend has its own, such as
    /// visibility and dock position.
    /// </summary>
    public class ChartLegend
    {
    }

    public class ChartLegendItem
    {
        public object DataPoint { get; set; }
    }

    public class ChartDataMarker
    {
    }

    public abstract class ChartAxis
    {
        public ChartAxisTitle Title { get; set; }
    }

    public class CategoryAxis : ChartAxis
    {
    }

    public class NumericalAxis : ChartAxis
    {
    }

    public class ChartAxisTitle
    {
        public string Text { get; set; }
        public Font Font { get; set; }
    }
}
