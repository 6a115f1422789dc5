/*
 * Backs a help-desk menu of maintenance actions. Init fills Items with code and description pairs,
 * and assigning SelectedItem from the bound list runs the action for that entry's code. Most
 * actions queue work on the main thread that follows the same steps: confirm with a message text
 * looked up by ID in the default repository, show a loading overlay, call the shared SyncService
 * or the event and default repositories, then alert either success or a failure message with the
 * exception text appended. Failures are reported to AnalyticsService with a short context label.
 * SetPush handles the date-based push actions cse6, cse7, cse9 and cse10 through a single date
 * prompt.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;
using Plugin.Connectivity;

namespace DrameVik.ViewModels
{
    public class HelpDeskListViewModel : BaseViewModel
    {
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        /// <summary>
        /// Scratch buffer for dialog text, shared by every action and filled from system messages.
        /// It is a plain auto-property with no change notification.
        /// </summary>
        public String Mensaje { get; set; }

        /// <summary>
        /// One SyncService is created with the view model and shared by all branches and by
        /// SetPush. Unlike the repositories, it is not passed in through the constructor.
        /// </summary>
        private SyncService service = new SyncService();

        /// <summary>
        /// The repositories are kept for message lookups and date refreshes, while navigation and
        /// analytics are handed to the base class.
        /// </summary>
        public HelpDeskListViewModel(INavService navService, IEventRepository eventRepository, IDefaultRepository defaultRepository, IAnalyticsService analyticsService)
                       : base(navService, analyticsService)
        {
            // Items is created here before Init fills it, so it is never null for bindings.
            Items = new ObservableCollection<UserCatalogInfo>();
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
        }

        /// <summary>
        /// Builds the menu. The two date-configuration entries cod9 and cod10 are added only when
        /// the global ForceTimeZone flag is set, so one Init call yields four or six entries. Items
        /// is not cleared first, so a second call appends the entries again.
        /// </summary>
        public override async Task Init()
        {
            // Each Code added here is matched by a case in the SelectedItem switch, and the
            // Description is the text shown to the user.
            Items.Add(new UserCatalogInfo { Code = "cse4", Description = "Sincronizar Base desde Cero" });
            Items.Add(new UserCatalogInfo { Code = "cod1", Description = "Historial Sync" });
            if (DrameVik.Global.Default.ForceTimeZone)
            {
                Items.Add(new UserCatalogInfo { Code = "cod9", Description = "Reiniciar configuración de fechas" });
                Items.Add(new UserCatalogInfo { Code = "cod10", Description = "Ejecutar configuración de fechas" });
            }
            Items.Add(new UserCatalogInfo { Code = "cod11", Description = "Forzar actualización de Muestras" });
            Items.Add(new UserCatalogInfo { Code = "cod12", Description = "Exp-Sincronizar Customer Rx desde cero" });
        }

        /// <summary>
        /// Bound list of menu entries. The Code of the chosen entry picks the branch in the
        /// SelectedItem setter.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> Items { get; private set; }
        Command _CloseCommand;
        /// <summary>
        /// The command is built on first read, cached in _CloseCommand and reused after that.
        /// Executing it navigates back.
        /// </summary>
        public Command CloseCommand =>
            _CloseCommand ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));


        /// <summary>
        /// Backing store for SelectedItem, declared as a private auto-property rather than a field.
        /// </summary>
        private UserCatalogInfo _selectedItem { get; set; }
        /// <summary>
        /// Choosing a list entry triggers its action through this setter. The new value is stored
        /// first and only then checked against IsBusy, so while busy the setter returns and no
        /// action runs.
        /// </summary>
        public UserCatalogInfo SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Assigning the same entry again is ignored. Because the field is reset to null at
                // the end, choosing the same entry after an action still counts as a change.
                if (_selectedItem != value)
                {
                    _selectedItem = value;

                    if (IsBusy)
                    {
                        return;
                    }

                    // IsBusy is raised before the switch, so a second selection arriving while the
                    // switch runs returns early.
                    IsBusy = true;

                    // Dispatches on Code. Most branches only queue an async lambda with
                    // Device.BeginInvokeOnMainThread and break at once, so their dialogs and syncs
                    // run after the setter has returned.
                    switch (_selectedItem.Code)
                    {
                        // cse1 confirms with message ID0239 and then syncs visual aids through
                        // SyncPromoHelper.
                        case "cse1":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // GetSystemMessage returns message rows for an ID, and each of
                                    // these loops keeps the Description of the last row. If no row
                                    // comes back, Mensaje keeps whatever text it already held.
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0239"))
                                        Mensaje = var.Description;

                                    // ConfirmAsync resolves true only when the user accepts, so a
                                    // cancel skips the sync entirely.
                                    if (await Dialogs.ConfirmAsync(this.Mensaje, "Advertencia"))
                                    {
                                        // MaskType.Clear shows the spinner over a transparent
                                        // mask. HideLoading is called on both the success path and
                                        // the catch path.
                                        Dialogs.ShowLoading("Sincronizando Ayudas Visuales...", MaskType.Clear);
                                        try
                                        {
                                            await service.SyncPromoHelper();
                                            Dialogs.HideLoading();
                                            // Mensaje is cleared before each lookup, so a missing
                                            // message shows empty text rather than the previous
                                            // prompt.
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0240"))
                                                this.Mensaje = var.Description;

                                            await Dialogs.AlertAsync(this.Mensaje);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Reports the failure as "Obtener Ayudas Visuales",
                                            // hides the overlay, then shows message ID0376
                                            // followed directly by the exception message.
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener Ayudas Visuales"));
                                            Dialogs.HideLoading();
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0376"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje + ex.Message);
                                        }
                                    }
                                });

                                break;
                            }
                        // cse2 confirms with ID0241 and awaits the service's SetSampleData.
                        // Success shows a fixed text, and failure shows ID0242 plus the exception
                        // message.
                        case "cse2":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0241")) this.Mensaje = var.Description;

                                    if (await Dialogs.ConfirmAsync(this.Mensaje, "Advertencia"))
                                    {
                                        Dialogs.ShowLoading("Sincronizando muestras...", MaskType.Clear);
                                        try
                                        {
                                            await service.SetSampleData();
                                            Dialogs.HideLoading();

                                            await Dialogs.AlertAsync("Sincronización exitosa.");

                                        }
                                        catch (Exception ex)
                                        {
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Obtener SampleData"));
                                            Dialogs.HideLoading();
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0242")) this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje + ex.Message);
                                        }
                                    }
                                });

                                break;

                            }
                        case "cse3":
                            {
                                //2020-10-28 - Supuestamente ya no se muestra esta opcion (funcion para sincronizar los ultimos 7 dias)

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // The picker allows dates from seven days ago up to yesterday,
                                    // both relative to the current local time. Cancelling returns
                                    // Ok false and nothing is pushed.
                                    var result = await Dialogs.DatePromptAsync(new DatePromptConfig()
                                    {
                                        IsCancellable = true,
                                        MinimumDate = DateTime.Now.AddDays(-7),
                                        MaximumDate = DateTime.Now.AddDays(-1)
                                    });

                                    if (result.Ok)
                                    {
                                        try
                                        {
                                            Dialogs.ShowLoading("Sincronizando datos locales...", MaskType.Clear);
                                            // Pushes local data for the session's territory,
                                            // starting from the chosen date.
                                            await service.SyncOnlyPush(DrameVik.Global.Default.Sesion.TerritoryID, result.SelectedDate);
                                            Dialogs.HideLoading();

                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0243"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje);
                                        }
                                        catch (Exception ex)
                                        {
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Only Push"));
                                            Dialogs.HideLoading();
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0244"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(Mensaje + ex.Message);
                                        }
                                    }
                                });

                                break;

                            }
                        // cse4 is the full resync from zero. After confirmation with ID0245, it
                        // calls Sync with the session territory, 0 and true under a black mask.
                        case "cse4":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0245"))
                                        this.Mensaje = var.Description;

                                    if (await Dialogs.ConfirmAsync(this.Mensaje, "Advertencia"))
                                    {
                                        try
                                        {
                                            Dialogs.ShowLoading("Sincronización inicial", MaskType.Black);
                                            // The territory ID is read from the global session at
                                            // the moment the action runs, not when the menu is
                                            // built.
                                            int TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID;
                                            await service.Sync(TerritoryId, 0, true);
                                            Dialogs.HideLoading();

                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0246"))
                                                this.Mensaje = var.Description;
                                            // The success message ID0246 is awaited, so the
                                            // platform switch below runs only after the user
                                            // dismisses it.
                                            await Dialogs.AlertAsync(this.Mensaje);

                                            // Ends the app after a successful resync: on iOS by
                                            // aborting the current thread, on Android by killing
                                            // the process. Any other platform matches neither case
                                            // and the app keeps running.
                                            switch (Device.RuntimePlatform)
                                            {
                                                case Device.iOS:
                                                    System.Threading.Thread.CurrentThread.Abort();
                                                    break;
                                                case Device.Android:
                                                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure here shows only the exception message
                                            // under the title "Aviso", with no system message.
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Sync de cero forzada"));
                                            Dialogs.HideLoading();
                                            await Dialogs.AlertAsync(ex.Message, "Aviso");
                                        }
                                    }
                                });
                                break;

                            }
                        case "cse5":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    var result = await Dialogs.DatePromptAsync(new DatePromptConfig()
                                    {
                                        IsCancellable = true,
                                        MinimumDate = DateTime.Now.AddDays(-5),
                                        MaximumDate = DateTime.Now.AddDays(-1)
                                    });
                                });
                                break;
                            }
                        // cse6, cse7, cse9 and cse10 all go through SetPush and differ only in the
                        // type number, 1 to 4, passed to it.
                        case "cse6":
                            {
                                SetPush(1);
                                break;
                            }
                        case "cse7":
                            {
                                SetPush(2);
                                break;
                            }
                        case "cse8":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0247"))
                                        this.Mensaje = var.Description;

                                    if (await Dialogs.ConfirmAsync(this.Mensaje, "Advertencia"))
                                    {
                                        Dialogs.ShowLoading("Sincronizando...", MaskType.Black);
                                        try
                                        {
                                            Dialogs.HideLoading();

                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0248"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje);
                                        }
                                        catch (Exception ex)
                                        {
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Sincronizar en servidor alterno"));
                                            Dialogs.HideLoading();
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0249"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje + ex.Message);
                                        }
                                    }
                                });
                                break;
                            }
                        case "cse9":
                            {
                                SetPush(3);
                                break;
                            }
                        case "cse10":
                            {
                                SetPush(4);
                                break;
                            }
                        case "cse11":
                            {
                                // cse11 confirms with ID0250 and then syncs the last history info
                                // for the session territory.
                                Device.BeginInvokeOnMainThread(async () =>
                                {

                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0250"))
                                        this.Mensaje = var.Description;

                                    if (await Dialogs.ConfirmAsync(this.Mensaje, "Advertencia"))
                                    {
                                        try
                                        {
                                            string sResult = "";

                                            // Two nested Loading scopes are opened, with a
                                            // one-second delay after the outer one. Each scope's
                                            // overlay is hidden when its using block disposes it,
                                            // and the success alert is awaited while both are
                                            // still open.
                                            using (UserDialogs.Instance.Loading("Sincronizando datos locales", null, null, true, MaskType.Black))
                                            {
                                                await Task.Delay(1000);

                                                using (UserDialogs.Instance.Loading("Sincronizando datos locales", null, null, true, MaskType.Black))
                                                {
                                                    await service.SetAndSyncLasHistoryInfo(DrameVik.Global.Default.Sesion.TerritoryID);

                                                    this.Mensaje = "";
                                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0251"))
                                                        this.Mensaje = var.Description;

                                                    await Dialogs.AlertAsync(this.Mensaje);
                                                }
                                            }

                                            if (!string.IsNullOrEmpty(sResult))
                                            {
                                                await Dialogs.AlertAsync(sResult);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures are logged as "sync history", and the user
                                            // sees ID0252 followed by the exception message.
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("sync history"));
                                            Dialogs.HideLoading();
                                            this.Mensaje = "";
                                            foreach (var var in _defaultRepository.GetSystemMessage("ID0252"))
                                                this.Mensaje = var.Description;
                                            await Dialogs.AlertAsync(this.Mensaje + ex.Message);
                                        }
                                    }
                                });
                                break;
                            }
                        case "cod1":
                            {
                                // Opens the sync history log. No dialog is queued, so navigation
                                // starts before the flags below are reset.
                                NavService.NavigateTo<CrmLogViewModel>();
                                break;
                            }
                        case "cod9":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // cod9 resets the date configuration under a black loading
                                    // overlay.
                                    Dialogs.ShowLoading("Reinicio...", MaskType.Black);

                                    // Awaiting the delay hands control back to the main loop
                                    // before the synchronous repository calls take it over, which
                                    // lets the overlay be drawn.
                                    await Task.Delay(500);

                                    // The calls run synchronously on the main thread in this
                                    // order: time-zone reset, event date refresh with an empty
                                    // first argument and true, then default entity refresh with
                                    // true. cod10 runs the same two refreshes with false and with
                                    // the default argument, and skips the reset.
                                    _defaultRepository.ResetTimeZone();
                                    _eventRepository.RefreshEventDates("", true);
                                    _defaultRepository.RefreshEntitiesByDefault(true);

                                    Dialogs.HideLoading();

                                });
                                break;
                            }
                        case "cod10":
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {

                                    Dialogs.ShowLoading("Registrando configuración de fechas", MaskType.Black);

                                    await Task.Delay(500);

                                    // The start and end times bracket the two refresh calls and
                                    // are only written to the debug output.
                                    var startDateTime = DateTime.Now;
                                    _eventRepository.RefreshEventDates("", false);
                                    _defaultRepository.RefreshEntitiesByDefault();
                                    var endDateTime = DateTime.Now;

                                    System.Diagnostics.Debug.WriteLine($"{startDateTime} y {endDateTime}" );

                                    Dialogs.HideLoading();

                                });
                                break;
                            }
                        case "cod11":
                            {
                                // Connectivity is checked synchronously before anything is queued.
                                // When offline, the non-awaited Alert shows ID0253 and no
                                // recalculation runs.
                                if (!CrossConnectivity.Current.IsConnected)
                                {
                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0253"))
                                        this.Mensaje = var.Description;

                                    Dialogs.Alert(this.Mensaje, "Información", null);
                                }
                                else
                                {

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // The using scope and the explicit ShowLoading show the
                                        // same text. At the end both HideLoading and the scope's
                                        // disposal run.
                                        using (UserDialogs.Instance.Loading("Recalculando información", null, null, true, MaskType.Black))
                                        {
                                            Dialogs.ShowLoading("Recalculando información", MaskType.Black);
                                            var startDateTime = DateTime.Now;

                                            // SetSampleData(false) is called without a receiver,
                                            // so it belongs to this view model's class hierarchy,
                                            // not to the service method used by cse2.
                                            await SetSampleData(false);
                                            System.Threading.Thread.Sleep(100);

                                            var endDateTime = DateTime.Now;
                                            System.Diagnostics.Debug.WriteLine($"{startDateTime} y {endDateTime}");


                                            Dialogs.HideLoading();
                                        }
                                    });
                                }
                                break;

                            }
                        case "cod12":
                            {
                                // Same offline check as cod11, using message ID0254.
                                if (!CrossConnectivity.Current.IsConnected)
                                {
                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0254"))
                                        this.Mensaje = var.Description;

                                    Dialogs.Alert(this.Mensaje, "Información", null);
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                        using (UserDialogs.Instance.Loading("Bajando información de RX", null, null, true, MaskType.Black))
                                        {
                                            Dialogs.ShowLoading("Espere...", MaskType.Black);

                                            var startDateTime = DateTime.Now;

                                            // RefreshCustomerRx is called without await. After it,
                                            // the three Get calls run one after another, awaited,
                                            // sharing a single request for the session territory
                                            // whose Since is an empty string.
                                            service.RefreshCustomerRx();
                                            CustomerRxInfo request = new CustomerRxInfo();
                                            request.TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID;
                                            request.Since = "";
                                            await service.GetCustomerRxTotalInfo(request);
                                            await service.GetCustomerRxMarketProduct(request);
                                            await service.GetCustomerRxMarketShare(request);

                                            System.Threading.Thread.Sleep(100);

                                            var endDateTime = DateTime.Now;

                                            System.Diagnostics.Debug.WriteLine($"{startDateTime} y {endDateTime}");

                                            Dialogs.HideLoading();
                                        }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures in this branch are logged as "Customer Rx",
                                            // the overlay is hidden, and only the exception
                                            // message is shown under "Aviso".
                                            AnalyticsService.TrackError(ex, GetKeyValuePairs("Customer Rx"));
                                            Dialogs.HideLoading();
                                            await Dialogs.AlertAsync(ex.Message, "Aviso");
                                        }
                                    });
                                }
                                break;
                            }
                        case "cod13":
                            {

                                break;
                            }
                    }
                    // Runs as soon as the switch returns, which can be before work queued with
                    // BeginInvokeOnMainThread has finished. Clearing the field lets the same entry
                    // be chosen again.
                    _selectedItem = null;
                    IsBusy = false;
                }
            }
        }


        /// <summary>
        /// Prompts for a start date and pushes local data for the session territory. Any type other
        /// than 4 calls SyncOnlyPush with that type and then shows ID0255. Type 4 calls
        /// SyncOnlyPush2 and shows its returned string only when it is not null or empty. All of
        /// this is queued on the main thread, and the method returns at once.
        /// </summary>
        private void SetPush(int type = 0)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // MaximumDate uses DateTime.Now.Date, which is today at midnight, while
                // MinimumDate keeps the current time of day. For example, at 14:00 the window runs
                // from 14:00 fifteen days back to today at 00:00.
                var result = await Dialogs.DatePromptAsync(new DatePromptConfig()
                {
                    IsCancellable = true,
                    MinimumDate = DateTime.Now.AddDays(-15),
                    MaximumDate = DateTime.Now.Date
                });

                if (result.Ok)
                {
                    try
                    {
                        string sResult = "";

                        // Same nested-scope pattern as cse11: the outer overlay, a one-second
                        // delay, then the inner overlay around the push.
                        using (UserDialogs.Instance.Loading("Sincronizando datos locales", null, null, true, MaskType.Black))
                        {
                            await Task.Delay(1000);

                            using (UserDialogs.Instance.Loading("Sincronizando datos locales", null, null, true, MaskType.Black))
                            {
                                // Only type 4 stores a result in sResult. That text is shown after
                                // both loading scopes have been disposed.
                                if (type != 4)
                                {
                                    await service.SyncOnlyPush(DrameVik.Global.Default.Sesion.TerritoryID, result.SelectedDate, type);

                                    this.Mensaje = "";
                                    foreach (var var in _defaultRepository.GetSystemMessage("ID0255"))
                                        this.Mensaje = var.Description;

                                    await Dialogs.AlertAsync(this.Mensaje);
                                }
                                else
                                    sResult = await service.SyncOnlyPush2(DrameVik.Global.Default.Sesion.TerritoryID, result.SelectedDate);

                            }
                        }

                        // For any type other than 4, sResult stays empty, so this alert appears
                        // only for type 4 with a non-empty result.
                        if (!string.IsNullOrEmpty(sResult))
                        {
                            await Dialogs.AlertAsync(sResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every type uses the same "Only Push" analytics label and shows message
                        // ID0256 followed by the exception text.
                        AnalyticsService.TrackError(ex, GetKeyValuePairs("Only Push"));
                        Dialogs.HideLoading();
                        this.Mensaje = "";
                        foreach (var var in _defaultRepository.GetSystemMessage("ID0256"))
                            this.Mensaje = var.Description;
                        await Dialogs.AlertAsync(Mensaje + ex.Message);
                    }
                }


            });
        }
    }
}
