/*
 * Shows the details of one account on this page and shrinks its header images as the user scrolls.
 * Each time the page appears, LoadInformationAsync reads the account list, either from
 * ni.service.Account or from KangarooAPIConsume. It then picks the account whose IdAccount matches
 * image1's AutomationId, binds it to stkGeneral and has the CallService build its image into
 * theImage and lblCC. The two base-width fields hold state between scroll events, so each resize
 * is measured from the original widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Services;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventVirtualCallPage : ContentPage
    {
        /// <summary>
        /// A value of -1 means the width has not been captured yet. It is recorded on the first
        /// scroll so that later shrinking does not compound on an already reduced width.
        /// </summary>
        private double baseWidthMyImage = -1;
        private double baseWidthMyImage2 = -1;

        public EventVirtualCallPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, including a return from a pushed page. It is not
            // awaited, so OnAppearing returns before the account is loaded.
            LoadInformationAsync();
        }

        async void LoadInformationAsync()
        {
            eventbtnseccion.BackgroundColor = Color.Transparent;
            Analytics.TrackEvent("EventVirtualCallPage.LoadInformationAsync");
            ServiceResult<List<AccountDTO>> response = new ServiceResult<List<AccountDTO>>();
            // The cached list is used when present; only a null list triggers the API call.
            if (ni.service.Account == null)
            {
                response = await KangarooAPIConsume.ListAccount();
            }
            else
            {
                response.data = ni.service.Account;
            }
            // The AutomationId of image1 is used as the account id. Only the first match is bound.
            var data = response.data.Where(a => a.IdAccount == image1.AutomationId.ToInt());
            if (data.Count() > 0)
            {
                CallService callService = DependencyService.Get<CallService>();
                var acount = data.FirstOrDefault();
                stkGeneral.BindingContext = acount;
                BaseData baseData = new BaseData();
                BaseData_GeneralInfo general = baseData.getGeneralInfo();
                string GeometryImageAccount = acount.FullName().BuildGeometryImageAccount(acount.GeometryImage);
                // The stored value defaults to 2 and is doubled, so by default there is a 4 ms
                // wait before and after InitializeImage.
                int TimesCall = Preferences.Get("TimesCall", 2) * 2;
                await Task.Delay(TimesCall);
                callService.InitializeImage(GeometryImageAccount, general, acount, theImage, lblCC);
                await Task.Delay(TimesCall);
            }
        }

        /// <summary>
        /// Metodo para regresar a la pagina de Detalle de cuentas o Negocios
        /// </summary>
        void BackButton(object sender, EventArgs e)
        {
            Analytics.TrackEvent("EventVirtualCallPage.BackButton");
            // PopAsync is not awaited, so the handler returns before navigation completes.
            Navigation.PopAsync();
        }

        void ScrollView_Scrolled(System.Object sender, Xamarin.Forms.ScrolledEventArgs e)
        {
            var posY = scrolevent.ScrollY;

            // If the image has not been laid out yet, its width is not positive and capture is
            // retried on the next scroll.
            if (baseWidthMyImage <= 0)
                baseWidthMyImage = MyImage.Width;
            var boundsMyImage = baseWidthMyImage;
            //convert your view bounds width to whatever you need, this is pixels
            this.MyImage.IsVisible = true;
            var converterMyImage = new Syncfusion.XForms.Badge.BadgeCountConverter();
            var newWidthMyImage = converterMyImage.Convert(boundsMyImage, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture);
            var strMyImage = newWidthMyImage.ToString();
            // The converter's result is turned into a string and parsed back to a double before
            // the scroll offset is subtracted.
            MyImage.WidthRequest = strMyImage.ToDouble() - posY;

            if (baseWidthMyImage2 <= 0)
                baseWidthMyImage2 = MyImage2.Width;
            var boundsMyImage2 = baseWidthMyImage2;
            //convert your view bounds width to whatever you need, this is pixels
            MyImage2.IsVisible = true;
            var converterMyImage2 = new Syncfusion.XForms.Badge.BadgeCountConverter();
            var newWidthMyImage2 = converterMyImage2.Convert(boundsMyImage2, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture);
            var strMyImage2 = newWidthMyImage2.ToString();
            MyImage2.WidthRequest = strMyImage2.ToDouble() - posY;

            // At ScrollY 20 the image becomes 40 by 40.
            theImage.WidthRequest = 60 - posY;
            theImage.HeightRequest = 60 - posY;
        }

        async void HomeButton(object sender, EventArgs e)
        {
            // A new AccountsPage is pushed onto the stack instead of popping back to an existing
            // one.
            await Navigation.PushAsync(new AccountsPage());
        }

    }
}
