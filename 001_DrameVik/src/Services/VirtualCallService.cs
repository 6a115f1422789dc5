/*
 * Queries and publishes virtual visits through the VisitaVirtual `VisitAdapter`, always against
 * its PROD environment. `GetStatus` fetches a visit's report and copies its status, start and end
 * times, media events, presented resources and poll answers into a `VirtualCallResponse`, together
 * with the raw JSON of the report. `PostEvent` copies the call's schedule, agent, customer,
 * resources, questions and optional resources into a `PublishVisitRequest` and pushes it. Adapter
 * failures come back as `Error` and `MessageError` on the response rather than as exceptions.
 */
using DrameVik.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VisitaVirtual;
using VisitaVirtual.DTOs;
using MediaEvent = DrameVik.Models.MediaEvent;
using PollAnswer = DrameVik.Models.PollAnswer;
using ResourceUse = DrameVik.Models.ResourceUse;

namespace DrameVik.Services
{
    public class VirtualCallService
    {
        public async Task<VirtualCallResponse> GetStatus(VirtualCallRequest item)
        {
            var response = new VirtualCallResponse();

            try
            {
                var adapter = new VisitAdapter(VisitaVirtual.Environment.PROD);

                var getVisitReportRequest = new GetVisitReportRequest
                {
                    visitId = item.EventId
                };

                // If the adapter throws here, or `result` is null so that reading `status` throws,
                // the outer catch returns a response with only `Error` and `MessageError` set.
                var result = await adapter.GetVisitStatus(getVisitReportRequest);

                // The report is serialized before any mapping, so `RawResponse` holds the complete
                // report even when a later mapping step fails.
                var rawdata = JsonConvert.SerializeObject(result);

                response.Status = (Enum.VisitStatus)result.status;

                // Any exception inside this block is discarded, and the fields mapped before it
                // stay set. For example, a throw while mapping `presented` leaves `MediaEvents`
                // filled, `Presented` and `SurveyResult` unset, and `RawResponse` still assigned.
                try
                {
                    // A failed date conversion leaves both dates at their defaults but still lets
                    // the lists below be mapped.
                    try
                    {
                        response.StartDateTime = Extend.ToTimeOffset(result.startedAt).ToSafeDateTime2();
                        response.EndDateTime = Extend.ToTimeOffset(result.endedAt).ToSafeDateTime2();
                    }
                    catch (Exception x) { }

                    var list_media_event = new List<MediaEvent>();

                    // A null collection in the report gives an empty array rather than a null one.
                    if (result.mediaEvents != null)
                    {
                        foreach (var evt in result.mediaEvents)
                        {
                            var media_evt = new MediaEvent();
                            media_evt.partyId = evt.partyId;
                            media_evt.eventType = (Enum.MediaEvtType)evt.eventType;
                            media_evt.postedAt = evt.postedAt;

                            list_media_event.Add(media_evt);
                        }
                    }

                    response.MediaEvents = list_media_event.ToArray();



                    var list_presented = new List<ResourceUse>();

                    if (result.presented != null)
                    {
                        foreach (var evt in result.presented)
                        {
                            var p = new ResourceUse();
                            p.resourceId = evt.resourceId;
                            p.viewLength = evt.viewLength;
                            p.pageNumber = evt.pageNumber;

                            list_presented.Add(p);
                        }
                    }
                    response.Presented = list_presented.ToArray();


                    var list_answers = new List<PollAnswer>();

                    if (result.responses != null)
                    {
                        foreach (var evt in result.responses)
                        {
                            var a = new PollAnswer();
                            a.answer = evt.answer;
                            a.questionId = evt.questionId;

                            list_answers.Add(a);
                        }
                    }

                    response.SurveyResult = list_answers.ToArray();

                }
                catch (Exception ex) { }

                // This is reached only when `GetVisitStatus` succeeds and status is read.
                response.RawResponse = rawdata;
            }
            catch (Exception ex)
            {
                response.Error = true;
                response.MessageError = ex.Message;
            }

            return response;
        }

        public async Task<VirtualCallResponse> PostEvent(VirtualCallRequest item)
        {

            // The clock value is kept and only `Kind` is cleared, so the start is sent as a local
            // wall-clock time with no UTC or local marking.
            var localStartDateTime = DateTime.SpecifyKind(item.Info.StarDate, DateTimeKind.Unspecified); ;

            // Everything up to the `try` runs unguarded. A null `Info`, `Resources`, `Questions`
            // or `OptionalResources` throws to the caller instead of setting `Error`.
            var requestSend = new PublishVisitRequest()
            {
                visitId = item.EventId,
                startsAt = localStartDateTime,
                expiresAt = localStartDateTime.AddHours(24),
                accountId = Global.Default.Sesion.Service,
                accountName = Global.Default.Sesion.TerritoryDescriptionForVc,
                logoUrl = $"https://www.crm-files.example/filesvc/{Global.Default.Sesion.Service}/logo.png",
                agentId = item.Info.EmployeeId.ToString(),
                agentName = item.Info.EmployeeName,
                emailSubject = item.Info.Subject,
                medicId = item.CustomerId,
                medicLastName = item.Info.LastName,
                medicEmail = item.Info.EmailTo,
            };

            var _list_products = new List<VisitaVirtual.DTOs.Resource>();

            foreach (var p in item.Info.Resources)
            {
                _list_products.Add(new VisitaVirtual.DTOs.Resource()
                {
                    name = p.name,
                    estimatedTime = p.estimatedTime,
                    notes = p.notes,
                    productId = p.productId,
                    resourceId = p.resourceId,
                    sequence = p.sequence,
                    url = p.url
                });
            }

            requestSend.resources = _list_products.ToArray();

            var _list_questions = new List<VisitaVirtual.DTOs.PollQuestion>();

            foreach (var q in item.Info.Questions)
            {
                _list_questions.Add(new VisitaVirtual.DTOs.PollQuestion()
                {

                    question = q.question,
                    questionId = q.questionId,
                    options = q.options,
                    questionType = (QuestionType)Convert.ToInt32(q.questionType),
                    sequence = q.sequence
                });
            }

            requestSend.questions = _list_questions.ToArray();


            var _list_optionalResource = new List<VisitaVirtual.DTOs.Resource>();

            foreach (var p in item.Info.OptionalResources)
            {
                _list_optionalResource.Add(new VisitaVirtual.DTOs.Resource()
                {
                    name = p.name,
                    estimatedTime = p.estimatedTime,
                    notes = p.notes,
                    productId = p.productId,
                    resourceId = p.resourceId,
                    sequence = p.sequence,
                    url = p.url
                });
            }

            requestSend.optionalResources = _list_optionalResource.ToArray();

            var response = new VirtualCallResponse();

            try
            {
                var adapter = new VisitAdapter(VisitaVirtual.Environment.PROD);

                await adapter.PushVisit(requestSend);

                // `PushVisit` returns nothing that is kept, so a successful push is signalled only
                // by `Error` staying false and an empty `RawResponse`.
                response.RawResponse = "";
            }
            catch (Exception ex)
            {
                response.Error = true;
                response.MessageError = ex.Message;
            }

            return response;
        }
    }
}
