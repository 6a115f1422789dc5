/*
 * Builds chart data for coverage by customer type, following the same pattern as
 * MultipleSeriesCoberturaViewModel. The constructor resolves the statistic repository from the
 * app's Ninject kernel and reads the customer coverage rows once. It fills Data1 with each type's
 * customer count and Data2 with the customers seen, both keyed by CustomerType. Data gets four
 * fixed entries, and a Syncfusion column series is set up bound to "Data" with Cliente on the X
 * axis and Visitas on the Y axis. Everything runs during construction, so the App and its Kernel
 * must exist first.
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
    public class MultipleSeriesViewModel
    {
        private readonly IDefaultRepository _defaultRepository;
        private readonly IStatisctisRepository _statisctisRepository;
        private readonly ICustomerRepository _customerRepository;

        public ObservableCollection<Person> Data {get; set;}
        public ObservableCollection<Person> Data1 { get; set; }

        public ObservableCollection<Person> Data2 { get; set; }
        public ObservableCollection<Person> Data3 { get; set; }

        public ObservableCollection<Person> Data4 { get; set; }
        public MultipleSeriesViewModel BindingContext { get; set; }
        public ObservableCollection<MultipleSeriesModel> MultipleSeriesData { get; set; }
        public MultipleSeriesViewModel()
        {

            // Uses the concrete RealmStatisticRepository type, so a different
            // IStatisctisRepository binding in the kernel would not be used here.
            _statisctisRepository = ((App)Application.Current).Kernel.Get<RealmStatisticRepository>();

            // GetCoberturaClienteData supplies rows per customer type, unlike the per-category
            // call in the coverage view model.
            List<CoberturaClientes> CarPartsList = _statisctisRepository.GetCoberturaClienteData();

            this.MultipleSeriesData = new ObservableCollection<MultipleSeriesModel>();
            
            this.Data2 = new ObservableCollection<Person>();
            this.Data1 = new ObservableCollection<Person>();



            foreach (CoberturaClientes item in CarPartsList)
            {
                // Data1 and Data2 are filled in lockstep, one entry per row, so matching positions
                // describe the same customer type. With no rows, both stay empty.
                Data1.Add(new Person { Cliente = item.CustomerType, Visitas = item.NoClientes.Value });
                Data2.Add(new Person { Cliente = item.CustomerType, Visitas = item.NoClientesVistos.Value });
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
            // The binding names the property "Data", and the X and Y paths name Person members, so
            // renaming either breaks the series without a compile error.
            series3.SetBinding(Syncfusion.SfChart.XForms.ChartSeries.ItemsSourceProperty, "Data");
            series3.Label = "Visitas";
            series3.XBindingPath = "Cliente";
            series3.YBindingPath = "Visitas";
            series3.DataMarker = new Syncfusion.SfChart.XForms.ChartDataMarker();
            series3.EnableTooltip = true;
            Chart.Series.Add(series3);


        }


        /// <summary>
        /// Row type for every collection here: Cliente labels the X axis and Visitas is the Y
        /// value.
        /// </summary>
        public class Person
        {
            public string Cliente {get; set;}

            public double Visitas { get; set; }
        }


        public class ChartData
        {
            public string Cliente { get; set; }
            public double Visitas { get; set; }
        }


        }
}
