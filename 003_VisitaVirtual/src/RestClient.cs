/*
 * Sends visit publish and report calls to the remote service through one token-authenticated HTTP
 * client shared across the process. GetInstance builds a single RESTClient, and its header handler
 * calls CheckToken so each request carries a JWT that GetToken fetched and that is reused for up
 * to 60 minutes. The prefix is put in front of each endpoint name to select the environment, and
 * HTTP errors are rethrown as ServerErrorException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Security.Cryptography;
using VisitaVirtual.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tiny.RestClient;

namespace VisitaVirtual {
	public class RESTClient {

		private RESTClient(string prefix) {
			_prefix = prefix;
			_client = new TinyRestClient(new HttpClient(), _baseUrl);
			_client.Settings.DefaultTimeout = TimeSpan.FromSeconds(15);
			_client.Settings.CalculateHeadersHandler = async () => {
				await CheckToken();
				var headers = new Headers(){
					{"Authorization" , _jwt}
				};
				return headers;
			};
		}

		/// <summary>
		/// The lock is double-checked so that concurrent first calls build only one instance; the
		/// first call's prefix is kept, and any later prefix is ignored.
		/// </summary>
		public static RESTClient GetInstance(String prefix) {
			if (_instance == null) {
				lock (syncLock) {
					if(_instance == null) {
						_instance = new RESTClient(prefix);
					}
				}
			}
			return _instance;
		}

		public async Task PublishVisit(PublishVisitRequest req) {
			try {
				var resp = await _client.PostRequest<PublishVisitRequest>(_prefix + "publishTempVisit", req).ExecuteAsync<PublishVisitResponse>();
			} catch (HttpException ex) {
				// For a 500, the reason phrase is appended to the message, while other HTTP errors
				// keep only the message.
				if (ex.StatusCode == HttpStatusCode.InternalServerError)
					throw new ServerErrorException(ex.Message + " " + ex.ReasonPhrase);

				throw new ServerErrorException(ex.Message);

			} catch (ConnectionException connex) {
				throw connex;
			} catch (TimeoutException timex) {
				throw timex;
			}
			return;
		}

		public async Task<GetVisitReportResponse> GetVisitReport(string visitId) {
			try {
				GetVisitReportRequest req = new GetVisitReportRequest() {
					visitId = visitId
				};
				// The payload is read as Object and then re-serialized and parsed into
				// GetVisitReportResponse below, once the type tag has been checked. Only
				// HttpException is translated here; other exceptions pass through.
				var resp = await _client.PostRequest<GetVisitReportRequest>(_prefix + "getVisitReportTemp", req).ExecuteAsync<Wrapper<Object>>();

				if(resp.type == "ERROR") {
					throw new ServerErrorException("Visit not found");
				}

				//Convert the object to a string
				string objJson = JsonConvert.SerializeObject(resp.value);

				//Parse the object
				var re = JsonConvert.DeserializeObject<GetVisitReportResponse>(objJson);
				
				return re;
			} catch (HttpException ex) {
				if (ex.StatusCode == HttpStatusCode.InternalServerError)
					throw new ServerErrorException(ex.Message + " " + ex.ReasonPhrase);

				throw new ServerErrorException(ex.Message);
			}
			
		}

		private async Task CheckToken() {
			if (_jwt == null) {
				_jwt = await GetToken();
				_issuedAt = DateTime.Now;
			}

			else {
				// A token older than 60 minutes is replaced, so a token issued at 09:00 is
				// refetched by a call at 10:01.
				if(DateTime.Now > _issuedAt.AddMinutes(60)) {
					_jwt = await GetToken();
					_issuedAt = DateTime.Now;
				}
			}

			
		}

		private async Task<string> GetToken() {
			// Uses its own client without the header handler, because going through _client would
			// call CheckToken again and recurse.
			var tokenClient = new TinyRestClient(new HttpClient(), _baseUrl);
			tokenClient.Settings.DefaultTimeout = TimeSpan.FromSeconds(15);

			var req = new GetTokenRequest() {
				username = System.Environment.GetEnvironmentVariable("VISITAVIRTUAL_USERNAME") ?? "YOUR_USERNAME",
				password = System.Environment.GetEnvironmentVariable("VISITAVIRTUAL_PASSWORD") ?? "YOUR_PASSWORD"
			};

			var resp = await tokenClient.PostRequest(_prefix + "getToken").AddContent(req).ExecuteAsync<Wrapper<GetTokenResponse>>();

			return resp.value.jwt;
		}


		private string _prefix;
		private TinyRestClient _client;
		private string _jwt = null;
		private DateTime _issuedAt;


		private static object syncLock = new object();
		private static RESTClient _instance = null;
		private string _baseUrl = System.Environment.GetEnvironmentVariable("VISITAVIRTUAL_BASE_URL") ?? "https://functions.example";

	}
}
