/*
 * Binding converter that wraps a chart legend item's data point in a one-element collection for
 * use as an items source.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;

namespace DrameVik.Views.Charts
{
    public class IndexToItemSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through unchanged.
            if (value == null)
            {
                return value;
            }

            // Any non-null value must be a ChartLegendItem; otherwise the as cast yields null and
            // reading DataPoint throws.
            return new ObservableCollection<object>
            {
                (value as ChartLegendItem).DataPoint
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
