/*
 * Builds the data for a doughnut chart with one slice per customer type. The constructor resolves
 * the repositories from the app's kernel and reads the coverage figures and the customer types. It
 * then adds one MultipleCircleModel per type, carrying the type's name, its coverage value and an
 * image URL. The collection is filled once, in the constructor.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Ninject;
using Xamarin.Forms;
using DrameVik.Repositories;
using DrameVik.Models;

namespace DrameVik.ViewModels.Charts
{
    public class MultipleCircleViewModel :  BaseVm
    {
        #region ATTRIBUTES
       
        private readonly IDefaultRepository _defaultRepository;
        private readonly IStatisctisRepository _statisctisRepository;
        private readonly ICustomerRepository _customerRepository;
        #endregion

        #region PROPERTIES
        public ObservableCollection<MultipleCircleModel> DoughnutSeriesData { get; set; }
        #endregion

        #region CONSTRUCTOR
        public MultipleCircleViewModel()
        {
            // The image URL prefix is formatted from the session's service and sales force ID, and
            // each type's Image is appended to it.
            string KModIcon = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);
            _defaultRepository = ((App)Application.Current).Kernel.Get<RealmDefaultRepository>();
            _statisctisRepository = ((App)Application.Current).Kernel.Get<RealmStatisticRepository>();
            _customerRepository = ((App)Application.Current).Kernel.Get<RealCustomerRepository>();

            var coverageList = _statisctisRepository.GetCoverageData();
            var customerTypeList = _customerRepository.GetCustomerTypes();

            DoughnutSeriesData = new ObservableCollection<MultipleCircleModel>();

            foreach (var item in customerTypeList)
            {
                double y = 0;

                if(coverageList != null)
                {
                    // SingleOrDefault throws when two coverage entries share a customer type. A
                    // type with no entry, or a null coverage list, keeps y at 0.
                    StatiscticEntryModel ts = coverageList.Where(s => s.CustomerType == item.CustomerType).SingleOrDefault();
                    if(ts != null)
                    {
                        y = Extend.ToDoubleOrZero(ts.CoverageCustom).Value;
                    }
                }

                DoughnutSeriesData.Add(new MultipleCircleModel(item.Name, y, KModIcon + item.Image));
            }
        }

        #endregion
    }



    /// <summary>
    /// One chart slice: XValue is the label, YValue the slice size and Image the icon URL.
    /// </summary>
    public class MultipleCircleModel
    {
        public string XValue { get; set; }
        public double YValue { get; set; }
        public string Image { get; set; }

        public MultipleCircleModel(string xValue, double yValue, string image)
        {
            this.XValue = xValue;
            this.YValue = yValue;
            this.Image = image;
        }
    }
}
