/*
 * Row shapes for chart points and a table. There is a point with a period, a market and two
 * values, a per-market single value, and a per-product row of Ms, Growth, Rx and Evolution
 * figures. Each constructor only copies its arguments into public properties, and those properties
 * stay settable afterwards.
 */
using DrameVik.Services;
using DrameVik.Services.Enum;
using Syncfusion.SfDataGrid.XForms;

namespace DrameVik.Models
{
    public class EventRxCharts
    {
        public EventRxCharts(string period, string market, double value, double value2)
        {
            this.Period = period;
            this.Market = market;
            this.Value = value;
            this.Value2 = value2;
        }
        public string Period { get; set; }
        public string Market { get; set; }
        public double Value { get; set; }
        public double Value2 { get; set; }
    }

    public class EventRxChartsMarkets
    {
        public EventRxChartsMarkets(string market, double value)
        {
            this.Market = market;
            this.Value = value;
        }
        public string Market { get; set; }
        public double Value { get; set; }
    }

    public class EventRxTable
    {
        /// <summary>
        /// All four numbers are double, so the argument order is the only guard: passing growth
        /// where ms is expected compiles and silently swaps the two columns.
        /// </summary>
        public EventRxTable(string product, string market, double ms, double growth, double rx, double evolution)
        {
            this.Product = product;
            this.Market = market;
            this.Ms = ms;
            this.Growth = growth;
            this.Rx = rx;
            this.Evolution = evolution;
        }

        public string Product { get; set; }
        public string Market { get; set; }
        public double Ms { get; set; }
        public double Growth { get; set; }
        public double Rx { get; set; }
        public double Evolution { get; set; }
    }

}
