/*
 * Data contracts for a virtual call. A request carries an event id, a customer id and call info:
 * the start date, the employee, the recipient, the resources and the poll questions. A response
 * reports an error flag and message, the raw response text, the visit status, start and end times,
 * which resources were presented, media player events and survey answers. ResourceUse carries a
 * resourceId as Resource does, and PollAnswer a questionId as PollQuestion does. Json.NET
 * attributes control how some enum fields serialize.
 */
using DrameVik.Services.Enum;
using Newtonsoft.Json;
using System;

namespace DrameVik.Models
{
    public class VirtualCallRequest
    {
        public string EventId { get; set; }
        public string CustomerId { get; set; }
        public VirtualCallInfo Info { get; set; }
    }
    public class VirtualCallResponse
    {
        public bool Error { get; set; }
        public string MessageError { get; set; }

        public string RawResponse { get; set; }

        public VisitStatus Status { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        /// <summary>
        /// These arrays have no initializer, so a response built in code leaves them null until
        /// they are set.
        /// </summary>
        public ResourceUse[] Presented { get; set; }
        public MediaEvent[] MediaEvents { get; set; }
        public PollAnswer[] SurveyResult { get; set; }
    }

    public class VirtualCallInfo
    {
        public DateTime StarDate { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string Subject { get; set; }
        public string EmailTo { get; set; }
        public string LastName { get; set; }
        public Resource[] Resources { get; set; }
        public Resource[] OptionalResources { get; set; }
        public PollQuestion[] Questions { get; set; }
    }

    public class Resource
    {
        public string resourceId { get; set; }
        public string productId { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string notes { get; set; }
        public int estimatedTime { get; set; }
        public int sequence { get; set; }
    }

    public class PollQuestion
    {
        public string questionId { get; set; }

        public string question { get;set; }
        /// <summary>
        /// StringEnumConverter makes Json.NET write questionType as the enum member name rather
        /// than its number.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public QuestionType questionType { get; set; }
        public string[] options { get; set; }
        public int sequence { get; set; }
    }
    public class ResourceUse
    {
        public string resourceId { get; set; }
        public int viewLength { get; set; }
        public int pageNumber { get; set; }
    }

    // Evento de reproductor multimedia
    public class MediaEvent
    {
        public string partyId { get; set; }

        /// <summary>
        /// Unlike questionType, this enum has no converter, so Json.NET writes eventType as its
        /// numeric value by default.
        /// </summary>
        public MediaEvtType eventType { get; set; }
        public DateTime postedAt { get; set; }
    }
    public class PollAnswer
    {
        public string questionId { get; set; }
        public string answer { get; set; }
    }
}
