/*
 * Data shapes exchanged as JSON with the remote visit service, plus the enums they use. RESTClient
 * serializes requests such as PublishVisitRequest and GetVisitReportRequest, and token and report
 * replies come back inside Wrapper<T>, whose type tag is checked before its value is read.
 * Lowercase property names match the JSON keys because Newtonsoft maps by property name by
 * default.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace VisitaVirtual {
	/// <summary>
	/// Because this enum is named Environment, it hides System.Environment inside this namespace,
	/// so code here that reads environment variables must write System.Environment in full.
	/// </summary>
	public enum Environment {
		DEV = 0,
		TEST,
		PROD
	}

	public enum VisitStatus {
		Scheduled = 0,
		Started,
		InProgress,
		Completed,
		Cancelled
	}

	public enum QuestionType {
		Open = 0,
		Boolean,
		Options
	}

	public enum MediaEvtType {
		MicMute = 0,
		MicOpen,
		VideoMute,
		VideoOpen
	}
}

namespace VisitaVirtual.DTOs {
	public class GetTokenRequest {
		public string username { set; get; }
		public string password { set; get; }
	}

	public class GetTokenResponse {
		public string jwt { set; get; }
	}

	/// <summary>
	/// Reply envelope for the token and report calls: type holds a tag, which GetVisitReport treats
	/// as a failure when it is "ERROR", and value holds the payload.
	/// </summary>
	public class Wrapper<T> {
		public string type { set; get; }
		public T value { set; get; }

	}

	public class GetVisitReportRequest {
		public string visitId { set; get; }
	}

	public class GetVisitReportResponse {
		public string visitId { set; get; }
		/// <summary>
		/// Sent and read as the member name, so Completed travels as the string "Completed" rather
		/// than its number 3.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public VisitStatus status { set; get; }
		public DateTime startedAt { set; get; }
		public DateTime endedAt { set; get; }
		public ResourceUse[] presented { set; get; }
		public MediaEvent[] mediaEvents { set; get; }
		public PollAnswer[] responses { set; get; }
	}

	public class MediaEvent {

		public string partyId { set; get; }
		[JsonConverter(typeof(StringEnumConverter))]
		public MediaEvtType eventType { set; get; }
		public DateTime postedAt { set; get; }
	}

	public class PollAnswer {
		public string questionId { set; get; }
		public string answer { set; get; }
	}

	public class PollQuestion {
		public string questionId { set; get; }
		public string question { set; get; }
		[JsonConverter(typeof(StringEnumConverter))]
		public QuestionType questionType { set; get; }
		public string[] options { set; get; }
		public int sequence { set; get; }
	}

	public class PublishVisitRequest{
		public string visitId { set; get; }
		public DateTime startsAt { set; get; }
		public DateTime expiresAt { set; get; }
		public string accountId { set; get; }
		public string accountName { set; get; }
		public string logoUrl { set; get; }
		public string emailSubject { set; get; }
		public string agentId { set; get; }
		public string agentName { set; get; }
		public string medicId { set; get; }
		public string medicLastName { set; get; }
		public string medicEmail { set; get; }
		public Resource[] resources { set; get; }
		public Resource[] optionalResources { set; get; }
		public PollQuestion[] questions { set; get; }
	}

	/// <summary>
	/// Has no members, so nothing from a publish reply's body is kept and only the HTTP outcome
	/// matters.
	/// </summary>
	public class PublishVisitResponse {

	}

	public class Resource {
		public string resourceId { set; get; }
		public string productId { set; get; }
		public string name { set; get; }
		public string url { set; get; }
		public string notes { set; get; }
		public int estimatedTime { set; get; }
		public int sequence { set; get; }
	}

	public class ResourceUse {
		public string resourceId { set; get; }
		public int viewLength { set; get; }
		public int pageNumber { set; get; }
	}


}
