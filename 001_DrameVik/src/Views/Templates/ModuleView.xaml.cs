/*
 * Shows a module as a tappable tile with an image, a title and a bordered frame. A tap fades the
 * tile briefly, then looks up the global rule for the tile's ID. If that rule hides the module, an
 * alert is shown; otherwise the page mapped to the ID opens through App.NavReference. Callers set
 * ID, image, Title and border.
 */
using FFImageLoading.Forms;
using DrameVik.Modules;
using DrameVik.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace DrameVik.Views.Templates
{    public partial class ModuleView : ContentView
    {
        /// <summary>
        /// Null when the binding context is not an EventVirtualCallViewModel.
        /// </summary>
        private EventVirtualCallViewModel _viewModel
        {
            get
            {
                return BindingContext as EventVirtualCallViewModel;
            }
        }
        public ModuleView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The setter relies on the Xamarin.Forms implicit conversion from string to ImageSource,
        /// and the getter returns the source's ToString, which need not equal the string assigned.
        /// </summary>
        public string image
        {
            get
            {
                return theImage.Source.ToString();
            }
            set
            {
                theImage.Source = value;
            }
        }

        public string  ID { get; set; }

        public string Title
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }

        public Color border
        {    get
            {
                return kBorder.BorderColor;
            }
            set
            {
                kBorder.BorderColor = value;
            }        
        }
        public string Mensaje { get; set; }
        
        /// <summary>
        /// Blocks re-entry while the fade runs; it is cleared in the finally block before the rule
        /// checks and navigation, so it covers only the animation.
        /// </summary>
        public bool _processingTag = false;
        public uint animationDuration = 250;

        /// <summary>
        /// Invoked when widget tapped.
        /// </summary>
        /// <param name="sender">Send the sender</param>
        /// <param name="e">Gets the e value</param>
        public async void OnWidgetTapped(object sender, EventArgs e)
        {
            if (_processingTag)
                return;

            _processingTag = true;

            try
            {
                await AnimateItem(this, animationDuration);
            }
            finally
            {
                _processingTag = false;
            }

            // With no rules loaded, a tap only animates and opens nothing.
            if (Global.Default.Rules!=null && Global.Default.Rules.Count > 0)
            {
                // SingleOrDefault throws if two rules share this module code, and yields null when
                // none matches, in which case the module is treated as allowed.
                var moduleRule = Global.Default.Rules.Where(s => s.ModuleCode == ID).SingleOrDefault();
                if (moduleRule != null )
                {
                    if (!moduleRule.Visible)
                    {
                        Mensaje = "";
                        var mensaje = (((App)App.Current).ObtenerMensaje("ID0354"));
                        Mensaje = mensaje;
                        await UserDialogs.Instance.AlertAsync(Mensaje);
                        return;
                    }
                }

                // This check stands apart from the else-if chain below; since ID holds one value,
                // at most one navigation runs per tap.
                if (ID=="SYNC")
                    await App.NavReference.NavigateTo<HelpDeskListViewModel>();

                if (ID == "ESTA")
                    await App.NavReference.NavigateTo<StatisticsHomeViewModel>();
                else if (ID == "FDR")
                    await App.NavReference.NavigateTo<ActivityViewModel>();
                else if (ID == "VALI")
                    await App.NavReference.NavigateTo<ValidationListViewModel>();
                else if (ID == "AYUD")
                        await App.NavReference.NavigateToView(new TempView());
                else if (ID == "SOPO")
                    await App.NavReference.NavigateTo<SupportViewModel>();
                else if (ID == "MATE")
                    await App.NavReference.NavigateTo<MaterialViewModel>();
                else if (ID == "ACER")
                    await App.NavReference.NavigateTo<AboutViewModel>();
                else if (ID == "TARE")
                    await App.NavReference.NavigateTo<ToDoListViewModel>();
            }
        }

        /// <summary>
        /// Fades to half opacity and back, each half taking duration/2 with integer division, so
        /// 250 gives 125 ms twice and 251 also gives 125 ms twice.
        /// </summary>
        async Task AnimateItem(View uiElement, uint duration)
        {
            var originalOpacity = uiElement.Opacity;
            await uiElement.FadeTo(0.5, duration/2, Easing.CubicIn);
            await uiElement.FadeTo(originalOpacity, duration/2, Easing.CubicIn);
        }
        
    }
}
