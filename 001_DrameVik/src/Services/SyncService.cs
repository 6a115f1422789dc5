/*
 * Synchronizes a territory's local database with a remote CRM service over HTTP and pulls
 * reference data into it: samples, promotional material, promo helper records, customer Rx figures
 * and coverage statistics. Most methods format a Constants URL template with the session's Service
 * value, post a model through SendRequestAsync with the fixed API-version header, and pass the
 * response to DBService to be stored. The full Sync runs in a fixed order: push local changes
 * since the last recorded sync, pull the server's changes and save them, write a new sync history
 * row, then push that row back. The latest history event, read through SyncHistoryService,
 * supplies the "since" timestamp for the next push. The statistic and coverage readers and
 * PullData2 use their own HttpClient and raw JSON instead of SendRequestAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.ViewModels;
using Newtonsoft.Json;
using System.Text;

namespace DrameVik.Services
{
    /// <summary>
    /// Inherits from WebBaseService; SendRequestAsync and Write are called as members of this
    /// class.
    /// </summary>
    public class SyncService : WebBaseService
    {
        /// <summary>
        /// Passed to every SendRequestAsync call. The HttpClient-based methods further down do not
        /// send it.
        /// </summary>
        readonly IDictionary<string, string> _headers;
        /// <summary>
        /// Local database access. It gathers pending local changes to push and saves everything
        /// pulled from the server, including sync history rows.
        /// </summary>
        readonly DBService _eventService;
        /// <summary>
        /// Reads the most recent sync history event, which sets where incremental pushes start.
        /// </summary>
        readonly SyncHistoryService _syncHistoryService;

        /// <summary>
        /// Each SyncService builds its own DBService and SyncHistoryService, so two instances share
        /// no state through these fields.
        /// </summary>
        public SyncService()
        {
            _headers = new Dictionary<string, string>();
            _headers.Add("crm-api-version", "1.0.0");
            _eventService = new DBService();
            _syncHistoryService = new SyncHistoryService();
        }
        /// <summary>
        /// type 0 targets the session-specific push and pull URLs; any other value uses the fixed
        /// server-2 URLs. With manual true the last sync is ignored: an empty push body is sent,
        /// and once the pull succeeds the local database is wiped before the result is saved.
        /// Returns the pulled data, or null if only the final history push fails.
        /// </summary>
        public async Task<SyncArray> Sync(int TerritoryId,int type = 0,bool manual = false)
        {
            Uri urlPull;
            Uri urlPush;

            if(type == 0)
            {
                // The Constants templates receive the session's Service value through
                // string.Format.
                var surlPull = string.Format(DrameVik.Constants.UrlPullSync, DrameVik.Global.Default.Sesion.Service);
                var surlPush = string.Format(DrameVik.Constants.UrlPushSync, DrameVik.Global.Default.Sesion.Service);
                urlPull = new Uri(surlPull);
                urlPush = new Uri(surlPush);

            }
            else
            {
                // The server-2 URLs are used as they stand, with no session value formatted in.
                var surlPull = DrameVik.Constants.UrlPullSyncServer2;
                var surlPush = DrameVik.Constants.UrlPushSyncServer2;
                urlPull = new Uri(surlPull);
                urlPush = new Uri(surlPush);
            }

            // Request body for the pull. It always carries the territory, and carries Since only
            // for a non-manual sync that already has history.
            var entry = new SyncArray();
            entry.Territory = TerritoryId;
            //Obtenemos la última fecha de sincronización para enviarla al servidor y que nos regrese lo nuevo.
            var KsCentralEvent = _syncHistoryService.GetLastEvent();
            // Stays at MinValue only in the else branch, where it is not read.
            DateTimeOffset lasCentralSync = DateTimeOffset.MinValue;
            SyncArray eventObject;
            // If there is no history yet (first sync) or the sync is manual, the push body is an
            // empty SyncArray with null Since. No local events are gathered from DBService in that
            // case.
            if (KsCentralEvent != null && !manual)
            {
                // Since is the culture-formatted text of the timestamp, and SinceDateTime is the
                // typed value. Both are kept on the pull request.
                entry.Since = Convert.ToString(KsCentralEvent.SynchronizationDatetime);
                lasCentralSync = (DateTimeOffset)KsCentralEvent.SynchronizationDatetime;
                entry.SinceDateTime = lasCentralSync;
                //Obtenemos los ultimos eventos para hacer un PUSH hacia el servidor y no perder la última sincronización.
                eventObject = _eventService.GetObjectToPush(lasCentralSync, entry.Since,TerritoryId);
            }
            else
            {
                // Push body for a first or manual sync: territory only, nothing since any date.
                var d = new SyncArray();
                d.Territory = TerritoryId;
                d.Since = null;
                d.SinceDateTime = null;
                eventObject = d;
            }

            // The push runs before the pull. If it throws, nothing is pulled and no history row is
            // written. The next Sync then reads the same last event and gathers from the same
            // point.
            try
            {
                Write("Push");
                await SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, eventObject);
            }
            catch (Exception ex)
            {
                Write("Error en Push Sync:" + ex.InnerException?.ToString());
                throw ex;
            }

            SyncArray result;
            try
            {
                Write("Pull");
                result = await SendRequestAsync<SyncArray>(urlPull, HttpMethod.Post, _headers,
                         entry);
                // The wipe runs only after the pull has returned, so a failed pull leaves existing
                // local data in place. The pulled result is then saved into the emptied database.
                if (manual)
                {
                    this.Clean();
                }
                _eventService.SaveSyncObject(result);
            }
            catch (Exception ex)
            {
                // Only an exception whose Message is exactly "NotFound" is turned into a
                // user-facing message; any other message is rethrown. Both messages tell the user
                // to contact support or the CRM administrator. The non-manual one says the app was
                // already downloaded on another device. The manual one says the data cannot be
                // erased until an administrator authorizes it.
                result = null;
                Write("Error en Pull Sync:"+ex.Message);

                if (ex.Message != "NotFound")
                    throw ex;
                else
                {
                    if(!manual)
                        throw new Exception("Es necesario que se comunique a Soporte Fabrikam y/o con su Administrador de CRM; debido a que la aplicación ya ha sido previamente descargada en otro dispositivo.");
                    else
                        throw new Exception("Es necesario que se comunique a Soporte Fabrikam y/o con su Administrador de CRM; No se puede borrar hasta que un Administrador lo autorice");
                }
            }

            // A history row is written only after the pull has been saved. Because GetLastEvent is
            // called after it, entry2 carries whatever GetLastEvent returns once that row exists.
            _eventService.SaveSyncHistory(TerritoryId);

            KsCentralEvent = _syncHistoryService.GetLastEvent();
            // Second push body: just the history event, with no Since dates and IsComplete false.
            var entry2 = new SyncArray();
            entry2.Territory = TerritoryId;
            entry2.SynchDataInfo = new List<KSynchronizationHistory>() { KsCentralEvent }.ToArray();
            entry2.Since = null;
            entry2.SinceDateTime = null;
            entry2.IsComplete = false;
            try
            {
                Write("Push Synch history");
                SyncArray response = await SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, entry2);
            }
            catch (Exception ex)
            {
                // Here a failure returns null instead of throwing, although the pulled data and
                // the local history row are already saved.
                Write("Error en Push Sync:" + ex.InnerException?.ToString());
                return null;
            }

            return result;
        }

        /// <summary>
        /// Passes through to SyncHistoryService, so callers see the same event that Sync uses for
        /// its Since value.
        /// </summary>
        public KSynchronizationHistory GetLastEvent()
        {
            return _syncHistoryService.GetLastEvent();
        }

        /// <summary>
        /// Empties the local database via DBService. Sync calls this in manual mode between pulling
        /// and saving.
        /// </summary>
        public void Clean()
        {
            _eventService.CleanBD();
        }

        /// <summary>
        /// Uses UrlPullShipment without formatting it. GetSampleInfo formats the same template with
        /// the session Service. Returns the Prod list, or null when the response is null.
        /// </summary>
        [Obsolete]
        public async Task<List<SampleEntryModel>> GetShipmentInfo(ShipmentInfo input)
        {
            var url = new Uri(Constants.UrlPullShipment);
            try
            {
                Write("Pull");
                var result = await SendRequestAsync<ShipmentInfo>(url, HttpMethod.Post, _headers, input);
                if (result != null)
                {
                    return result.Prod.ToList();
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en Pull:" + ex.InnerException?.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Posts the session's TerritoryID and returns the response's Prod entries as a list. A
        /// null response gives null. Transport or server errors are logged and rethrown.
        /// </summary>
        public async Task<List<SampleEntryModel>> GetSampleInfo()
        {
            var url2 = string.Format(Constants.UrlPullShipment, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Pull sample data");
                var input = new ShipmentInfo() { TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID };
                var result = await SendRequestAsync<ShipmentInfo>(url, HttpMethod.Post, _headers, input);
                if (result != null)
                {
                    return result.Prod.ToList();
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en Pull:" + ex.InnerException?.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Saves only a non-empty list. A null or empty response leaves SaveSampleData uncalled.
        /// </summary>
        public async Task SetSampleData()
        {
            var data = await GetSampleInfo();

            if (data != null && data.Count > 0)
            {
                _eventService.SaveSampleData(data);
            }
        }

        /// <summary>
        /// Same request as GetPromoHelperIndexInfo but against UrlPullPromoHelper, and returns
        /// nothing. The response goes straight to SavePromoHelperData without a null check.
        /// </summary>
        public async Task SyncPromoHelper()
        {
            var url2 = string.Format(Constants.UrlPullPromoHelper, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Pull Promo Helper");
                var input = new PromoHelperInfo() { TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID };
                var result = await SendRequestAsync<PromoHelperInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SavePromoHelperData(result);
            }
            catch (Exception ex)
            {
                Write("Error en Pull Promo Helper:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Posts the session territory to the index URL, stores the response through
        /// SavePromoHelperData and returns it.
        /// </summary>
        public async Task<PromoHelperInfo> GetPromoHelperIndexInfo()
        {
            var url2 = string.Format(Constants.UrlPullIndexPromoHelper, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Pull Promo Helper");
                var input = new PromoHelperInfo() { TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID };
                var result = await SendRequestAsync<PromoHelperInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SavePromoHelperData(result);

                return result;
            }
            catch (Exception ex)
            {
                Write("Error en Pull Promo Helper:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The caller builds the input, which selects the record by id. The response is stored with
        /// SavePromoHelperDetail rather than SavePromoHelperData.
        /// </summary>
        public async Task<PromoHelperInfo> GetAndSavePromoHelperDetailById(PromoHelperInfo input)
        {
            var url2 = string.Format(Constants.UrlPullPromoHelperDetailById, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Pull Promo Helper by id");
               
                var result = await SendRequestAsync<PromoHelperInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SavePromoHelperDetail(result);

                return result;
            }
            catch (Exception ex)
            {
                Write("Error en Pull Promo Helper:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Push only, starting from a caller-given date rather than the sync history; no history
        /// row is written. type picks the DBService gatherer: 0 full object, 1 event objects, 2
        /// event base, 3 inventory. Any other value pushes the empty SyncArray made at the start.
        /// The URL is always the session-formatted UrlPushSync, whatever the type.
        /// </summary>
        public async Task<SyncArray> SyncOnlyPush(int TerritoryId, DateTime date,int type = 0)
        {
            Uri urlPush;
            var surlPush = string.Format(Constants.UrlPushSync,DrameVik.Global.Default.Sesion.Service);
            urlPush = new Uri(surlPush);

            // entry is never sent. It only provides the Since string that is passed to the
            // gatherer.
            var entry = new SyncArray();
            entry.Territory = TerritoryId;
            DateTimeOffset lasCentralSync = DateTimeOffset.MinValue;
            var eventObject = new SyncArray();
            entry.Since = Convert.ToString(date);
            // The DateTime to DateTimeOffset conversion uses offset zero for a Utc kind and the
            // local time zone offset for Local or Unspecified kinds.
            lasCentralSync = (DateTimeOffset)date;

            if (type == 0)
            {
                eventObject = _eventService.GetObjectToPush(lasCentralSync, entry.Since, TerritoryId);
            }
            else if (type == 1) {
                eventObject = _eventService.GetEventObjectsToPush(lasCentralSync, entry.Since, TerritoryId);
            }
            else if (type == 2)
            {
                eventObject = _eventService.GetEventBaseToPush(lasCentralSync, entry.Since, TerritoryId);
            }
            else if (type == 3)
            {
                eventObject = _eventService.GetEventinventoryToPush(lasCentralSync, entry.Since, TerritoryId);
            }

            SyncArray response;
            try
            {
                Write("Only Push");
                response = await SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, eventObject);
            }
            catch (Exception ex)
            {
                // Failures are logged with the exception message and rethrown to the caller.
                Write("Error en Push Sync:" + ex.Message);
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// Pushes each event kind in its own request and keeps going when one fails. Returns a text
        /// report with one line per kind, such as "KEventNote:3" after sending three notes, or
        /// "KEventNote:3-Error" if that request threw. Without a date, the last history event sets
        /// the start, or MinValue with a null Since when there is none. With a date, SinceDateTime
        /// stays unset.
        /// </summary>
        public async Task<string> SyncOnlyPush2(int TerritoryId,DateTime? date = null)
        {
            string surlPush = string.Format(Constants.UrlPushSync, DrameVik.Global.Default.Sesion.Service);
            Uri urlPush = new Uri(surlPush);
            SyncArray entry = new SyncArray();
            entry.Territory = TerritoryId;
            DateTimeOffset lastSync = DateTimeOffset.MinValue;
            SyncArray eventObject = new SyncArray();
            if (!date.HasValue)
            {
                var ksCentralEvent = _syncHistoryService.GetLastEvent();
                if (ksCentralEvent != null)
                {
                    entry.Since = Convert.ToString(ksCentralEvent.SynchronizationDatetime);
                    lastSync = (DateTimeOffset)ksCentralEvent.SynchronizationDatetime;
                    entry.SinceDateTime = lastSync;
                }
            }
            else
            {
                entry.Since = Convert.ToString(date.Value);
                lastSync = (DateTimeOffset)date.Value;
            }

            #region Meter uno por uno los objetos a sincronizar
            // These empty instances only tell GetSelectedObjectsToPush which kind to gather. The
            // list order is the order of the requests and of the report lines.
            List<object> sObjects = new List<object>();
            sObjects.Add(new KEvent());
            sObjects.Add(new KEventInventory());
            sObjects.Add(new KEventSample());
            sObjects.Add(new KEventProduct());
            sObjects.Add(new KEventMaterial());
            sObjects.Add(new KEventNote());
            sObjects.Add(new KEventImages());
            StringBuilder oSb = new StringBuilder();
            foreach (var item in sObjects)
            {
                // The runtime type name labels both the log messages and the report line.
                var sName = item.GetType().Name;
                // This call sits outside the try, so an exception while gathering ends the whole
                // method instead of being reported for that kind.
                var entryPush = _eventService.GetSelectedObjectsToPush(lastSync, entry.Since, TerritoryId, item);
                try
                {
                    // An empty array sends no request but still adds a zero-count line to the
                    // report.
                    if (entryPush.Length > 0)
                    {
                        Write("Mandar " + sName);
                        await SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, entryPush);
                        Write("Terminado " + sName);
                        oSb.AppendLine(sName + ":" + entryPush.Length.ToString());
                    }
                    else
                        oSb.AppendLine(sName + ":" + entryPush.Length.ToString());
                }
                catch (Exception ex)
                {
                    // The error line keeps the count that was attempted, so the report shows how
                    // many records of that kind were not confirmed.
                    oSb.AppendLine(sName + ":" + entryPush.Length.ToString() + "-Error");
                    Write("Error en: " + ex.Message) ;
                }
            }
            #endregion

            return oSb.ToString();
        }

        /// <summary>
        /// Repeats the last stage of Sync on its own: write a local history row, then push it to
        /// the session-formatted push URL. It returns false instead of throwing when the push
        /// fails. The local row has been written by then either way.
        /// </summary>
        public async Task<bool> SetAndSyncLasHistoryInfo(int TerritoryId)
        {
            var urlPush = new Uri(string.Format(DrameVik.Constants.UrlPushSync, DrameVik.Global.Default.Sesion.Service));

            _eventService.SaveSyncHistory(TerritoryId);

            var ksCentralEvent = _syncHistoryService.GetLastEvent();
            var entry2 = new SyncArray();
            entry2.Territory = TerritoryId;
            entry2.SynchDataInfo = new List<KSynchronizationHistory>() { ksCentralEvent }.ToArray();
            entry2.Since = null;
            entry2.SinceDateTime = null;
            entry2.IsComplete = false;
            try
            {
                Write("Push Synch history");
                SyncArray response = await SendRequestAsync<SyncArray>(urlPush, HttpMethod.Post, _headers, entry2);
                return true;
            }
            catch (Exception ex)
            {
                Write("Error en Push Sync:" + ex.InnerException?.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same shape as GetSampleInfo, against the promotional material template. Returns Prod as
        /// a list, or null for a null response.
        /// </summary>
        public async Task<List<SampleEntryModel>> GetPromotionalMaterialInfo()
        {
            var url2 = string.Format(Constants.UrlPullPromoMaterialShipment, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Pull material data");
                var input = new ShipmentInfo() { TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID };
                var result = await SendRequestAsync<ShipmentInfo>(url, HttpMethod.Post, _headers, input);
                if (result != null)
                {
                    return result.Prod.ToList();
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en Pull material data\":" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Stores material only when the pulled list has at least one entry.
        /// </summary>
        public async Task SetMaterialData()
        {
            var data = await GetPromotionalMaterialInfo();

            if (data != null && data.Count > 0)
            {
                _eventService.SaveMaterialData(data);
            }
        }

        /// <summary>
        /// Posts the local system user's id as the request body. The response is not used; success
        /// means the post completed without throwing.
        /// </summary>
        public async Task RecoverUserPassword()
        {
            var url2 = string.Format(Constants.UrlEmailRecovery, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                Write("Post User pass");
                var sUserId = GetUserId();
                var result = await SendRequestAsync<ShipmentInfo>(url, HttpMethod.Post, _headers, sUserId);
                
            }
            catch (Exception ex)
            {
                Write("Error en Post User pass\":" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the system user from the local database and sends its SystemUserId as text.
        /// </summary>
        private string GetUserId()
        {
            var oSellerId = _eventService.GetSystemUser();
            return oSellerId.SystemUserId.ToString();
        }

        /// <summary>
        /// Pulls statistic 1 data and stores it as event coverage data, but only when the list is
        /// non-empty.
        /// </summary>
        public async Task SetCoverageData()
        {
            var data = await GetStatisctic1Info();

            if (data != null && data.Count > 0)
            {
                _eventService.SaveEventCoverageData(data);
            }
        }

        /// <summary>
        /// The template takes both the session Service and the TerritoryID. A plain GET with a
        /// fresh HttpClient and no _headers. A non-success status returns null. Network or JSON
        /// errors are logged and rethrown.
        /// </summary>
        public async Task<List<StatiscticEntryModel>> GetStatisctic1Info()
        {
            var url2 = string.Format(Constants.UrlGetStatistic1, DrameVik.Global.Default.Sesion.Service, DrameVik.Global.Default.Sesion.TerritoryID);

            var url = new Uri(url2);
            try
            {
                var httpClient = new HttpClient();
                var jsonString = new StringContent(JsonConvert.SerializeObject(DrameVik.Global.Default.Sesion.TerritoryID),
                                                Encoding.UTF8,
                                                "application/json");
                var httpResponse = await httpClient.GetAsync(url);


                // Only a 2xx status is read and deserialized, so an error body never reaches
                // JsonConvert.
                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseString = await httpResponse.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<List<StatiscticEntryModel>>(responseString);
                    return result;
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en GetStatisctic1Info\":" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The caller supplies both URL and body. The body is serialized with Newtonsoft and posted
        /// as UTF-8 JSON without the API-version header. Returns null on a non-success status and
        /// rethrows exceptions.
        /// </summary>
        public async Task<SyncArray> PullData2(Uri url, SyncArray entry)
        {
            try
            {
                var httpClient = new HttpClient();
                var jsonString = new StringContent(JsonConvert.SerializeObject(entry),
                                                Encoding.UTF8,
                                                "application/json");
                var httpResponse = await httpClient.PostAsync(url, jsonString);

                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseString = await httpResponse.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<SyncArray>(responseString);
                    return result;
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en PullData2\":" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Clears the customer Rx data in the local database via DBService.
        /// </summary>
        public void RefreshCustomerRx()
        {
            _eventService.CleanCustomerRxSchema();
        }

        /// <summary>
        /// Posts the caller's filter, stores the total through SaveCustomerRxTotal, and returns the
        /// same response.
        /// </summary>
        public async Task<CustomerRxInfo> GetCustomerRxTotalInfo(CustomerRxInfo input)
        {
            var url2 = string.Format(Constants.UrlPullCustomerRxTotal, DrameVik.Global.Default.Sesion.Service);
            var url = new Uri(url2);
            try
            {
                var result = await SendRequestAsync<CustomerRxInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SaveCustomerRxTotal(result);

                return result;
            }
            catch (Exception ex)
            {
                Write("Error en Pull GetCustomerRxTotalInfo:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the total query, saving through SaveCustomerRxMarketProduct.
        /// </summary>
        public async Task<CustomerRxInfo> GetCustomerRxMarketProduct(CustomerRxInfo input)
        {
            var url2 = string.Format(Constants.UrlPullCustomerRxMarketProduct, DrameVik.Global.Default.Sesion.Service);
            var url = new Uri(url2);
            try
            {
                var result = await SendRequestAsync<CustomerRxInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SaveCustomerRxMarketProduct(result);

                return result;
            }
            catch (Exception ex)
            {
                Write("Error en Pull GetCustomerRxMarketProduct:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same flow again, saving through SaveCustomerRxMarketShare.
        /// </summary>
        public async Task<CustomerRxInfo> GetCustomerRxMarketShare(CustomerRxInfo input)
        {
            var url2 = string.Format(Constants.UrlPullCustomerRxMarketShare, DrameVik.Global.Default.Sesion.Service);
            var url = new Uri(url2);
            try
            {
                var result = await SendRequestAsync<CustomerRxInfo>(url, HttpMethod.Post, _headers, input);

                _eventService.SaveCustomerRxMarketShare(result);

                return result;
            }
            catch (Exception ex)
            {
                Write("Error en Pull GetCustomerRxMarketShare:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Posts the id together with the optional name and email, both of which default to empty
        /// text. The response is discarded and the method returns null once the post succeeds.
        /// </summary>
        public async Task<List<SampleEntryModel>> GetCryptoCenso(string Id, string Nombre = "", string Correo = "")
        {
            var url2 = string.Format(Constants.UrlPullCryptoCenso, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                var input = new SyncCrypto();
                input.id = Id;
                input.Email = Correo;
                input.nombre = Nombre;

                Write("Post Censo Mail");
                var result = await SendRequestAsync<ShipmentInfo>(url, HttpMethod.Post, _headers, input);
            }
            catch (Exception ex)
            {
                Write("Error en Post User pass\":" + ex.Message);
                throw ex;
            }

            return null;
        }

        /// <summary>
        /// Only the customer and census ids, the contact type, the signature bytes and the notice
        /// text come from the caller. Latitude and longitude are sent as 0, and IP and Mac as the
        /// fixed text "000". The response is not used and null is returned after a successful post.
        /// </summary>
        public async Task<List<SampleEntryModel>> RegistrarCenso(string Customer_id, string PromocionalCensusDetId, string PromocionalCensus_id, string ContactType, byte[] Firma,string Aviso_Priv)
        {
            var url2 = string.Format(Constants.UrlPullregistrarCenso, DrameVik.Global.Default.Sesion.Service);

            var url = new Uri(url2);
            try
            {
                var input = new SyncInsertCenso();
                input.Customer_id = Customer_id;
                input.PromocionalCensusDetId = PromocionalCensusDetId;
                input.PromocionalCensus_id = PromocionalCensus_id;
                input.ContactType = ContactType;
                input.latitude = 0;
                input.longitud = 0;
                input.IP = "000";
                input.Mac = "000";
                input.Firma = Firma;
                input.Aviso_Priv = Aviso_Priv;

                Write("Post Registro Censo");
                var result = await SendRequestAsync<string>(url, HttpMethod.Post, _headers, input);
            }
            catch (Exception ex)
            {
                Write("Error en Post User pass\":" + ex.Message);
                throw ex;
            }

            return null;
        }

        /// <summary>
        /// Sends a GET with an empty-string body through SendRequestAsync. The result is not kept
        /// and the method returns null after a successful call.
        /// </summary>
        public async Task<List<EventCensoModel>> GetListCenso()
        {
            var entry = new SyncArray();
            List<EventCensoModel> lCen = new List<EventCensoModel>();

            var url2 = string.Format(Constants.UrlListCenso, DrameVik.Global.Default.Sesion.Service);
            
            var url = new Uri(url2);
            try
            {
                Write("Get Censo List");
                var input = new SyncCrypto();
                var result = await SendRequestAsync<Models.KCensusEntry>(url, HttpMethod.Get, _headers, "");
            }
            catch (Exception ex)
            {
                Write("Error en Post User pass\":" + ex.Message);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Pulls customer coverage and saves it only if at least one entry came back.
        /// </summary>
        public async Task SetCoberturaClientesData()
        {
            var data = await GetCoberturaClientesInfo();

            if (data != null && data.Count > 0)
            {
                _eventService.SaveCoberturaClientesData(data);
            }
        }

        /// <summary>
        /// Same GET pattern as GetStatisctic1Info: Service and TerritoryID go into the URL, null is
        /// returned on a non-success status, and the log text reuses the statistic method's name.
        /// </summary>
        public async Task<List<CoberturaClientes>> GetCoberturaClientesInfo()
        {
            var url2 = string.Format(Constants.UrlGetCoberturaClientes, DrameVik.Global.Default.Sesion.Service, DrameVik.Global.Default.Sesion.TerritoryID);

            var url = new Uri(url2);
            try
            {
                var httpClient = new HttpClient();
                var jsonString = new StringContent(JsonConvert.SerializeObject(DrameVik.Global.Default.Sesion.TerritoryID),
                                                Encoding.UTF8,
                                                "application/json");
                var httpResponse = await httpClient.GetAsync(url);


                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseString = await httpResponse.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<List<CoberturaClientes>>(responseString);
                    return result;
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en GetStatisctic1Info\":" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Pulls coverage by category and saves it only if the list is non-empty.
        /// </summary>
        public async Task SetcoberturaByCategoriaData()
        {
            var data = await GetcoberturaByCategoriaInfo();

            if (data != null && data.Count > 0)
            {
                _eventService.SaveCoberturaByCategoriaData(data);
            }
        }

        /// <summary>
        /// Same GET-and-deserialize pattern, producing a list of CoberturaByCategoria.
        /// </summary>
        public async Task<List<CoberturaByCategoria>> GetcoberturaByCategoriaInfo()
        {
            var url2 = string.Format(Constants.UrlGetcoberturaByCategoria, DrameVik.Global.Default.Sesion.Service, DrameVik.Global.Default.Sesion.TerritoryID);

            var url = new Uri(url2);
            try
            {
                var httpClient = new HttpClient();
                var jsonString = new StringContent(JsonConvert.SerializeObject(DrameVik.Global.Default.Sesion.TerritoryID),
                                                Encoding.UTF8,
                                                "application/json");
                var httpResponse = await httpClient.GetAsync(url);


                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseString = await httpResponse.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<List<CoberturaByCategoria>>(responseString);
                    return result;
                }
                else return null;
            }
            catch (Exception ex)
            {
                Write("Error en GetStatisctic1Info\":" + ex.Message);
                throw ex;
            }
        }

    }
}
