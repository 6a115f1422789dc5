/*
 * Builds chart data for coverage by category. The constructor gets the statistic repository from
 * the app's Ninject kernel, reads the per-category rows once, and copies them into two parallel
 * collections. Data3 holds each category's customer count and Data4 its count of customers seen.
 * Data holds four fixed entries, and the constructor also configures a Syncfusion column series
 * bound to a "Data" property. All loading happens in the constructor, so Application.Current must
 * already be the App with its Kernel ready, and later repository changes are not reflected.
 */
using DrameVik.Behaviors;
using DrameVik.Models;
using DrameVik.Repositories;
using Ninject;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace DrameVik.ViewModels.Charts
{
    public class MultipleSeriesCoberturaViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private readonly IStatisctisRepository _statisctisRepository;
        private readonly ICustomerRepository _customerRepository;

        public ObservableCollection<Person> Data { get; set; }
        public ObservableCollection<Person> Data3 { get; set; }

        public ObservableCollection<Person> Data4 { get; set; }
        public MultipleSeriesViewModel BindingContext { get; set; }
        public ObservableCollection<MultipleSeriesModel> MultipleSeriesData { get; set; }

        public MultipleSeriesCoberturaViewModel()
        {

            // Resolves the concrete RealmStatisticRepository type from the kernel, not an
            // interface binding.
            _statisctisRepository = ((App)Application.Current).Kernel.Get<RealmStatisticRepository>();


            List<CoberturaByCategoria> CarPartsList = _statisctisRepository.GetCoberturaByCategoriaData();

            this.MultipleSeriesData = new ObservableCollection<MultipleSeriesModel>();

            this.Data3 = new ObservableCollection<Person>();
            this.Data4 = new ObservableCollection<Person>();


            foreach (CoberturaByCategoria item in CarPartsList)
            {
                // Data3 and Data4 get one entry per row in the same order, so index i in both
                // refers to the same category. An empty result leaves both collections empty.
                Data3.Add(new Person { Cliente = item.Category, Visitas = item.NoClientes.Value });
                Data4.Add(new Person { Cliente = item.Category, Visitas = item.NoClientesVistos.Value });
            }


            Syncfusion.SfChart.XForms.SfChart Chart = new Syncfusion.SfChart.XForms.SfChart();
            Chart.Title.Text = "Chart";
            Chart.Legend = new Syncfusion.SfChart.XForms.ChartLegend();

            this.Data = new ObservableCollection<Person>()
            {
                new Person() { Cliente = "M", Visitas = 3},
                new Person() { Cliente = "F", Visitas = 4 },
                new Person() { Cliente = "C", Visitas = 6},
                new Person() { Cliente = "H", Visitas = 9}
            };

            Syncfusion.SfChart.XForms.ColumnSeries series3 = new Syncfusion.SfChart.XForms.ColumnSeries();
            // The "Data" path is resolved against the series' binding context, not against this
            // object directly.
            series3.SetBinding(Syncfusion.SfChart.XForms.ChartSeries.ItemsSourceProperty, "Data");
            series3.Label = "Visitas";
            series3.XBindingPath = "Cliente";
            series3.YBindingPath = "Visitas";
            series3.DataMarker = new Syncfusion.SfChart.XForms.ChartDataMarker();
            series3.EnableTooltip = true;
            Chart.Series.Add(series3);


        }


        /// <summary>
        /// Row type for the chart collections: Cliente is the axis label and Visitas the plotted
        /// value, matching the series' X and Y paths.
        /// </summary>
        public class Person
        {
            public string Cliente { get; set; }

            public double Visitas { get; set; }
        }


        public class ChartData
        {
            public string Cliente { get; set; }
            public double Visitas { get; set; }
        }


    }
}
