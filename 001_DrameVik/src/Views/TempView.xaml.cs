/*
 * Page that syncs visual-aid content and writes locally stored content to disk. The btn1 handler
 * checks connectivity, disables its button and runs the full sync under a loading dialog. The btn2
 * handler reads a stored promo helper from the local database and writes each detail file under a
 * per-product folder, skipping any whose resolved path leaves that folder. KButton_Clicked fetches
 * an index first, then requests each listed detail by id and reports the elapsed time. Both
 * network handlers show a message from the App and stop when there is no connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.ViewModels;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class TempView : ContentPage
    {
        #region Paramaters

        private SyncService _service;
        private DBService _dbService;
        private SyncHistoryService _syncHistoryService;
        public string Mensaje { get; set; }
        EventEditViewModel _viewModel => BindingContext as EventEditViewModel;

        #endregion

        #region Constructors

        public TempView()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];

            InitializeComponent();

            _service = new SyncService();
            _dbService = new DBService();
            _syncHistoryService = new SyncHistoryService();

            btn1.Clicked += async (sender, e) =>
            {
                await Handle_Clicked();
            };
            btn2.Clicked += (sender, e) =>
            {
                Handle_Clicked_1();
                
            };
        }
        #endregion
        private async Task Handle_Clicked()
        {
            IUserDialogs udialog = Acr.UserDialogs.UserDialogs.Instance;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mensaje = "";
                string Mess = ((App)Application.Current).ObtenerMensaje("ID0327");
                Mensaje = Mess; ;
                await udialog.AlertAsync(Mensaje, "Información");
                return;
            }

            btn1.IsEnabled = false;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(200);
                udialog.ShowLoading("Sincronizando Ayudas Visuales...");
                try
                {
                    await _service.SyncPromoHelper();
                    udialog.HideLoading();
                    await udialog.AlertAsync("Sincronización exitosa.");

                }
                catch (Exception ex)
                {
                    // The error alert is awaited before HideLoading, so the loading indicator
                    // stays up until the user dismisses it.
                    await DisplayAlert("Aviso", ex.Message, "Ok");
                    udialog.HideLoading();
                }

                btn1.IsEnabled = true;
            });

        }

        private void Handle_Clicked_1()
        {

            //Guardando los datos del webView:

            PromoHelperInfo objpmt = _dbService.GetPromoHelper(4);
            // Only the first entry of PromoHelperArray supplies the ProductId used for every
            // detail's folder.
            KPromoHelper objAyuda = objpmt.PromoHelperArray[0];

            var FileHelperService = DependencyService.Get<Services.IFileHelperService>();
            string mainEntry = "";
            foreach (KPromoHelperDetails item in objpmt.PromoHelperDetailArray)
            {
                // Every item is decoded as UTF-8 text, with BOM detection, including images; the
                // text is used only for non-image files and the main entry.
                var stream = new System.IO.MemoryStream((byte[])item.FileStream);
                var reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8, true);
                var text = reader.ReadToEnd();
                // If several items are flagged as MainEntry, the last one processed wins.
                if (item.MainEntry == true)
                {
                    mainEntry = text;
                }


                string FileName = item.FileName;
                string productId = objAyuda.ProductId;
                // The folder list is the ProductId followed by each segment of item.Path, and it
                // resolves the directory the file is written into.
                List<string> lstPaths = new List<string>();
                lstPaths.Add(productId);
                foreach (string paths in item.Path.Split('/'))
                {
                    lstPaths.Add(paths);
                }
                // The same location is rebuilt from the product's base folder so it can be checked
                // before anything is written.
                string baseFolder = FileHelperService.GetLocalDirectoryPath(productId);
                List<string> targetParts = new List<string> { baseFolder };
                targetParts.AddRange(item.Path.Split('/'));
                targetParts.Add(FileName);
                // Example: base "/data/P1", Path "img/../../x", FileName "a.png" resolves to
                // "/data/x/a.png", which does not start with "/data/P1/", so the item is skipped.
                if (!IsInsideFolder(baseFolder, System.IO.Path.Combine(targetParts.ToArray())))
                {
                    continue;
                }
                string PathHelpFile = System.IO.Path.Combine(FileHelperService.GetLocalDirectoryPath(lstPaths.ToArray()), FileName);

                #region CreacionArchivos
                
                // FileType is compared in upper case, so "png" and "Jpg" also match; these are
                // written as raw bytes and every other type as the decoded text.
                if ((item.FileType.ToUpper() == "PNG") || (item.FileType.ToUpper() == "JPG"))
                {
                    var ms = new MemoryStream((Byte[])item.FileStream);
                    Byte[] bArray = new byte[ms.Length];
                    using (var fs = new FileStream(PathHelpFile, FileMode.Create))
                    {
                        using (ms)
                        {
                            ms.Read(bArray, 0, (int)ms.Length);
                        }

                        var ContentLength = bArray.Length;
                        fs.Write(bArray, 0, ContentLength);
                    }
                }
                else
                {
                    System.IO.File.WriteAllText(PathHelpFile, text);
                }
                #endregion
            }
            HtmlWebViewSource srchtml = new HtmlWebViewSource();
            srchtml.Html = mainEntry;

            // Relative references in the HTML resolve against the product's "Deploy" subfolder.
            srchtml.BaseUrl = System.IO.Path.Combine(FileHelperService.GetLocalDirectoryPath(objAyuda.ProductId), "Deploy");
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // The root is given exactly one trailing separator so "/data/P1" does not match
            // "/data/P10/..."; the ordinal comparison is case-sensitive.
            string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }

        private void KButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                IUserDialogs udialog = Acr.UserDialogs.UserDialogs.Instance;

                if (!CrossConnectivity.Current.IsConnected)
                {
                    Mensaje = "";
                    string Mess = ((App)Application.Current).ObtenerMensaje("ID0328");
                    Mensaje = Mess; ;
                    await udialog.AlertAsync(Mensaje, "Información");
                    return;
                }

                // Start time for the duration shown in the success message.
                DateTime dtStat = DateTime.Now;

                udialog.ShowLoading("Sincronizando Ayudas Visuales...");

                try
                {
                    PromoHelperInfo objPromoA = await _service.GetPromoHelperIndexInfo();
                    foreach (KPromoHelperDetails item in objPromoA.PromoHelperDetailArray)
                    {
                        // A failure on one detail is ignored, and the loop continues with the next
                        // id.
                        try
                        {
                            PromoHelperInfo objPromo = new PromoHelperInfo();
                            objPromo.IDSeek = item.PromoHelperDetailsId;
                            
                            //Realizo las consultas por bloques para evitar error externo de WCF.
                            await _service.GetAndSavePromoHelperDetailById(objPromo); // Get a sync promo helper with id
                        }
                        catch (Exception)
                        {
                        }
                    }

                    udialog.HideLoading();

                    #region MensajePerformance
                    TimeSpan diferencia = DateTime.Now - dtStat;
                    // Uses the Minutes and Seconds components of the TimeSpan: 75 seconds reports
                    // "1 Minuto(s)", while 45 seconds reports "45 segundo(s)".
                    if (diferencia.Minutes >= 1)
                    {
                        await udialog.AlertAsync("Sincronización exitosa en: " + diferencia.Minutes + " Minuto(s)");
                        return;
                    }
                    
                    if (diferencia.Minutes < 1)
                    {
                        await udialog.AlertAsync("Sincronización exitosa en: " + diferencia.Seconds + " segundo(s)");
                        return;
                    }

                    #endregion

                    
                }
                catch (Exception ex)
                {
                    // As in Handle_Clicked, the alert is awaited before the loading indicator is
                    // hidden.
                    await DisplayAlert("Aviso", ex.Message, "Ok");
                    udialog.HideLoading();
                }

               
            });
        }
    }
}
