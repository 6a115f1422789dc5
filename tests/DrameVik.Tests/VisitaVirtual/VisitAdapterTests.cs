/*
 * Exercises VisitAdapter against the functions server that the VisitaVirtual collection fixture
 * starts and points the client at before any test runs. Visit builds a complete request with a
 * window that opened five minutes ago, ends in an hour, and has two resources. A published visit
 * is then looked up by its id. An invalid request is expected to throw a ValidationException, and
 * a later lookup of its id must fail just as the lookup of an id that was never sent does.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
using VisitaVirtual;
using VisitaVirtual.DTOs;
using Xunit;

namespace DrameVik.Tests.VisitaVirtual
{
    [Collection("VisitaVirtual")]
    public class VisitAdapterTests
    {
        /// <summary>
        /// Qualified with global:: because both System and VisitaVirtual are imported and each
        /// declares an Environment type.
        /// </summary>
        private readonly VisitAdapter _adapter = new VisitAdapter(global::VisitaVirtual.Environment.TEST);

        private static PublishVisitRequest Visit(string visitId)
        {
            return new PublishVisitRequest
            {
                visitId = visitId,
                startsAt = DateTime.Now.AddMinutes(-5),
                expiresAt = DateTime.Now.AddHours(1),
                accountId = "A1",
                accountName = "Laboratorio",
                logoUrl = "http://127.0.0.1/logo.png",
                agentId = "R1",
                agentName = "Ana Pérez",
                medicId = "M1",
                medicLastName = "García",
                medicEmail = "garcia@correo.example",
                resources = new[]
                {
                    new Resource { resourceId = "res-1", productId = "P1", name = "Folleto", url = "http://127.0.0.1/folleto.pdf" },
                    new Resource { resourceId = "res-2", productId = "P2", name = "Video", url = "http://127.0.0.1/video.mp4" }
                }
            };
        }

        [Fact]
        public async Task PublishedVisitIsReportedInProgressWithItsResources()
        {
            await _adapter.PushVisit(Visit("visita-1"));

            var report = await _adapter.GetVisitStatus(new GetVisitReportRequest { visitId = "visita-1" });

            Assert.Equal("visita-1", report.visitId);
            Assert.Equal(VisitStatus.InProgress, report.status);
            // Resources are reported in the order they were published, res-1 then res-2.
            Assert.Equal(new[] { "res-1", "res-2" }, report.presented.Select(p => p.resourceId));
        }

        [Fact]
        public async Task RejectedVisitThrowsValidationExceptionAndIsNotPublished()
        {
            var visit = Visit("visita-invalida");
            visit.medicEmail = "no-es-un-correo";

            await Assert.ThrowsAsync<ValidationException>(() => _adapter.PushVisit(visit));
            // The lookup fails for this id, which shows the rejected visit was never published.
            await Assert.ThrowsAsync<ServerErrorException>(() => _adapter.GetVisitStatus(new GetVisitReportRequest { visitId = "visita-invalida" }));
        }

        [Fact]
        public async Task UnknownVisitIdGivesServerErrorException()
        {
            await Assert.ThrowsAsync<ServerErrorException>(() => _adapter.GetVisitStatus(new GetVisitReportRequest { visitId = "no-existe" }));
        }
    }
}
