/*
 * Shows a tappable support tile whose image, title, border color and module code are set through
 * properties. On a tap it first fades the tile, then picks a contact action from its ID. Before
 * acting, the tap handler checks the shared rule list in Global.Default.Rules. A rule with a
 * matching ModuleCode whose Visible is false blocks the action with a localized alert taken from
 * the App's ObtenerMensaje lookup. Otherwise the ID selects a chat link, a phone call, a mail
 * composer, a web page or an informational alert, and failures are reported through UserDialogs
 * alerts whose text is also kept in Mensaje.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using System;
using DrameVik.ViewModels;
using FFImageLoading.Forms;
using DrameVik.Modules;
using Acr.UserDialogs;
using Xamarin.Essentials;

namespace DrameVik.Views.Templates
{
    public partial class SupportView : ContentView
    {
        public string Mensaje { get; set; }
        /// <summary>
        /// Re-entry flag for OnWidgetTapped, set only while the fade animation runs. Taps that
        /// arrive during the animation are dropped, but the flag is cleared before the rule check
        /// and the launch.
        /// </summary>
        public bool _processingTag;
        private EventVirtualCallViewModel _viewModel
        {
            // Yields null whenever the BindingContext is not an EventVirtualCallViewModel.
            get { return BindingContext as EventVirtualCallViewModel; }
        }

        /// <summary>
        /// Total fade time in milliseconds, which AnimateItem splits into two halves, so 250 gives
        /// 125 ms fading down and 125 ms fading back.
        /// </summary>
        public uint animationDuration = 250;

        public SupportView()
        {
            InitializeComponent();
        }

        public string image
        {
            get { return theImage.Source.ToString(); }
            // The string is turned into an ImageSource through Xamarin.Forms' implicit string
            // conversion.
            set { theImage.Source = value; }
        }

        /// <summary>
        /// Module code compared with each rule's ModuleCode, and the value that chooses the branch
        /// in OnWidgetTapped.
        /// </summary>
        public string ID { get; set; }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public Color border
        {
            get { return kBorder.BorderColor; }
            set { kBorder.BorderColor = value; }
        }

        public async void OnWidgetTapped(object sender, EventArgs e)
        {
            if (_processingTag)
            {
                return;
            }

            _processingTag = true;
            try
            {
                await AnimateItem(this, animationDuration);
            }
            finally
            {
                _processingTag = false;
            }
            // With Rules null or empty, nothing happens after the animation; with rules present
            // but none matching ID, the action runs without a visibility check.
            if (Global.Default.Rules != null)
            {
                if (Global.Default.Rules.Count > 0)
                {
                    // SingleOrDefault gives null when no rule matches and throws if two rules
                    // share this ModuleCode.
                    var _modSopo = Global.Default.Rules.Where(s => s.ModuleCode == ID).SingleOrDefault();
                    if (_modSopo != null)
                    {
                        if (!_modSopo.Visible)
                        {
                            Mensaje = "";
                            Mensaje = ((App)Application.Current).ObtenerMensaje("ID0355");
                            await UserDialogs.Instance.AlertAsync(Mensaje);
                            return;
                        }
                    }

                    if (ID == "WAPP")
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            // On iOS, a false result from TryOpenAsync (no handler for the link)
                            // shows one message, while a thrown exception sets the flag and shows
                            // a different one. Platforms other than iOS and Android match no case
                            // and get no action.
                            case Device.iOS:
                                int error = 0;
                                try
                                {
                                    if (!await Xamarin.Essentials.Launcher.TryOpenAsync(new Uri(string.Format(
                                        "https://api.whatsapp.com/send?phone=+525500000000"))))
                                    {
                                        Mensaje = "";
                                        Mensaje = ((App)Application.Current).ObtenerMensaje("ID0356");
                                        await UserDialogs.Instance.AlertAsync(Mensaje);
                                    }
                                }
                                catch
                                {
                                    error = 1;
                                }

                                if (error == 1)
                                {
                                    Mensaje = "";
                                    Mensaje = ((App)Application.Current).ObtenerMensaje("ID0357");
                                    await UserDialogs.Instance.AlertAsync(Mensaje);
                                }
                                break;

                            case Device.Android:
                                int _errorA = 0;
                                try
                                {
                                    // Android opens an app-specific URI scheme rather than the web
                                    // link used on iOS, with the same false-result and exception
                                    // split for its messages.
                                    if (!await Xamarin.Essentials.Launcher.TryOpenAsync(new Uri(string.Format("whatsapp://send?phone={0}", "+52 5500000000"))))
                                    {
                                        Mensaje = "";
                                        Mensaje = ((App)Application.Current).ObtenerMensaje("ID0358");
                                        await UserDialogs.Instance.AlertAsync(Mensaje);
                                    }
                                }
                                catch
                                {
                                    _errorA = 1;
                                }

                                if (_errorA == 1)
                                {
                                    Mensaje = "";
                                    Mensaje = ((App)Application.Current).ObtenerMensaje("ID0359");
                                    await UserDialogs.Instance.AlertAsync(Mensaje);
                                }

                                break;
                        }
                    }

                    else if (ID == "LSOP")
                    {
                        try
                        {
                            // Device.OpenUri returns no result, so only a thrown exception leads
                            // to the alert.
                            Device.OpenUri(new Uri(string.Format("tel:{0}", "5500000001")));
                        }
                        catch
                        {
                            Mensaje = "";
                            Mensaje = ((App)Application.Current).ObtenerMensaje("ID0360");
                            await UserDialogs.Instance.AlertAsync(Mensaje);
                        }
                    }

                    else if (ID == "EMAI")
                    {
                        int _error = 0;
                        try
                        {
                            // The boolean result is not checked, so an alert appears only when
                            // opening throws.
                            await Launcher.TryOpenAsync(new Uri(string.Format("mailto:{0}", "soporte@support.example")));
                        }
                        catch
                        {
                            _error = 1;
                        }

                        if (_error == 1)
                        {
                            Mensaje = "";
                            Mensaje = ((App)Application.Current).ObtenerMensaje("ID0361");
                            await UserDialogs.Instance.AlertAsync(Mensaje);
                        }
                    }

                    else if (ID == "WIFI")
                    {
                        // No message is shown here whether or not the page opens.
                        await Launcher.TryOpenAsync("http://www.fast.com");
                    }

                    else if (ID == "TUSO")
                    {
                        // This ID launches nothing; it only shows a localized message.
                        Mensaje = "";
                        Mensaje = ((App)Application.Current).ObtenerMensaje("ID0362");
                        await UserDialogs.Instance.AlertAsync(Mensaje);
                    }
                }
            }
        }

        private async Task AnimateItem(View uiElement, uint duration)
        {
            // The starting opacity is captured so the second fade restores it instead of forcing
            // full opacity.
            double originalOpacity = uiElement.Opacity;

            // Integer division drops a millisecond for odd durations; for example, 251 gives two
            // 125 ms fades.
            await uiElement.FadeTo(0.5, duration / 2, Easing.CubicIn);
            await uiElement.FadeTo(originalOpacity, duration / 2, Easing.CubicIn);
        }
    }
}
