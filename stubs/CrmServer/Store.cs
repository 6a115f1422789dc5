// Stand-in for the CRM server's database. Each table is named as the SyncArray member the app pulls it into
// (CustomerArray, EventeArray, ...; tables whose name doesn't end in "Array" are never pulled), each row a JSON
// object with the app's property names and the time it last changed. Seeded from seed.json, where a string
// "@+N" or "@+N HH:mm" is a date N days from the server's today.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CrmServer
{
    public class Store
    {
        private class Row
        {
            public JObject Data;
            public DateTimeOffset Stamp;
        }

        private class Scope
        {
            public int Territory;
            public int? SalesForceId;
            public int? EmployeeId;
            public HashSet<string> Customers;
        }

        private readonly Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>();
        private readonly List<JObject> accounts;
        private readonly JObject customerTypes;
        private readonly object gate = new object();

        // What the server received besides table rows: sync history (PushSync), password and notice requests.
        public readonly List<JObject> History = new List<JObject>();
        public readonly List<JObject> Requests = new List<JObject>();

        public Store(string seedPath)
        {
            var seed = (JObject)Parse(File.ReadAllText(seedPath));
            foreach (var value in seed.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
            {
                var m = Regex.Match((string)value, @"^@([+-]\d+)(?: (\d\d):(\d\d))?$");
                if (m.Success)
                {
                    var day = DateTime.Today.AddDays(int.Parse(m.Groups[1].Value));
                    if (m.Groups[2].Success)
                    {
                        day = day.AddHours(int.Parse(m.Groups[2].Value)).AddMinutes(int.Parse(m.Groups[3].Value));
                    }
                    value.Value = new DateTimeOffset(day).ToString("o");
                }
            }
            accounts = seed["Accounts"].Children<JObject>().ToList();
            customerTypes = (JObject)seed["CustomerTypes"];
            var now = DateTimeOffset.Now;
            foreach (var table in ((JObject)seed["Tables"]).Properties())
            {
                tables[table.Name] = table.Value.Children<JObject>().Select(r => new Row { Data = r, Stamp = now }).ToList();
            }
            // The message texts, for every customer type ("ALL") of each sales force.
            var messages = new List<JObject>();
            foreach (var salesForce in Rows("SalesForceArray"))
            {
                foreach (var text in ((JObject)seed["Messages"]).Properties())
                {
                    messages.Add(new JObject
                    {
                        ["SystemMessageId"] = messages.Count + 1, ["Code"] = text.Name, ["Description"] = text.Value,
                        ["CustomerType"] = "ALL", ["SalesForceId"] = salesForce["SalesForceId"]
                    });
                }
            }
            tables["SystemMessageDescriptionArray"] = messages.Select(r => new Row { Data = r, Stamp = now }).ToList();
        }

        // JSON as sent: dates stay the strings the client wrote.
        public static JToken Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        // The sign-in account (e-mail, service, territory, enabled) of a territory within a service.
        public JObject Account(string service, int territory)
        {
            return accounts.FirstOrDefault(a => (int)a["Territory"] == territory && (string)a["Service"] == service);
        }

        public JObject AccountByEmail(string email)
        {
            return accounts.FirstOrDefault(a => string.Equals((string)a["Email"], email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public bool KnownService(string service)
        {
            return accounts.Any(a => (string)a["Service"] == service);
        }

        public JObject SystemUser(string systemUserId)
        {
            lock (gate)
            {
                return Rows("SystemUsersArray").FirstOrDefault(u => (string)u["SystemUserId"] == systemUserId);
            }
        }

        public int? TerritoryOfEmployee(int employeeId)
        {
            lock (gate)
            {
                return (int?)Rows("TerritoryArray").FirstOrDefault(t => (int?)t["EmployeeId"] == employeeId)?["TerritoryId"];
            }
        }

        // Every pulled table's rows of the territory changed after `since` (all of them when since is null).
        public JObject Pull(int territory, DateTimeOffset? since)
        {
            lock (gate)
            {
                var scope = ScopeOf(territory);
                var result = new JObject { ["Territory"] = territory, ["IsComplete"] = true };
                int count = 0;
                foreach (var table in tables.Where(t => t.Key.EndsWith("Array")))
                {
                    var rows = table.Value.Where(r => (since == null || r.Stamp > since) && Belongs(r.Data, scope)).Select(r => r.Data.DeepClone()).ToList();
                    if (rows.Count > 0)
                    {
                        result[table.Key] = new JArray(rows);
                        count += rows.Count;
                    }
                }
                result["Length"] = count;
                return result;
            }
        }

        // Stores the members of a posted entry in their tables; map is "Member:Table Member:Table ...".
        public void SaveEntry(JObject entry, string map)
        {
            foreach (var pair in map.Split(' '))
            {
                var parts = pair.Split(':');
                Save(parts[1], entry[parts[0]]);
            }
        }

        // Adds rows (one object or an array), or merges them into the stored row with the same key: the row's first
        // property, as the app's models declare their primary key first. The server's copy counts as uploaded.
        public void Save(string table, JToken rows)
        {
            if (rows == null || (rows.Type != JTokenType.Object && rows.Type != JTokenType.Array))
            {
                return;
            }
            lock (gate)
            {
                if (!tables.TryGetValue(table, out var list))
                {
                    tables[table] = list = new List<Row>();
                }
                var items = rows.Type == JTokenType.Array ? rows.Children<JObject>().ToList() : new List<JObject> { (JObject)rows };
                foreach (var item in items)
                {
                    var row = (JObject)item.DeepClone();
                    var key = row.Properties().FirstOrDefault(p => p.Name != "IsManaged");
                    if (key == null)
                    {
                        continue;
                    }
                    if (row["Uploaded"] != null)
                    {
                        row["Uploaded"] = true;
                    }
                    var old = list.FirstOrDefault(r => JToken.DeepEquals(r.Data[key.Name], key.Value));
                    if (old == null)
                    {
                        list.Add(old = new Row { Data = row });
                    }
                    else
                    {
                        old.Data.Merge(row, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
                    }
                    old.Stamp = DateTimeOffset.Now;
                }
            }
        }

        // Customers of any territory whose Name1 and Name3 contain the terms; online adds whether the territory may take it.
        public JArray Search(int territory, string name1, string name3, bool online)
        {
            lock (gate)
            {
                var result = new JArray();
                foreach (var c in Rows("CustomerArray").Where(c => Like(c["Name1"], name1) && Like(c["Name3"], name3)))
                {
                    string id = (string)c["CustomerId"];
                    var links = Where("CustomerTerritoryArray", "CustomerId", id).ToList();
                    var link = links.FirstOrDefault(r => (int?)r["TerritoryId"] == territory) ?? links.FirstOrDefault();
                    var address = link == null ? null : Where("AddressArray", "AddressId", (string)link["CallAddressId"]).FirstOrDefault();
                    var owner = link == null ? null : Rows("TerritoryArray").FirstOrDefault(t => (int?)t["TerritoryId"] == (int?)link["TerritoryId"]);
                    var names = new[] { "Name1", "Name2", "Name3", "Name4" }.Select(n => (string)c[n]).Where(n => !string.IsNullOrEmpty(n));
                    var hit = new JObject
                    {
                        ["CustomerId"] = id,
                        ["CustomerType"] = c["CustomerType"],
                        ["Specialty"] = c["Specialty1"],
                        ["Name1"] = c["Name1"],
                        ["Name2"] = c["Name2"],
                        ["Name3"] = c["Name3"],
                        ["Name4"] = c["Name4"],
                        ["CityDescription"] = Rows("GeographyAreaArray").FirstOrDefault(g => address != null && (int?)g["GeographyAreaId"] == (int?)address["CityId"])?["Description"],
                        ["Calle"] = address?["Line1Address"],
                        ["Numero"] = address?["Line2Address"],
                        ["Interior"] = address?["Line3Address"],
                        ["SpecialtyDescription"] = CatalogDescription("customer_specialties", (string)c["Specialty1"]),
                        ["License"] = c["License"],
                        ["TerritoryId"] = (int?)link?["TerritoryId"] ?? 0,
                        ["TerritoryDescription"] = owner?["Name"],
                        ["CustomerName"] = string.Join(" ", names)
                    };
                    if (online)
                    {
                        bool mine = links.Any(r => (int?)r["TerritoryId"] == territory);
                        hit["Validate"] = !mine;
                        hit["Message"] = mine ? "El cliente ya está en tu ruta" : "El cliente está en la ruta " + owner?["Name"] + "; puedes agregarlo a la tuya";
                    }
                    result.Add(hit);
                }
                return result;
            }
        }

        // The whole customer as CustomerEntry, with its territory link (the asking territory's if it has one).
        public JObject Customer(string id, int territory)
        {
            lock (gate)
            {
                var c = Where("CustomerArray", "CustomerId", id).FirstOrDefault();
                if (c == null)
                {
                    return null;
                }
                var links = Where("CustomerTerritoryArray", "CustomerId", id).ToList();
                var link = links.FirstOrDefault(r => (int?)r["TerritoryId"] == territory) ?? links.FirstOrDefault();
                var relations = Where("CustomerRelationArray", "ParentCustomerId", id).ToList();
                var addressIds = relations.Select(r => (string)r["AddressId"]).Append((string)link?["CallAddressId"]).ToList();
                var entry = new JObject
                {
                    ["CustomerInfo"] = c,
                    ["CustomerTerritoryInfo"] = link,
                    ["AddessInfo"] = new JArray(Rows("AddressArray").Where(a => addressIds.Contains((string)a["AddressId"]))),
                    ["PhonesInfo"] = new JArray(Where("PhoneArray", "CustomerId", id)),
                    ["CustomerRelationsInfo"] = new JArray(relations),
                    ["CustomerCallPlansInfo"] = new JArray(Where("CustomerCallPlanArray", "CustomerId", id).Where(p => link != null && (int?)p["TerritoryId"] == (int?)link["TerritoryId"])),
                    ["CustomerSchedulesInfo"] = new JArray(Where("CustomerScheduleArray", "CustomerId", id))
                };
                var detail = new Dictionary<string, string>
                {
                    ["DCTR"] = "DoctorInfo:DoctorArray", ["PHAR"] = "PharmacyInfo:PharmacyArray", ["INST"] = "InstitutionInfo:InstitutionArray",
                    ["DIST"] = "DistributorInfo:DistributorArray", ["NPRE"] = "NoPrescriberInfo:NoPrescriberArray"
                };
                if (detail.TryGetValue((string)c["CustomerType"] ?? "", out var pair))
                {
                    entry[pair.Split(':')[0]] = Where(pair.Split(':')[1], "CustomerId", id).FirstOrDefault();
                }
                return (JObject)entry.DeepClone();
            }
        }

        // Sample (or material) stock per product shipped to the territory: received in accepted shipments (Recipt),
        // given in the territory's visits (Delivered) and what is left (Available and Residual).
        public JObject Stock(int territory, bool material)
        {
            lock (gate)
            {
                string head = material ? "ShipmentsMaterialArray" : "ShipmentsArray";
                string lines = material ? "ShipmentMaterialDetailsArray" : "ShipmentDetailsArray";
                string key = material ? "ShipmentMaterialId" : "ShipmentId";
                var scope = ScopeOf(territory);
                var shipments = Rows(head).Where(s => Belongs(s, scope)).ToDictionary(s => (string)s[key], s => (string)s["Status"]);
                var events = new HashSet<string>(Rows("EventeArray").Where(e => (int?)e["TerritoryId"] == territory).Select(e => (string)e["EventId"]));
                var prod = new JArray();
                foreach (var p in Rows("ProductArray"))
                {
                    int id = (int)p["ProductId"];
                    var shipped = Rows(lines).Where(d => (int?)d["ProductId"] == id && shipments.ContainsKey((string)d[key])).ToList();
                    int received = shipped.Where(d => shipments[(string)d[key]] == "RECE").Sum(d => (int?)d["QuantityReceived"] ?? 0);
                    int given = Rows(material ? "EventMaterialArray" : "EventSampleArray")
                        .Where(u => (int?)u["ProductId"] == id && events.Contains((string)u["EventId"])).Sum(u => (int?)u["RealQuantity"] ?? 0);
                    if (shipped.Count > 0)
                    {
                        prod.Add(new JObject
                        {
                            ["ProductId"] = id, ["ProductName"] = p["ProductName"], ["Delivered"] = given,
                            ["Available"] = received - given, ["Residual"] = received - given, ["Recipt"] = received
                        });
                    }
                }
                return new JObject { ["TerritoryId"] = territory, ["Prod"] = prod };
            }
        }

        // Visits of the current cycle per customer type (kpi) or per customer category (coverage).
        public JArray Statistics(int territory, string kind)
        {
            lock (gate)
            {
                var scope = ScopeOf(territory);
                var route = Rows("TerritoryArray").FirstOrDefault(t => (int?)t["TerritoryId"] == territory);
                var now = DateTimeOffset.Now;
                var cycle = Rows("CycleArray").FirstOrDefault(c => (int?)c["SalesForceId"] == scope.SalesForceId && Date(c["StartDate"]) <= now && now <= Date(c["EndDate"]));
                var customers = Where("CustomerTerritoryArray", "TerritoryId", territory.ToString())
                    .Select(l => new { Link = l, Customer = Where("CustomerArray", "CustomerId", (string)l["CustomerId"]).FirstOrDefault() })
                    .Where(x => x.Customer != null).ToList();
                var events = Rows("EventeArray").Where(e => (int?)e["TerritoryId"] == territory && cycle != null
                    && Date(cycle["StartDate"]) <= Date(e["PlannedDate"]) && Date(e["PlannedDate"]) <= Date(cycle["EndDate"])).ToList();
                var result = new JArray();
                var groups = kind == "category"
                    ? customers.GroupBy(x => (string)x.Link["CurrentCategory"])
                    : customers.GroupBy(x => (string)x.Customer["CustomerType"]);
                foreach (var g in groups)
                {
                    var ids = new HashSet<string>(g.Select(x => (string)x.Customer["CustomerId"]));
                    var done = events.Where(e => ids.Contains((string)e["CustomerId"]) && (string)e["Status"] == "DONE").ToList();
                    int seen = done.Select(e => (string)e["CustomerId"]).Distinct().Count();
                    decimal Percent(int part) => ids.Count == 0 ? 0 : Math.Round(100m * part / ids.Count, 2);
                    if (kind == "kpi")
                    {
                        var planned = done.Where(e => (string)e["EventType"] == "VP").ToList();
                        var objective = Rows("CustomerObjectiveArray").FirstOrDefault(o => (int?)o["TerritoryId"] == territory && (string)o["CustomerType"] == g.Key);
                        result.Add(new JObject
                        {
                            ["TerritoryId"] = territory, ["TerritoryDescription"] = route?["Name"], ["CycleDescription"] = cycle?["Description"],
                            ["CustomerType"] = g.Key, ["CtypeDesc"] = customerTypes[g.Key ?? ""], ["Count"] = ids.Count,
                            ["Objective"] = (int?)objective?["Objective"] ?? ids.Count, ["EventCount"] = done.Count,
                            ["EventNoCount"] = events.Count(e => ids.Contains((string)e["CustomerId"]) && (string)e["Status"] == "NVIS"),
                            ["EventSystem"] = planned.Count, ["EventCustom"] = done.Count - planned.Count, ["Coverage"] = Percent(seen),
                            ["CoverageSystem"] = Percent(planned.Select(e => (string)e["CustomerId"]).Distinct().Count()),
                            ["CoverageCustom"] = Percent(done.Except(planned).Select(e => (string)e["CustomerId"]).Distinct().Count())
                        });
                    }
                    else
                    {
                        result.Add(new JObject
                        {
                            ["TerritoryId"] = territory, ["Ruta"] = route?["Name"], ["Ciclo"] = cycle?["Name"],
                            [kind == "category" ? "Category" : "CustomerType"] = g.Key,
                            ["NoClientes"] = ids.Count, ["NoClientesVistos"] = seen, ["Cobertura"] = Percent(seen)
                        });
                    }
                }
                return result;
            }
        }

        // Rx rows (by ExternalId2) of the territory's customers.
        public JArray Rx(int territory, string table)
        {
            lock (gate)
            {
                var keys = new HashSet<string>(Where("CustomerTerritoryArray", "TerritoryId", territory.ToString()).Select(l => (string)l["ExternalId2"]));
                return new JArray(Rows(table).Where(r => keys.Contains((string)r["ExternalId2"])).Select(r => r.DeepClone()));
            }
        }

        // Visual aids in force for the territory's sales force, their files with or without the bytes.
        public JObject PromoHelpers(int territory, bool withFiles, string detailId)
        {
            lock (gate)
            {
                var scope = ScopeOf(territory);
                var now = DateTimeOffset.Now;
                var helpers = Rows("PromoHelper").Where(h => Belongs(h, scope) && Date(h["StartDate"]) <= now && now <= Date(h["EndDate"])).ToList();
                var ids = new HashSet<string>(helpers.Select(h => (string)h["PromoHelperId"]));
                var details = Rows("PromoHelperDetails").Where(d => detailId == null ? ids.Contains((string)d["PromoHelperId"]) : (string)d["PromoHelperDetailsId"] == detailId)
                    .Select(d => (JObject)d.DeepClone()).ToList();
                if (!withFiles)
                {
                    details.ForEach(d => d["FileStream"] = null);
                }
                return new JObject
                {
                    ["TerritoryId"] = territory, ["IsComplete"] = true,
                    ["PromoHelperArray"] = detailId == null ? new JArray(helpers.Select(h => h.DeepClone())) : new JArray(),
                    ["PromoHelperDetailArray"] = new JArray(details)
                };
            }
        }

        public JObject CensusInForce()
        {
            lock (gate)
            {
                var now = DateTimeOffset.Now;
                return (JObject)Rows("CensusEntryArray").FirstOrDefault(c => Date(c["StartDate"]) <= now && now <= Date(c["EndDate"]))?.DeepClone();
            }
        }

        // A copy of the rows a table holds: what the server stored from the posts.
        public JArray Table(string name)
        {
            lock (gate)
            {
                return new JArray(Rows(name).Select(r => r.DeepClone()));
            }
        }

        public bool HasCustomer(string id)
        {
            lock (gate)
            {
                return Where("CustomerArray", "CustomerId", id).Any();
            }
        }

        private Scope ScopeOf(int territory)
        {
            var t = Rows("TerritoryArray").FirstOrDefault(r => (int?)r["TerritoryId"] == territory);
            return new Scope
            {
                Territory = territory,
                SalesForceId = (int?)t?["SalesForceId"],
                EmployeeId = (int?)t?["EmployeeId"],
                Customers = new HashSet<string>(Where("CustomerTerritoryArray", "TerritoryId", territory.ToString()).Select(r => (string)r["CustomerId"]))
            };
        }

        // A row belongs to a territory by its first owner field with a value: TerritoryId, SalesForceId, CustomerId or
        // ParentCustomerId (a customer of the territory), EmployeeId (the territory's employee). Rows with none are shared.
        private static bool Belongs(JObject row, Scope scope)
        {
            if (Has(row, "TerritoryId")) return (int)row["TerritoryId"] == scope.Territory;
            if (Has(row, "SalesForceId")) return (int)row["SalesForceId"] == scope.SalesForceId;
            if (Has(row, "CustomerId")) return scope.Customers.Contains((string)row["CustomerId"]);
            if (Has(row, "ParentCustomerId")) return scope.Customers.Contains((string)row["ParentCustomerId"]);
            if (Has(row, "EmployeeId")) return (int)row["EmployeeId"] == scope.EmployeeId;
            return true;
        }

        private static bool Has(JObject row, string name)
        {
            return row[name] != null && row[name].Type != JTokenType.Null;
        }

        private IEnumerable<JObject> Rows(string table)
        {
            return tables.TryGetValue(table, out var rows) ? rows.Select(r => r.Data) : Enumerable.Empty<JObject>();
        }

        private IEnumerable<JObject> Where(string table, string field, string value)
        {
            return Rows(table).Where(r => value != null && (string)r[field] == value);
        }

        private string CatalogDescription(string role, string code)
        {
            var catalog = Rows("UserCatalogArray").FirstOrDefault(c => (string)c["CatalogRole"] == role && (string)c["Code"] == code);
            return catalog == null ? null : (string)Rows("UserCatalogDescriptionArray").FirstOrDefault(d => (int?)d["UserCatalogId"] == (int?)catalog["UserCatalogId"])?["Description"];
        }

        private static bool Like(JToken value, string term)
        {
            return string.IsNullOrEmpty(term) || CultureInfo.InvariantCulture.CompareInfo.IndexOf((string)value ?? "", term.Trim(), CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;
        }

        public static DateTimeOffset? Date(JToken value)
        {
            return DateTimeOffset.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : (DateTimeOffset?)null;
        }
    }
}
