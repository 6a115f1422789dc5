/*
 * Sends app records to a remote web service as JSON over HTTP and returns the server's reply
 * parsed back into a model. Nearly every method follows the same path. It fills a Constants URL
 * template with the session's Service value, serializes the argument with Json.NET, and POSTs it
 * as UTF-8 application/json through the single HttpClient. It then deserializes the response body
 * into the same type that was sent. The two customer searches issue GET requests with query
 * parameters instead, and SaveGps and ValidateInitSync build their address without the session. A
 * non-success status ends the call with an Exception whose message is the status code name.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace DrameVik.Services
{
    /// <summary>
    /// The HttpClient is the only field, so the session is read at call time. A change to
    /// Global.Default.Sesion.Service between calls is picked up by the next request.
    /// </summary>
    public class ApiService
    {
        /// <summary>
        /// One client is created per ApiService and reused for every request it sends, instead of
        /// building a new client per call.
        /// </summary>
        private HttpClient _client;

        public ApiService()
        {
            _client = new HttpClient();
        }

        /// <summary>
        /// Returns a new EventEntry parsed from the reply body, not the instance passed in. Any
        /// field the server sets or changes appears only in the returned object.
        /// </summary>
        public async Task<EventEntry> SaveEvent(EventEntry item)
        {
            // string.Format inserts the session's Service value wherever the template has {0}. If
            // Global.Default.Sesion is null, this line throws before any request goes out.
            var uri = new Uri(string.Format(Constants.UrlPostEvent, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            // StringContent labels the body application/json; charset=utf-8, and the same content
            // setup is repeated in every POST method below.
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            // Network failures and timeouts are thrown by PostAsync itself, as
            // HttpRequestException or TaskCanceledException. They never reach the status check
            // below.
            var response = await _client.PostAsync(uri, content);
            // IsSuccessStatusCode is true only for codes 200 through 299.
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EventEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                // This is reached only for a status outside 200 through 299, because the success
                // branch returns. The message is the enum name, so 404 gives "NotFound", while a
                // code with no enum name gives its number, such as "499". The response body is not
                // included.
                throw new Exception(response.StatusCode.ToString());
            }
        }
        /// <summary>
        /// Runs the same round trip for a customer record against UrlPostCustomer and returns the
        /// server's copy.
        /// </summary>
        public async Task<CustomerEntry> SaveCustomer(CustomerEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomer, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }
        /// <summary>
        /// Sends the whole serialized EventEntry, the same type as SaveEvent, but to
        /// UrlPostEventStatus. Only the endpoint separates a status update from a full event save.
        /// </summary>
        public async Task<EventEntry> SaveEventStatus(EventEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostEventStatus, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EventEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a sample record to UrlPostSample and returns the parsed reply.
        /// </summary>
        public async Task<SampleEntry> SaveSample(SampleEntry item)
        {

            var uri = new Uri(string.Format(Constants.UrlPostSample, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<SampleEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }
        /// <summary>
        /// Posts a material record to UrlPostMaterial and returns the parsed reply.
        /// </summary>
        public async Task<MaterialEntry> SaveMaterial(MaterialEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostMaterial, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<MaterialEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts user info to UrlPostUser and returns the server's version of it.
        /// </summary>
        public async Task<UserInfoEntry> SaveUser(UserInfoEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostUser, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserInfoEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts the message entry to UrlPostReadMessage and returns the parsed reply.
        /// </summary>
        public async Task<MessageEntry> SaveReadMessage(MessageEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostReadMessage, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<MessageEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts an activity to UrlPostActivity and returns the parsed reply.
        /// </summary>
        public async Task<ActivityEntry> SaveActivity(ActivityEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostActivity, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ActivityEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }
        /// <summary>
        /// Only a non-2xx status throws here. If the server answers a rejected login with 200, it
        /// comes back as an ordinary UserValidationInfo, so callers must inspect the returned
        /// fields. This method still needs Global.Default.Sesion.Service to be set.
        /// </summary>
        public async Task<UserValidationInfo> ValidateUserLogin(UserValidationInfo item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostUserValidation, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<UserValidationInfo>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Apart from how the address is built, this follows the same JSON round trip and
        /// throw-on-failure as the other save methods.
        /// </summary>
        public async Task<GpsEntry> SaveGps(GpsEntry item, string service)
        {
            // The service value comes from the caller instead of the session, so this call never
            // reads Global.Default.Sesion.
            var uri = new Uri(string.Format(Constants.UrlPostGps, service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<GpsEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }


        /// <summary>
        /// Sends SystemUser twice: as the JSON body, where an int serializes to a bare number, and
        /// as the territory query value. For example, 42 is posted as body 42 to the address plus
        /// "?territory=42". The reply must parse as an int, which is returned.
        /// </summary>
        public async Task<int> SaveSyncStatus(int SystemUser)
        {
            var uri = new Uri(string.Format(Constants.UrlPostUserSyncStatus, Global.Default.Sesion.Service));

            var json = JsonConvert.SerializeObject(SystemUser);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            // Adding a string to a Uri calls Uri.ToString(), so PostAsync receives a string
            // address here rather than the Uri object.
            var response = await _client.PostAsync(uri + "?territory=" + SystemUser.ToString(), content);
            if (response.IsSuccessStatusCode)
            {
                var result = JsonConvert.DeserializeObject<int>(
                    await response.Content.ReadAsStringAsync());

                return result;

            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a contact log entry to UrlPostCustomerContactLog and returns the parsed reply.
        /// </summary>
        public async Task<CustomerContactLogEntry> SaveCustomerContactLog(CustomerContactLogEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomerContactLog, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerContactLogEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a customer note to UrlPostCustomerNote and returns the parsed reply.
        /// </summary>
        public async Task<CustomerNoteEntry> SaveCustomerNote(CustomerNoteEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomerNote, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerNoteEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }
        /// <summary>
        /// Posts a note clarification to UrlPostEventNoteClarification and returns the parsed
        /// reply.
        /// </summary>
        public async Task<EventNoteClarificationEntry> SaveEventNoteClarification(EventNoteClarificationEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostEventNoteClarification, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<EventNoteClarificationEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a customer relation to UrlPostCustomerRelation and returns the parsed reply.
        /// </summary>
        public async Task<CustomerRelationEntry> SaveCustomerRelation(CustomerRelationEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomerRelation, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerRelationEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Sends no body: it GETs the search endpoint with the territory and two name filters in
        /// the query string and returns the list the server sends. An empty JSON array gives an
        /// empty list.
        /// </summary>
        public async Task<List<CustomerSearchEntryModel>> SearchCustomer(string s1, string s3)
        {
            // Null names become empty strings, and each name is percent-encoded, so "Ana Maria"
            // becomes name1=Ana%20Maria and a space or & cannot break the query. s1 fills name1
            // and s3 fills name3, and there is no name2 parameter. TerritoryID comes from the
            // session, not from the caller.
            var uri = new Uri(string.Format(Constants.UrlGetSearchCustomer, Global.Default.Sesion.Service) +
             string.Format("?TerritoryId={0}&name1={1}&name3={2}", Global.Default.Sesion.TerritoryID.ToString(),
                 Uri.EscapeDataString(s1 ?? string.Empty), Uri.EscapeDataString(s3 ?? string.Empty)));


            var response = await _client.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {


                return JsonConvert.DeserializeObject<List<CustomerSearchEntryModel>>(
                    await response.Content.ReadAsStringAsync());


            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Builds the same query as SearchCustomer, but against UrlGetSearchCustomerOnline. The
        /// reply is parsed into CustomerSearchEntryModel2, a different element type from the one
        /// SearchCustomer returns.
        /// </summary>
        public async Task<List<CustomerSearchEntryModel2>> SearchCustomerOnline(string s1, string s3)
        {
            var uri = new Uri(string.Format(Constants.UrlGetSearchCustomerOnline, Global.Default.Sesion.Service) +
                string.Format("?TerritoryId={0}&name1={1}&name3={2}", Global.Default.Sesion.TerritoryID.ToString(),
                    Uri.EscapeDataString(s1 ?? string.Empty), Uri.EscapeDataString(s3 ?? string.Empty)));


            var response = await _client.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<List<CustomerSearchEntryModel2>>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Performs the lookup as a POST: the whole CustomerEntry is serialized as the body, and
        /// the result is the server's copy. Which field the server matches on is not decided here.
        /// </summary>
        public async Task<CustomerEntry> GetCustomerById(CustomerEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlGetCustomerById, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a political map entry to UrlPostCustomerPoliticalMap and returns the parsed reply.
        /// </summary>
        public async Task<CustomerPoliticalMapEntry> SaveCustomerPoliticalMap(CustomerPoliticalMapEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomerPoliticalMap, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerPoliticalMapEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts an in/out entry to UrlPostCustomerInOut and returns the parsed reply.
        /// </summary>
        public async Task<CustomerInOutEntry> SaveCustomerInOut(CustomerInOutEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostCustomerInOut, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CustomerInOutEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts survey data to UrlPostSurvey and returns the parsed reply.
        /// </summary>
        public async Task<SurveyEntry> SaveSurveyInfo(SurveyEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostSurvey, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<SurveyEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a to-do module entry to UrlPostToDoModule and returns the parsed reply.
        /// </summary>
        public async Task<ToDoModuleEntry> SaveToDoModuleInfo(ToDoModuleEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostToDoModule, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ToDoModuleEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// UrlPostBeginSync goes through string.Format with no values to insert, so this call never
        /// reads Global.Default.Sesion. It therefore does not depend on a session Service being
        /// set.
        /// </summary>
        public async Task<BeginSyncUserEntry> ValidateInitSync(BeginSyncUserEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostBeginSync));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<BeginSyncUserEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }

        /// <summary>
        /// Posts a virtual call to UrlPostEventVirtualCall and returns the parsed reply.
        /// </summary>
        public async Task<VirtualCallEntry> SaveVirtualCallEvent(VirtualCallEntry item)
        {
            var uri = new Uri(string.Format(Constants.UrlPostEventVirtualCall, Global.Default.Sesion.Service));
            var json = JsonConvert.SerializeObject(item);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<VirtualCallEntry>(
                    await response.Content.ReadAsStringAsync());
            }
            {
                throw new Exception(response.StatusCode.ToString());
            }
        }
    }


}
