/*
 * A Xamarin.Forms view that titles itself from a CRM config model and shows an alert whose text
 * the running App supplies by message key.
 */
namespace DrameVik.Views.Templates {
    
    
    public partial class EventDetSignature : global::Xamarin.Forms.ContentView {
        
        public string Mensaje { get; set; }
        
        /// <summary>
        /// Null whenever the BindingContext is unset or is another type.
        /// </summary>
        private ViewModels.EventDetailsViewModel _viewModel { 
            get {
                return this.BindingContext as ViewModels.EventDetailsViewModel;
            }
        }
        
        public EventDetSignature() {
            this.InitializeComponent();
        }
        
        public EventDetSignature(Models.CrmConfigModel model) {
            this.InitializeComponent();
            // lblTitle exists only after InitializeComponent runs, so it is set second.
            lblTitle.Text = model.Label;
        }
        
        public void Warning_msn(object sender, System.EventArgs e) {
            var msg = ((App)Xamarin.Forms.Application.Current).ObtenerMensaje("ID0337");
            Mensaje = msg;
            // The alert task is not awaited, so the handler returns before it is dismissed.
            Acr.UserDialogs.UserDialogs.Instance.AlertAsync(Mensaje);
        }
    }
}
