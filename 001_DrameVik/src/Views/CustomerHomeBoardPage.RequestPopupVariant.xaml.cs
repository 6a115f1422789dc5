/*
 * Configures a page whose popup layout shows a two-button "Solicitar" prompt, opened by tapping
 * the layout, with a bold centered "Nuevo Cliente" label as its content. The Popup handler removes
 * the tap handler when the popup reports the open state and adds it back for any other state, so
 * taps are not handled while it is open. The view model comes from KeyValueMemory, not from the
 * page.
 */
using Acr.UserDialogs;
using DrameVik.Constants;
using DrameVik.Helpers;
using DrameVik.Model;
using DrameVik.Utils;
using DrameVik.ViewModels;
using DrameVik.Views.Cobranza;
using DrameVik.Views.Cobranza.Cliente;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace DrameVik.Views
{
    public partial class CustomerHomeBoardPage : ContentPage
    {
        #region Propiedades

        protected CustomerViewModel CustomerVM
        {
            get
            {
                // Read again on every access under the key "CustomerHomeBoardPage", since nameof
                // yields the bare class name, so a value must already be stored under that key.
                return KeyValueMemory.Get<CustomerViewModel>(nameof(CustomerHomeBoardPage));
            }
        }

        #endregion

        #region Constructor

        public CustomerHomeBoardPage()
        {
            InitializeComponent();

            // On Android the window pans instead of resizing when the soft keyboard shows.
            On<Android>().SetSoftInputMode(SoftInput.AdjustPan);
            popupLayout.PopupView.IsAutoSizeMode = true;
            popupLayout.PopupView.ShowCloseButton = true;
            popupLayout.Popup += OnPopUp;
            popupLayout.Tapped +=Onpop_Tapped;
            theImage.Source = ImageSource.FromFile("clienteT.png");
            image1.Source = ImageSource.FromFile("OkV.png");
            imagep.Source = ImageSource.FromFile("addCustomerV.png");
           

         
            popupLayout.PopupView.AppearanceMode = AppearanceMode.TwoButton;
            popupLayout.PopupView.HeaderTitle = "Solicitar";
            // The accept button says "No ahora" and the decline button says "Ir a solicitud".
            popupLayout.PopupView.AcceptButtonText = "No ahora";
            popupLayout.PopupView.DeclineButtonText = "Ir a solicitud";

           
        }
        private  void Onpop_Tapped(object sender, TappedEventArgs e)
        {
            // The popup is opened first, then its content template is replaced, building a new
            // label template on each tap.
            popupLayout.IsOpen = true;
            DataTemplate content = new DataTemplate(() => {
                Label richLabel = new Label();
                richLabel.Text = "Nuevo Cliente";
                richLabel.Margin = new Thickness(10, 5, 0, 5);
                richLabel.VerticalTextAlignment = TextAlignment.Center;
                richLabel.HorizontalTextAlignment = TextAlignment.Center;
                richLabel.FontAttributes = FontAttributes.Bold;
                return richLabel;
            });
             popupLayout.PopupView.ContentTemplate= content;
            

        }

        private void OnPopUp(object sender, OpenCloseEventArgs e)
        {
            if (e.PopupState == PopupState.Open)
            {
                // While open, taps skip Onpop_Tapped so the popup is not reopened or its template
                // rebuilt.
                popupLayout.Tapped -= Onpop_Tapped;
            
            }else
            {
                popupLayout.Tapped += Onpop_Tapped;
            }
        }

        #endregion
    }
}
