/*
 * Entry point for callers: it picks the endpoint prefix from the environment, validates a visit
 * before sending it, and fetches visit reports through the shared RESTClient.
 */
using System;
using System.Threading.Tasks;
using VisitaVirtual.DTOs;
using VisitaVirtual.Validators;
using FluentValidation;

namespace VisitaVirtual {
	public class VisitAdapter {

		public VisitAdapter(Environment env) {
			switch (env) {
				case Environment.DEV:
					// Endpoints become names such as "dev_publishTempVisit", while PROD uses the
					// bare names.
					_envPrefix = "dev_";
					break;

				case Environment.TEST:
					_envPrefix = "test_";
					break;

				case Environment.PROD:
					_envPrefix = "";
					break;
			}

			_client = RESTClient.GetInstance(_envPrefix);

		}

		public async Task PushVisit(PublishVisitRequest request) {

			//Validate input
			VisitValidator validator = new VisitValidator();
			// If any rule fails, this throws ValidationException before any network call is made.
			validator.ValidateAndThrow(request);

			await _client.PublishVisit(request);

		}

		public async Task<GetVisitReportResponse> GetVisitStatus(GetVisitReportRequest request) {

			var resp =  await _client.GetVisitReport(request.visitId);

			return resp;

		}

		private string _envPrefix;
		private RESTClient _client;
	}
}
