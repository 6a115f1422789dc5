// Stand-in for the CRM server that 001_DrameVik syncs with: the routes under /KangarooSync{n}/api/ that the app
// calls, answering from the in-memory Store seeded from seed.json. Like the real API it takes no credentials:
// the service number in the path and the territory in the body say whose data it is.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CrmServer
{
    public static class Server
    {
        private const string Api = "/KangarooSync{svc}/api/";

        // Where each posted entry's members are stored (member:table).
        private const string EventMap = "EventInfo:EventeArray ProductData:EventProductArray InventoryData:EventInventoryArray NotesData:EventNoteArray LogData:EventLogArray";
        private const string CustomerMap = "CustomerInfo:CustomerArray CustomerTerritoryInfo:CustomerTerritoryArray AddessInfo:AddressArray DoctorInfo:DoctorArray "
            + "InstitutionInfo:InstitutionArray PharmacyInfo:PharmacyArray DistributorInfo:DistributorArray NoPrescriberInfo:NoPrescriberArray PhonesInfo:PhoneArray "
            + "CustomerCallPlansInfo:CustomerCallPlanArray CustomerParameterValuesInfo:CustomerParameterValueArray CustomerRelationsInfo:CustomerRelationArray "
            + "CustomerSchedulesInfo:CustomerScheduleArray ValidationInfo:ValidationEventArray CustomerPoliticalMapInfo:CustomerPoliticalMapArray CustomerNoteInfo:CustomerNoteArray";
        private static readonly string[][] Posts =
        {
            new[] { "Events/PostEvent", EventMap + " SampleData:EventSampleArray MaterialData:EventMaterialArray ImagesData:EventImagesArray PromoLogData:PromoHelperLogArray EventMultipleData:EventMultipleArray EventAccompaniedData:EventAccompaniedByArray" },
            new[] { "Events/PostEventStatus", "EventInfo:EventeArray" },
            new[] { "Events/PostEventClarificationNote", "EventNoteClarificationInfo:EventNoteClarificationArray" },
            new[] { "EventVirtual/Postvc", EventMap + " EventVirtualSurveyInfo:EventVirtualSurvey EventVirtualCallDetailInfo:EventVirtualCallDetail EventVirtualCallMediaInfo:EventVirtualCallMedia" },
            new[] { "Customers/PostCustomer", CustomerMap },
            new[] { "Customer/PostNote", "CustomerNoteInfo:CustomerNoteArray" },
            new[] { "Customers/PostCCLog", "CustomerContactLog:CustomerContactLogArray" },
            new[] { "Customers/PostRelation", "CustomerRelationInfo:CustomerRelationArray" },
            new[] { "Customers/PostCMap", "CustomerPoliticalMapInfo:CustomerPoliticalMapArray" },
            new[] { "Customers/PostInOut", "CustomerInOutInfo:CustomerInOutArray" },
            new[] { "Customers/PostSurvey", "SurveyResultsInfo:SurveyResultsArray" },
            new[] { "Customers/PostToDo", "ToDoModuleInfo:ToDoModuleArray" },
            new[] { "Shipment/PostSample", "ShipmentInfo:ShipmentsArray ShipmentDetailsData:ShipmentDetailsArray" },
            new[] { "Shipment/PostMaterial", "ShipmentInfo:ShipmentsMaterialArray ShipmentDetailsData:ShipmentMaterialDetailsArray" },
            new[] { "User/PostReadMessage", "MessageInfo:MessageArray" },
            new[] { "User/PostUser", "EmployeeInfo:EmployeeArray" },
            new[] { "Activity/PostActivity", "ActivityInfo:ExtraActivityArray" },
            new[] { "Gps/Post", "GpsInfo:GpsInfo" }
        };

        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--urls");
            string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5090";
            var app = Start(url);
            Console.WriteLine("Servidor CRM en " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }

        // Builds and starts the server on the given address (port 0 takes a free one; app.Urls tells which),
        // with a fresh state from the seed file (seed.json beside the program when none is given).
        public static WebApplication Start(string url, string seedPath = null)
        {
            var store = new Store(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            Map(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static void Map(WebApplication app, Store store)
        {
            // First sign-in: the e-mail, or the service and territory Support gave, must name an enabled account;
            // the answer carries its service and territory (empty when none matches).
            app.MapPost(Api + "User/PostBeginSync", async (HttpContext ctx) =>
            {
                var req = await Read(ctx) as JObject ?? new JObject();
                var account = !string.IsNullOrWhiteSpace((string)req["Email"])
                    ? store.AccountByEmail((string)req["Email"])
                    : store.Account(((string)req["Service"])?.Trim() ?? "", (int?)req["Territory"] ?? 0);
                bool ok = account != null && (bool)account["Enabled"];
                return Json(new JObject
                {
                    ["Email"] = req["Email"],
                    ["Service"] = ok ? account["Service"] : null,
                    ["Territory"] = ok ? account["Territory"] : 0
                });
            });

            app.MapPost(Api + "User/PostValidation", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                var account = store.Account(svc, (int?)req?["Territory"] ?? 0);
                if (account == null)
                {
                    return Results.NotFound();
                }
                bool enabled = (bool)account["Enabled"];
                return Json(new JObject
                {
                    ["Territory"] = account["Territory"], ["Enable"] = enabled,
                    ["Message"] = enabled ? null : "Tu usuario está deshabilitado. Comunícate con tu administrador de CRM."
                });
            });

            // Password recovery: the body is the SystemUserId; the password goes to the account's e-mail.
            app.MapPost(Api + "User/PostPass", async (HttpContext ctx, string svc) =>
            {
                var user = store.SystemUser((string)await Read(ctx));
                var territory = user == null ? null : store.TerritoryOfEmployee((int)user["EmployeeId"]);
                var account = territory == null ? null : store.Account(svc, territory.Value);
                if (account == null)
                {
                    return Results.NotFound();
                }
                Record(store, "Contraseña enviada", (string)account["Email"], user["SystemUserId"]);
                return Json(new JObject { ["TerritoryId"] = territory.Value });
            });

            foreach (var post in Posts)
            {
                string map = post[1];
                app.MapPost(Api + post[0], async (HttpContext ctx, string svc) =>
                {
                    var entry = await Read(ctx) as JObject;
                    if (!store.KnownService(svc) || entry == null)
                    {
                        return Results.NotFound();
                    }
                    store.SaveEntry(entry, map);
                    if (entry["SyncLogEntry"] is JObject log)
                    {
                        log["IsUploaded"] = true;
                        log["UploadedDate"] = DateTimeOffset.Now.ToString("o");
                        store.Save("EntitySyncLog", log);
                    }
                    return Json(entry);
                });
            }

            // The territory's rows changed since the client's last sync (SinceDateTime), or all of them.
            app.MapPost(Api + "Sync/PullSync", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                int territory = (int?)req?["Territory"] ?? 0;
                if (store.Account(svc, territory) == null)
                {
                    return Results.NotFound();
                }
                return Json(store.Pull(territory, Store.Date(req["SinceDateTime"])));
            });

            // The sync history the client reports, and any bulk arrays it pushes.
            app.MapPost(Api + "Sync/PushSync", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                int territory = (int?)req?["Territory"] ?? 0;
                if (store.Account(svc, territory) == null)
                {
                    return Results.NotFound();
                }
                foreach (var array in req.Properties().Where(p => p.Name.EndsWith("Array") && p.Value.Type == JTokenType.Array))
                {
                    store.Save(array.Name, array.Value);
                }
                lock (store.History)
                {
                    store.History.AddRange(req["SynchDataInfo"]?.Children<JObject>() ?? Enumerable.Empty<JObject>());
                }
                return Json(new JObject { ["Territory"] = territory, ["IsComplete"] = true });
            });

            // The number of synchronisations the territory has reported.
            app.MapPost(Api + "Sync/PostSyncStatus", (HttpContext ctx, string svc, int territory) =>
            {
                if (store.Account(svc, territory) == null)
                {
                    return Results.NotFound();
                }
                lock (store.History)
                {
                    return Json(store.History.Count(h => (int?)h["TerritoryId"] == territory));
                }
            });

            app.MapGet(Api + "Customers/Search", (string svc, int territoryId, string name1, string name3) =>
                store.KnownService(svc) ? Json(store.Search(territoryId, name1, name3, false)) : Results.NotFound());
            app.MapGet(Api + "Customers/SearchOnline", (string svc, int territoryId, string name1, string name3) =>
                store.KnownService(svc) ? Json(store.Search(territoryId, name1, name3, true)) : Results.NotFound());

            app.MapPost(Api + "Customers/GetById", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                var territory = (int?)(req?["CustomerTerritoryInfo"] as JObject)?["TerritoryId"] ?? 0;
                var customer = store.KnownService(svc) ? store.Customer((string)(req?["CustomerInfo"] as JObject)?["CustomerId"], territory) : null;
                return customer == null ? Results.NotFound() : Json(customer);
            });

            app.MapPost(Api + "Shipment/PullSampleData", (HttpContext ctx, string svc) => Scoped(ctx, store, svc, "TerritoryId", t => store.Stock(t, false)));
            app.MapPost(Api + "MaterialShipment/PullMaterialData", (HttpContext ctx, string svc) => Scoped(ctx, store, svc, "TerritoryId", t => store.Stock(t, true)));

            foreach (var kind in new[] { "GetEventKPI:kpi", "GetCobCustomer:customer", "GetCobCategory:category" })
            {
                app.MapGet(Api + "Statistics/" + kind.Split(':')[0], (string svc, int territoryId) =>
                    store.Account(svc, territoryId) == null ? Results.NotFound() : Json(store.Statistics(territoryId, kind.Split(':')[1])));
            }

            app.MapPost(Api + "PromoHelper/PullSync", (HttpContext ctx, string svc) => Scoped(ctx, store, svc, "TerritoryId", t => store.PromoHelpers(t, true, null)));
            app.MapPost(Api + "PromoHelper/PullIndex", (HttpContext ctx, string svc) => Scoped(ctx, store, svc, "TerritoryId", t => store.PromoHelpers(t, false, null)));
            app.MapPost(Api + "PromoHelper/PullById", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                return store.KnownService(svc) ? Json(store.PromoHelpers((int?)req?["TerritoryId"] ?? 0, true, (string)req?["IDSeek"] ?? "")) : Results.NotFound();
            });

            foreach (var rx in new[] { "PullTotal:CustomerRxTotalArray", "PullMarketProduct:CustomerRxMarketProductArray", "PullMarketShare:CustomerRxMarketShareArray" })
            {
                string table = rx.Split(':')[1];
                app.MapPost(Api + "Rx/" + rx.Split(':')[0], (HttpContext ctx, string svc) =>
                    Scoped(ctx, store, svc, "TerritoryId", t => new JObject { ["TerritoryId"] = t, [table] = store.Rx(t, table.Replace("Array", "")) }));
            }

            // Privacy notice by e-mail to a customer, and the customer's signed consent.
            app.MapPost(Api + "CryptoCensus/PostEnvio", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                if (!store.KnownService(svc) || !store.HasCustomer((string)req?["id"]))
                {
                    return Results.NotFound();
                }
                Record(store, "Aviso de privacidad enviado", (string)req["Email"], req["id"]);
                return Json(new JObject());
            });
            app.MapPost(Api + "CryptoCensus/PostInsCeso", async (HttpContext ctx, string svc) =>
            {
                var req = await Read(ctx) as JObject;
                if (!store.KnownService(svc) || !store.HasCustomer((string)req?["Customer_id"]))
                {
                    return Results.NotFound();
                }
                store.Save("CustomerPromotionalCensusArray", new JObject
                {
                    ["CustomerPromotionalCensusId"] = Guid.NewGuid().ToString(), ["CustomerId"] = req["Customer_id"],
                    ["PromotionalCensusDetailId"] = req["PromocionalCensusDetId"], ["PromotionalCensusId"] = req["PromocionalCensus_id"],
                    ["ContactType"] = req["ContactType"], ["Permission"] = true, ["PermissionLatitude"] = req["latitude"],
                    ["PermissionLongitude"] = req["longitud"], ["PermissionDate"] = DateTimeOffset.Now.ToString("o"),
                    ["PermissionIP"] = req["IP"], ["PermissionMAC"] = req["Mac"], ["Firma"] = req["Firma"], ["Aviso_Priv"] = req["Aviso_Priv"]
                });
                return Json("OK");
            });
            app.MapGet(Api + "CryptoCensus/Censo/GetCeso", (string svc) =>
            {
                var census = store.KnownService(svc) ? store.CensusInForce() : null;
                return census == null ? Results.NotFound() : Json(census);
            });
        }

        // Answers for the territory named in the body (as `field`) when it belongs to the service in the path.
        private static async Task<IResult> Scoped(HttpContext ctx, Store store, string svc, string field, Func<int, JToken> answer)
        {
            var req = await Read(ctx) as JObject;
            int territory = (int?)req?[field] ?? 0;
            return store.Account(svc, territory) == null ? Results.NotFound() : Json(answer(territory));
        }

        private static void Record(Store store, string what, string email, JToken id)
        {
            lock (store.Requests)
            {
                store.Requests.Add(new JObject { ["Request"] = what, ["Email"] = email, ["Id"] = id, ["Date"] = DateTimeOffset.Now.ToString("o") });
            }
            Console.WriteLine(what + " a " + email);
        }

        private static async Task<JToken> Read(HttpContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.Body))
            {
                return Store.Parse(await reader.ReadToEndAsync());
            }
        }

        private static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value), "application/json");
        }
    }
}
