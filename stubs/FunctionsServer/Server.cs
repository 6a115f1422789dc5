// Stand-in for the virtual-visit functions server: getToken, publishTempVisit and getVisitReportTemp
// under the prefixes dev_, test_ and none, each prefix with its own tokens and visits, kept in memory.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using VisitaVirtual;
using VisitaVirtual.DTOs;

namespace FunctionsServer
{
    public static class Server
    {
        // While set (by a test), every call is cut off unanswered, as when the server can't be reached.
        public static bool Unreachable;

        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--urls");
            string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080";
            var app = Start(url);
            Console.WriteLine("Servidor de funciones en " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }

        // Builds and starts the server on the given address (port 0 takes a free one; app.Urls tells which).
        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                if (Unreachable)
                    ctx.Abort();
                else
                    await next();
            });
            foreach (var prefix in new[] { "dev_", "test_", "" })
            {
                Map(app, "/" + prefix);
            }
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static void Map(WebApplication app, string prefix)
        {
            var tokens = new ConcurrentDictionary<string, bool>();
            var visits = new ConcurrentDictionary<string, PublishVisitRequest>();

            // Plain sign-in stand-in: any non-empty username and password get a fresh token.
            app.MapPost(prefix + "getToken", async (HttpContext ctx) =>
            {
                var req = await Read<GetTokenRequest>(ctx);
                if (string.IsNullOrEmpty(req?.username) || string.IsNullOrEmpty(req.password))
                {
                    return Results.Unauthorized();
                }
                string jwt = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
                tokens[jwt] = true;
                return Json(new Wrapper<GetTokenResponse> { type = "OK", value = new GetTokenResponse { jwt = jwt } });
            });

            app.MapPost(prefix + "publishTempVisit", async (HttpContext ctx) =>
            {
                if (!tokens.ContainsKey(ctx.Request.Headers.Authorization.ToString()))
                {
                    return Results.Unauthorized();
                }
                var visit = await Read<PublishVisitRequest>(ctx);
                if (string.IsNullOrEmpty(visit?.visitId))
                {
                    return Results.BadRequest();
                }
                visits[visit.visitId] = visit;
                return Json(new PublishVisitResponse());
            });

            app.MapPost(prefix + "getVisitReportTemp", async (HttpContext ctx) =>
            {
                if (!tokens.ContainsKey(ctx.Request.Headers.Authorization.ToString()))
                {
                    return Results.Unauthorized();
                }
                var req = await Read<GetVisitReportRequest>(ctx);
                if (req?.visitId == null || !visits.TryGetValue(req.visitId, out var visit))
                {
                    return Json(new Wrapper<object> { type = "ERROR", value = "Visita no encontrada" });
                }
                return Json(new Wrapper<GetVisitReportResponse> { type = "OK", value = Report(visit) });
            });
        }

        // The visit's state from the clock: scheduled before it starts, in progress until it expires, then completed.
        private static GetVisitReportResponse Report(PublishVisitRequest visit)
        {
            var now = DateTime.UtcNow;
            bool started = now >= visit.startsAt.ToUniversalTime();
            bool ended = now >= visit.expiresAt.ToUniversalTime();
            return new GetVisitReportResponse
            {
                visitId = visit.visitId,
                status = ended ? VisitStatus.Completed : started ? VisitStatus.InProgress : VisitStatus.Scheduled,
                startedAt = started ? visit.startsAt : default(DateTime),
                endedAt = ended ? visit.expiresAt : default(DateTime),
                presented = (visit.resources ?? new Resource[0]).Select(r => new ResourceUse { resourceId = r.resourceId }).ToArray(),
                mediaEvents = new MediaEvent[0],
                responses = new PollAnswer[0]
            };
        }

        private static async Task<T> Read<T>(HttpContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.Body))
            {
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
            }
        }

        private static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value), "application/json");
        }
    }
}
