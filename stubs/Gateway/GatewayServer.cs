// Stands in for the web gateway the app talks to, which can't be had here: every route the app
// calls under /<GatewayPath>/v1/..., /<GatewayPath>/v1/app/... and the Enovia document service
// under /order-documents/enovia/v1/..., answered from GatewayState (seeded from seed.json) in the
// key names and shapes the app's own parsing code reads. It listens where DevAppSettings.json says
// (http://127.0.0.1:5080), or where --urls says.
// Start: `dotnet run --project stubs/Gateway`; in a test: `var app = GatewayServer.Start();`,
// read or change GatewayServer.State, then `app.StopAsync()`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Gateway
{
    /// <summary>
    /// One request: its body read as JSON with case-insensitive names, and the raw text.
    /// </summary>
    public class Req
    {
        public HttpContext C;
        public JsonObject B;
        public string Raw;

        public string this[string key] => B[key]?.ToString();

        public string Route(string key) => C.Request.RouteValues[key]?.ToString();
    }

    public static class GatewayServer
    {
        static readonly object Gate = new object();
        static readonly JsonSerializerOptions Output = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonNodeOptions NodeOptions = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        static readonly string[] ProjectKeys = { "projectName", "projectStatus", "description", "startDate", "endDate", "address1", "address2", "city", "country", "zip", "latLong", "notes", "type" };
        static readonly string[] LibraryKeys = { "serialNumber", "catalogNumber", "productImage", "favoriteStatus", "localAuthStatus", "assemblyFlag" };
        static readonly Dictionary<string, string> SerialMessages = new Dictionary<string, string>
        {
            { "ERRCD01", "The serial number you entered was not found, please try again or report this issue for further assistance." },
            { "ERRCD02", "The serial number is known to Dallatia to be suspect, please try again or report this issue for further assistance." },
            { "ERRCD03", "The serial number you entered does not match the product. Check the product’s serial number and try again." },
            { "ERRCD15", "More than one product carries this serial number." },
            { "ERRCD16", "No product was found for this number." }
        };

        /// <summary>
        /// The state of the gateway started last.
        /// </summary>
        public static GatewayState State { get; private set; }

        public static void Main(string[] args)
        {
            Start(null, args).WaitForShutdown();
        }

        public static WebApplication Start(string url = null, string[] args = null)
        {
            var builder = WebApplication.CreateBuilder(args ?? new string[0]);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var settings = ReadSettings();
            url = url ?? builder.Configuration["urls"] ?? $"{settings?["Scheme"] ?? "http"}://{settings?["Host"] ?? "127.0.0.1"}:{settings?["Port"] ?? "5080"}";
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            State = GatewayState.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            MapRoutes(app, "/" + (settings?["GatewayPath"]?.ToString() ?? "gpas") + "/v1/");
            app.Start();
            Console.WriteLine("Gateway stand-in listening on " + url);
            return app;
        }

        static JsonNode ReadSettings()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "DevAppSettings.json");
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) : null;
        }

        static void MapRoutes(WebApplication app, string v1)
        {
            var a = v1 + "app/";

            // Sign-in: a token only for a known user with the right password.
            Map(app, "POST", a + "mobileLogin", r =>
            {
                var form = QueryHelpers.ParseQuery(r.Raw);
                string F(string key) => form.TryGetValue(key, out var value) ? value.ToString() : null;
                GatewayUser user = null;
                if (F("grant_type") == "refresh_token")
                {
                    user = State.RefreshTokens.TryGetValue(F("refresh_token") ?? "", out var id) ? State.FindUser(id) : null;
                }
                else
                {
                    user = State.FindLogin(F("username"));
                    user = user != null && user.Password == F("password") ? user : null;
                }
                if (user == null)
                {
                    return J(new { error = "invalid_grant", error_description = "Incorrect username or password." }, 401);
                }
                var access = "t-" + Guid.NewGuid().ToString("N");
                var refresh = "r-" + Guid.NewGuid().ToString("N");
                State.Tokens[access] = user.EpicId;
                State.RefreshTokens[refresh] = user.EpicId;
                return new { access_token = access, token_type = "Bearer", expires_in = "3600", refresh_token = refresh, scope = "app" };
            });

            // Self-registration: a new user, whose first password goes out in the (kept) welcome mail.
            Map(app, "POST", v1 + "portalSelfRegistration", r =>
            {
                var email = r["emailAddress"];
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(r["firstName"]) || string.IsNullOrEmpty(r["lastName"]))
                {
                    return J(new { errorMessage = "MISSING_REQUIRED_FIELD" }, 400);
                }
                if (State.FindLogin(email) != null)
                {
                    return Results.Text("IDENTIFIER_NOT_AVAILABLE:emailAddress", "text/plain", Encoding.UTF8, 409);
                }
                var user = new GatewayUser
                {
                    EpicId = State.NewId("E"), Email = email, Password = NewPassword(), GivenName = r["firstName"], LastName = r["lastName"],
                    PersonType = "External", Country = r["country"], Language = "en", Company = r["companyName"], Street = r["address"],
                    City = r["city"], StateProvince = r["stateProvince"], PostalCode = r["postalCode"], Phone = r["businessPhoneNumber"]
                };
                State.Users.Add(user);
                Mail(email, "Verify your account", "Welcome, " + user.GivenName + ". Your password is " + user.Password);
                return new { };
            });

            // Forgotten password: a new password, sent in a (kept) mail.
            Map(app, "PUT", a + "forgotPassword/{email}", r =>
            {
                var user = State.FindLogin(r.Route("email") ?? r["emailAddress"]);
                if (user == null)
                {
                    return J(new { errorMessage = "USER_NOT_FOUND" }, 404);
                }
                user.Password = NewPassword();
                Mail(user.Email, "Password reset", "Your new password is " + user.Password);
                return new { };
            });

            // Change password.
            Map(app, "PUT", a + "newupdatePassword", r =>
            {
                var user = TokenUser(r) ?? State.FindLogin(r["currentEmailAddress"]);
                if (user == null)
                {
                    return J(new { errorMessage = "USER_NOT_FOUND" }, 404);
                }
                if (user.Password != r["currentUserPassword"])
                {
                    return J(new { errorMessage = "INVALID_CREDENTIALS" }, 401);
                }
                if (string.IsNullOrEmpty(r["userPassword"]) || r["userPassword"] == user.Password)
                {
                    return J(new { errorMessage = "PASSWORD_REJECTED" }, 400);
                }
                user.Password = r["userPassword"];
                return new { };
            });

            // One directory entry, by e-mail or uid=...,ou=People,o=portal.example.
            Map(app, "POST", a + "portalUserLookup", r =>
            {
                var user = State.FindLogin(Uid(r.B["userIdentifiers"]?[0]?.ToString()));
                return user == null ? J(new { errorMessage = "USER_NOT_FOUND" }, 404) : PortalUser(user);
            });

            // Several directory entries, by EpicId, e-mail or uid.
            Map(app, "POST", a + "portalUsersLookup", r => Array(r.B["userIdentifiers"])
                .Select(n => State.FindUser(Uid(n?.ToString()))).Where(u => u != null).Distinct().Select(PortalUser).ToList());

            // The user's EPAS record.
            Map(app, "POST", a + "CreateEPASUser", r =>
            {
                State.EpasUsers[r["userId"] ?? ""] = r.B;
                return new { };
            });

            // Profile update of the signed-in user.
            Map(app, "POST", a + "portalUpdateRequest", r =>
            {
                var user = TokenUser(r);
                if (user == null)
                {
                    return J(new { errorMessage = "UNAUTHORIZED" }, 401);
                }
                user.GivenName = Or(r["firstName"], user.GivenName);
                user.LastName = Or(r["lastName"], user.LastName);
                user.Country = Or(r["country"], user.Country);
                user.Company = Or(r["companyName"], user.Company);
                user.CustomerNumber = Or(r["customerNumber"], user.CustomerNumber);
                user.Street = Or(r["companyAddress"], user.Street);
                user.City = Or(r["city"], user.City);
                user.StateProvince = Or(r["stateProvince"], user.StateProvince);
                user.PostalCode = Or(r["postalCode"], user.PostalCode);
                user.Phone = Or(r["businessPhone"], user.Phone);
                State.ProfileUpdates.Add(r.B);
                return Results.Text("SUCCESS", "text/plain");
            });

            // Serial / catalogue validation.
            Map(app, "POST", v1 + "validateSerial", r =>
            {
                string serial = r["serialNumber"], catalog = r["catalogNumber"], code = "ERRCD00", url = "";
                var record = State.Serial(serial);
                if (string.IsNullOrEmpty(serial))
                {
                    code = string.IsNullOrEmpty(catalog) ? "ERRCD01" : code;
                    url = string.IsNullOrEmpty(catalog) ? "" : SkuUrl(r, catalog);
                }
                else if (record == null)
                {
                    code = "ERRCD01";
                }
                else if (record.Outcome == "ERRCD02" || record.Outcome == "ERRCD15" || record.Outcome == "ERRCD16")
                {
                    code = record.Outcome;
                }
                else if (!string.IsNullOrEmpty(catalog) && !GatewayState.Same(catalog, record.Catalog))
                {
                    code = "ERRCD03";
                }
                else
                {
                    url = record.Url ?? (record.Assembly == "Y" ? "" : SkuUrl(r, record.Catalog));
                }
                return new
                {
                    errorCode = code, errorMessage = SerialMessages.TryGetValue(code, out var message) ? message : "",
                    eventId = Event(r, "validateSerial"), url, alternateSerialList = code == "ERRCD15" ? record.Alternates : null
                };
            });

            // Product authentication with the code printed on the product.
            Map(app, "POST", v1 + "productValidation", r =>
            {
                var record = State.Serial(r["serialNumber"]);
                string code = "ERRCD01", message = "Authentication code does not match.";
                if (record == null || record.Outcome == "ERRCD02")
                {
                    code = record == null ? "ERRCD01" : "ERRCD02";
                    message = SerialMessages[code];
                }
                else if (GatewayState.Same(r["authCode"]?.Trim(), record.AuthCode))
                {
                    record.AuthCount++;
                    code = "ERRCD00";
                    message = "The product is authentic.";
                }
                return new { errorCode = code, errorMessage = message, eventId = Event(r, "productValidation") };
            });

            // Serial records; an unknown serial gets no EPAS_RECORDS at all.
            Map(app, "POST", a + "SerialInfo", r =>
            {
                var records = Array(r.B["SERIAL_NUMBERS"]).Select(n => n?.ToString()).Where(s => State.Serial(s) != null).Select(s =>
                {
                    var record = State.Serial(s);
                    return new
                    {
                        V_SERNUM = s, ALTSERNUM = record.AltSerial ?? "", TDMNUM = record.Tdm ?? "", PDHCATNUM = record.Catalog, PARSERNUM = record.Parent,
                        ERPORDRNUM = record.Order ?? "", ERPLINENUM = record.Line ?? "", V_PLANTCODE = s.Substring(0, Math.Min(3, s.Length)),
                        V_DATE_TIME = record.Date ?? "2020-01-01T00:00:00", V_AUTH_COUNT = record.AuthCount.ToString(), V_ASSEMBLYFLAG = record.Assembly ?? "N"
                    };
                }).ToList();
                return records.Count == 0 ? new { V_ERRORCODE = "ERRCD01", V_RESULT = "Serial number not found." } : (object)new { V_ERRORCODE = "ERRCD00", V_RESULT = "", EPAS_RECORDS = records };
            });

            // Bill of materials: the children of a serial.
            Map(app, "POST", a + "getEpasHierarchy", r => new
            {
                errorCode = "ERRCD00", errorMessage = "",
                serialNumHierarachy_item = State.Serials.Where(s => s.Value.Parent != null && GatewayState.Same(s.Value.Parent, r["epasSerialNumber"]))
                    .Select(s => new { epasSerialNumber = s.Key, parentSerialNumber = s.Value.Parent, catalognum = s.Value.Catalog, ilevel = "1" }).ToList()
            });

            // Set or clear (null) the parent of each serial named.
            Map(app, "POST", a + "UpdateEPASParents", r =>
            {
                var relations = Array(r.B["relationship"]).Select(n => (child: n?["epasSerialNumber"]?.ToString(), parent: n?["parentSerialNumber"]?.ToString())).ToList();
                if (relations.Count == 0 || relations.Any(x => State.Serial(x.child) == null || (x.parent != null && (State.Serial(x.parent) == null || GatewayState.Same(x.parent, x.child)))))
                {
                    return new { errorCode = "ERRCD01", errorMessage = "Serial number not found." };
                }
                foreach (var relation in relations)
                {
                    State.Serial(relation.child).Parent = relation.parent;
                }
                return new { errorCode = "ERRCD00", errorMessage = "" };
            });

            // What's new.
            Map(app, "POST", v1 + "WhatsNewProducts", r => new
            {
                newIteams = new { newItemsItem = State.WhatsNew.Take(int.TryParse(r["limit"], out var limit) ? limit : 5).ToList() }
            });

            // Product search: exact catalogue lists (SKUs/PFIds filters), else text search in
            // the products (or, for the ...PF application, the assemblies).
            Map(app, "POST", v1 + "DallatiaSearchServlet", r =>
            {
                string application = r["searchApplication"] ?? "", term = (r["searchTerms"] ?? "").Trim();
                var wanted = Array(r.B["filters"]).Where(f => f?["filterName"]?.ToString() == "SKUs" || f?["filterName"]?.ToString() == "PFIds")
                    .SelectMany(f => Array(f["filterValue"]).Select(v => v?.ToString())).ToList();
                IEnumerable<CatalogueItem> hits;
                if (wanted.Count > 0 || application.EndsWith("SKUs"))
                {
                    hits = wanted.Select(w => State.Catalogue.FirstOrDefault(c => GatewayState.Same(c.Catalog, w))).Where(c => c != null).Distinct();
                }
                else
                {
                    var pool = State.Catalogue.Where(c => c.Assembly == application.EndsWith("PF")).ToList();
                    var words = term.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    hits = pool.Any(c => GatewayState.Same(c.Catalog, term)) ? pool.Where(c => GatewayState.Same(c.Catalog, term))
                        : pool.Where(c => words.Length > 0 && words.All(w => (c.Catalog + " " + c.Name + " " + c.Description).Contains(w, StringComparison.OrdinalIgnoreCase)));
                    hits = hits.Skip(int.TryParse(r["startingRecordNumber"], out var start) ? start : 0).Take(int.TryParse(r["numberOfRecordsToReturn"], out var count) ? count : 10);
                }
                return new { response = new { searchResults = new { document = hits.Select(c => new { content = Content(c) }).ToList() } } };
            });

            // The user's library.
            Map(app, "POST", a + "queryEpasLibraryData", r =>
            {
                var who = Caller(r, "userid");
                if (who == null)
                {
                    return new { errorMessage = "Unknown user." };
                }
                return new { products = State.Library.Where(i => GatewayState.Same(i["owner"], who)).OrderByDescending(i => i["dateTime"]).Select(Public).ToList() };
            });

            // Add to / delete from the library; success comes back under "errormessage".
            Map(app, "POST", a + "updateEpasLibraryData", r =>
            {
                var who = Caller(r, "userid");
                if (who == null)
                {
                    return new { errormessage = "ERRCD01" };
                }
                var ids = new List<object>();
                foreach (var n in Array(r.B["LibraryItemData"]).OfType<JsonObject>())
                {
                    string S(string key) => n[key]?.ToString() ?? "";
                    var item = State.Library.FirstOrDefault(i => GatewayState.Same(i["owner"], who) && SameProduct(i, S("libraryProductId"), S("serialNumber"), S("catalogNumber")));
                    if (GatewayState.Same(S("userAction"), "delete"))
                    {
                        State.Library.Remove(item);
                    }
                    else
                    {
                        if (item == null)
                        {
                            State.Library.Add(item = new Dictionary<string, string> { { "owner", who }, { "libraryProductId", State.NewId("L-") } });
                        }
                        foreach (var key in LibraryKeys)
                        {
                            item[key] = S(key);
                        }
                        item["dateTime"] = IsoDate(S("dateTime"));
                    }
                    ids.Add(new { libraryProductId = item?["libraryProductId"] ?? S("libraryProductId") });
                }
                return new { errormessage = "ERRCD00", LibraryProductItems = ids };
            });

            // The user's projects.
            Map(app, "POST", a + "queryEpasProjects", r =>
            {
                var who = Caller(r, "userid");
                if (who == null)
                {
                    return new { errorMessage = "Unknown user." };
                }
                return new { projects = State.Projects.Where(p => GatewayState.Same(p.Owner, who)).Select(ProjectRow).ToList() };
            });

            // Create (empty or unknown id), update or DELETE a project.
            Map(app, "POST", a + "updateEpasProject", r =>
            {
                var who = Caller(r, "userid");
                var item = Array(r.B["project_item"]).FirstOrDefault() as JsonObject;
                if (who == null || item == null)
                {
                    return new { errorCode = "ERRCD01", errorMessage = "No user or project given." };
                }
                var project = State.Projects.FirstOrDefault(p => GatewayState.Same(p.Owner, who) && GatewayState.Same(p.Id, item["projectId"]?.ToString()));
                if (GatewayState.Same(r["action"], "DELETE"))
                {
                    if (project == null)
                    {
                        return new { errorCode = "ERRCD01", errorMessage = "Project not found." };
                    }
                    State.Projects.Remove(project);
                    return new { errorCode = "ERRCD00", errorMessage = "", projectId = project.Id };
                }
                if (project == null)
                {
                    State.Projects.Add(project = new ProjectRecord { Owner = who, Id = State.NewId("P-") });
                }
                foreach (var key in ProjectKeys)
                {
                    project.Fields[key] = key.EndsWith("Date") ? IsoDate(item[key]?.ToString()) : item[key]?.ToString() ?? "";
                }
                return new { errorCode = "ERRCD00", errorMessage = "", projectId = project.Id };
            });

            // Add (ADD) or remove (DELETE) products of a project.
            Map(app, "POST", a + "updateEpasProjectProducts", r =>
            {
                var who = Caller(r, "userid");
                foreach (var entry in Array(r.B["projects"]).OfType<JsonObject>())
                {
                    var project = State.Projects.FirstOrDefault(p => GatewayState.Same(p.Owner, who) && GatewayState.Same(p.Id, entry["projectId"]?.ToString()));
                    if (project == null)
                    {
                        return new { errorCode = "ERRCD01", errorMessage = "Project not found." };
                    }
                    foreach (var n in Array(entry["products"]).OfType<JsonObject>())
                    {
                        string S(string key) => n[key]?.ToString() ?? "";
                        project.Products.RemoveAll(p => SameProduct(p, S("libraryProductId"), S("serialNumber"), S("catalogNumber")));
                        if (GatewayState.Same(S("action"), "ADD"))
                        {
                            var image = State.Library.FirstOrDefault(i => S("libraryProductId") != "" && GatewayState.Same(i["libraryProductId"], S("libraryProductId")))?["productImage"];
                            project.Products.Add(new Dictionary<string, string>
                            {
                                { "serialNumber", S("serialNumber") }, { "catalogNumber", S("catalogNumber") }, { "libraryProductId", S("libraryProductId") },
                                { "productImage", image ?? "" }, { "assemblyFlag", S("assemblyFlag") }, { "localAuthStatus", S("localAuthStatus") }
                            });
                        }
                    }
                }
                return new { errorCode = "ERRCD00", errorMessage = "" };
            });

            // The user's group.
            Map(app, "POST", a + "GetEpasGroupInfo", r =>
            {
                var group = State.GroupOf(Caller(r, "vCurrentUserID"));
                if (group == null)
                {
                    return new { errorCode = "ERRCD01", errorMessage = "User is not part of any group." };
                }
                return new
                {
                    errorCode = "ERRCD00", errorMessage = "", vGroupId = group.Id, vGroupName = group.Name, vGroupDescription = group.Description,
                    vMasterUserID = group.Master, vRemainingTokens = group.Tokens.ToString(),
                    userList = new { users = group.Members.Select(m => new { vUserId = m.Key, vUserType = m.Value }).ToList() }
                };
            });

            // userAction 1 create a group, 2 change its details or administrator, 3 end it.
            Map(app, "POST", a + "UpdateEPASGroup", r =>
            {
                var who = Caller(r, "currentuserId", "masterUserId");
                var group = State.Group(r["groupId"]);
                string code = "ERRCD00", message = "";
                if (r["userAction"] == "1")
                {
                    if (who == null)
                    {
                        (code, message) = ("ERRCD03", "Unknown user.");
                    }
                    else if (State.GroupOf(who) != null)
                    {
                        (code, message) = ("ERRCD04", "User is already part of a group.");
                    }
                    else if (State.Invitations.Any(i => GatewayState.Same(i.UserId, who)))
                    {
                        (code, message) = ("ERRCD01", "User has a pending group invitation.");
                    }
                    else
                    {
                        group = new GroupRecord { Id = State.NewId("G-"), Name = r["groupName"], Description = r["groupDescription"], Master = who, Tokens = int.TryParse(r["remainingTokens"], out var tokens) ? tokens : 0 };
                        group.Members[who] = "Admin";
                        State.Groups.Add(group);
                    }
                }
                else if (group == null)
                {
                    (code, message) = ("ERRCD01", "Group not found.");
                }
                else if (!GatewayState.Same(group.Master, who))
                {
                    (code, message) = ("ERRCD03", "Only the group administrator may do this.");
                }
                else if (r["userAction"] == "3")
                {
                    State.Groups.Remove(group);
                    State.Invitations.RemoveAll(i => GatewayState.Same(i.GroupId, group.Id));
                }
                else
                {
                    var master = r["masterUserId"];
                    if (!string.IsNullOrEmpty(master) && !GatewayState.Same(master, group.Master) && !group.Members.ContainsKey(master))
                    {
                        (code, message) = ("ERRCD01", "The new administrator is not a member of the group.");
                    }
                    else
                    {
                        group.Name = Or(r["groupName"], group.Name);
                        group.Description = r["groupDescription"] ?? group.Description;
                        if (!string.IsNullOrEmpty(master) && !GatewayState.Same(master, group.Master))
                        {
                            group.Members[group.Master] = "Read Only";
                            group.Members[master] = "Admin";
                            group.Master = State.FindUser(master)?.EpicId ?? master;
                        }
                    }
                }
                return new { errorCode = code, errorMessage = message, groupId = group?.Id };
            });

            // userAction 1 invite a member, 3 remove a member (or leave), 4 change a member's role.
            Map(app, "PUT", a + "users", r =>
            {
                var who = TokenUser(r)?.EpicId;
                string user = State.FindUser(r["userId"])?.EpicId ?? r["userId"], role = Or(r["userAppRole"], "Read Only"), code = "ERRCD00", message = "";
                var group = State.Group(r["groupId"]);
                if (group == null)
                {
                    (code, message) = ("ERRCD01", "Group not found.");
                }
                else if (r["userAction"] == "3" && GatewayState.Same(user, who))
                {
                    if (GatewayState.Same(group.Master, who) && group.Members.Count > 1)
                    {
                        (code, message) = ("ERRCD03", "The administrator must hand the group over before leaving it.");
                    }
                    else
                    {
                        group.Members.Remove(who);
                        if (group.Members.Count == 0)
                        {
                            State.Groups.Remove(group);
                        }
                    }
                }
                else if (!GatewayState.Same(group.Master, who))
                {
                    (code, message) = ("ERRCD03", "Only the group administrator may do this.");
                }
                else if (r["userAction"] == "1")
                {
                    if (State.GroupOf(user) != null)
                    {
                        (code, message) = ("ERRCD04", "User is already part of a group.");
                    }
                    else if (!State.Invitations.Any(i => GatewayState.Same(i.UserId, user) && GatewayState.Same(i.GroupId, group.Id)))
                    {
                        var now = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
                        State.Invitations.Add(new InvitationRecord { UserId = user, GroupId = group.Id, Role = role, CreateDate = now, UpdateDate = now });
                    }
                }
                else if (user == null || !group.Members.ContainsKey(user))
                {
                    (code, message) = ("ERRCD01", "User is not a member of the group.");
                }
                else if (r["userAction"] == "3")
                {
                    group.Members.Remove(user);
                }
                else if (r["userAction"] == "4" && !GatewayState.Same(user, group.Master))
                {
                    group.Members[user] = role;
                }
                else
                {
                    (code, message) = ("ERRCD01", "Unknown action.");
                }
                return new { resultCode = code, resultMessage = message };
            });

            // Brand-protection report, kept.
            Map(app, "POST", v1 + "EpasInsertBrandProtection", r =>
            {
                State.Reports.Add(r.B);
                return new { errorCode = "ERRCD00", errorMessage = "" };
            });

            // E-mail, kept.
            Map(app, "POST", v1 + "EPASEmailService", r =>
            {
                State.Mails.Add(r.B);
                return new { errorCode = "200", errorMessage = "" };
            });

            // Invitations: all of the group for its administrator, else those to the user.
            Map(app, "POST", a + "GetEpasGroupInvitation", r =>
            {
                var who = Caller(r, "currentuserid");
                var own = State.Groups.FirstOrDefault(g => GatewayState.Same(g.Master, who));
                var list = State.Invitations.Where(i => own != null ? GatewayState.Same(i.GroupId, own.Id) : GatewayState.Same(i.UserId, who)).ToList();
                return new
                {
                    errorcode = "ERRCD00", errormessage = "",
                    masterUserId = own?.Master ?? list.Select(i => State.Group(i.GroupId)?.Master).FirstOrDefault() ?? "",
                    groupInvitation_item = list.Select(i => new
                    {
                        userId = i.UserId, groupId = i.GroupId, groupName = State.Group(i.GroupId)?.Name, groupdescription = State.Group(i.GroupId)?.Description,
                        createDate = i.CreateDate, lastupdateDate = i.UpdateDate
                    }).ToList()
                };
            });

            // useraction 1 accept (join), 2 reject, 3 delete all of the group's, 4 delete one.
            Map(app, "POST", a + "EPASAcceptRejectGroupInvitation", r =>
            {
                string user = r["currentuserid"], groupId = r["groupid"], code = "ERRCD00", message = "";
                var invitation = State.Invitations.FirstOrDefault(i => GatewayState.Same(i.UserId, user) && GatewayState.Same(i.GroupId, groupId));
                if (r["useraction"] == "3")
                {
                    State.Invitations.RemoveAll(i => GatewayState.Same(i.GroupId, groupId));
                }
                else if (invitation == null)
                {
                    (code, message) = ("ERRCD01", "Invitation not found.");
                }
                else if (r["useraction"] == "1")
                {
                    if (State.GroupOf(user) != null || State.Group(groupId) == null)
                    {
                        (code, message) = ("ERRCD04", "User is already part of a group.");
                    }
                    else
                    {
                        State.Group(groupId).Members[invitation.UserId] = Or(invitation.Role, "Read Only");
                        State.Invitations.RemoveAll(i => GatewayState.Same(i.UserId, user));
                    }
                }
                else
                {
                    State.Invitations.Remove(invitation);
                }
                return new { errorcode = code, errormessage = message };
            });

            // Product registration form, its option lists, and the filled-in form (kept).
            Map(app, "GET", v1 + "MCS/assetsform/{id}", r => State.Forms.TryGetValue(r.Route("id"), out var elements) ? new { elements } : J(new { errorMessage = "Form not found." }, 404));
            Map(app, "GET", v1 + "MCS/assetsoptionList/{id}", r => State.OptionLists.TryGetValue(r.Route("id"), out var elements) ? new { elements } : J(new { errorMessage = "Option list not found." }, 404));
            Map(app, "POST", v1 + "MCS/dataform/{id}", r =>
            {
                if (!State.Forms.ContainsKey(r.Route("id")))
                {
                    return J(new { errorMessage = "Form not found." }, 404);
                }
                r.B["formId"] = r.Route("id");
                State.Registrations.Add(r.B);
                return new { };
            });

            // The test reports of a serial, with the user's group credits ("-1" without a group).
            Map(app, "POST", a + "TestReportNames", r =>
            {
                var who = Caller(r, "userid");
                var group = State.GroupOf(who);
                return new
                {
                    ErrorCode = "ERRCD00", ErrorMessage = "", AvailableTokens = group == null ? "-1" : group.Tokens.ToString(),
                    TestNames = State.Tests.Where(t => GatewayState.Same(t.Serial, r["serialnum"])).Select(t => new
                    {
                        ReportId = t.ReportId, ReportName = t.Name, ReportDesc = t.Description, IAPCost = t.IapCost, TokenCost = t.TokenCost,
                        IsPurchased = State.Purchased(who, t) ? "1" : "0", ProductSerialNum = t.Serial
                    }).ToList()
                };
            });

            // The results of a report, bought with group credits ("Token") or in the store ("IAP").
            Map(app, "POST", a + "GetEPASTestResult", r => TestData(r, r["epasSerialNumber"], r["reportid"], r["tokentype"], r["cost"], true));

            // (action D) the results of a bought report, only the row names of another; (action T) record a store purchase.
            Map(app, "POST", a + "GetEPASTestReportDataTrans", r =>
            {
                if (!GatewayState.Same(r["action"], "T"))
                {
                    return TestData(r, r["serailnum"], r["reportid"], null, null, false);
                }
                var report = State.Tests.FirstOrDefault(t => GatewayState.Same(t.Serial, r["serailnum"]) && GatewayState.Same(t.ReportId, r["reportid"]));
                if (report == null)
                {
                    return new { ErrorCode = "ERRCD01", ErrorMessage = "Report not found." };
                }
                if (!State.Purchased(Caller(r, "userId"), report))
                {
                    Purchase(Caller(r, "userId"), report, r["tokentype"] ?? "IAP", r["cost"]);
                }
                return new { ErrorCode = "ERRCD00", ErrorMessage = "Transaction Completed" };
            });

            // Managed products: the user's list, controls and owner, access list, entitlements.
            Map(app, "GET", a + "managed-products", r =>
            {
                var who = TokenUser(r)?.EpicId;
                return new
                {
                    resultCode = who == null ? "ERRCD01" : "ERRCD00", resultMessage = "",
                    managedProducts = State.Managed.Where(m => who != null && GatewayState.Same(m.Value.Master, who)).Select(m => new
                    {
                        epasSerialNo = m.Key, catalogNo = State.Serial(m.Key)?.Catalog ?? "", masterUser = m.Value.Master, docControl = m.Value.DocControl,
                        bomControl = m.Value.BomControl, purchaseControl = m.Value.PurchaseControl, assemblyFlag = m.Value.Assembly ?? "N"
                    }).ToList()
                };
            });
            Map(app, "PUT", a + "managed-products/{serial}", r =>
            {
                var product = Owned(r, out var refused);
                if (product == null)
                {
                    return refused;
                }
                product.DocControl = Or(r["documentControl"] ?? r["docControl"], product.DocControl);
                product.BomControl = Or(r["bomControl"], product.BomControl);
                product.PurchaseControl = Or(r["purchaseControl"], product.PurchaseControl);
                var master = State.FindUser(r["masterUser"])?.EpicId ?? r["masterUser"];
                if (!string.IsNullOrEmpty(master) && !GatewayState.Same(master, product.Master))
                {
                    product.Users.RemoveAll(u => GatewayState.Same(u["userId"], master));
                    product.Users.Add(ProductUser(product.Master, "Read Only", "N"));
                    product.Master = master;
                }
                return Result("ERRCD00", "");
            });
            Map(app, "GET", a + "managed-products/{serial}/access-list", r =>
            {
                if (!State.Managed.TryGetValue(r.Route("serial"), out var product))
                {
                    return Result("ERRCD01", "Product is not managed.");
                }
                return new
                {
                    resultCode = "ERRCD00", resultMessage = "", documentControl = product.DocControl, bomControl = product.BomControl, purchaseControl = product.PurchaseControl,
                    userList = new
                    {
                        users = new[] { ProductUser(product.Master, "Admin", "Y") }.Concat(product.Users).Select(u => new
                        {
                            userId = u["userId"], userTypeId = (System.Array.IndexOf(new[] { "Admin", "Buyer", "Technician", "Contractor", "Read Only" }, u["userType"]) + 1).ToString(),
                            userType = u["userType"], docControl = u["docControl"], bomControl = u["bomControl"], purchaseControl = u["purchaseControl"]
                        }).ToList()
                    }
                };
            });
            Map(app, "POST", a + "managed-products/{serial}/access-list", r => AccessList(r, true));
            Map(app, "DELETE", a + "managed-products/{serial}/access-list", r => AccessList(r, false));
            Map(app, "GET", a + "managed-products/{serial}/entitlements", r =>
            {
                var who = TokenUser(r)?.EpicId;
                State.Managed.TryGetValue(r.Route("serial"), out var product);
                var user = product == null || who == null ? null
                    : GatewayState.Same(product.Master, who) ? ProductUser(who, "Admin", "Y") : product.Users.FirstOrDefault(u => GatewayState.Same(u["userId"], who));
                if (user == null)
                {
                    return Result("ERRCD01", who == null ? "Not signed in." : "No access to this product.");
                }
                string Both(string key, string productControl) => user[key] == "Y" && productControl == "Y" ? "Y" : "N";
                return new
                {
                    resultCode = "ERRCD00", resultMessage = "", userType = user["userType"],
                    accessControls = new
                    {
                        bomControl = Both("bomControl", product.BomControl), docControl = Both("docControl", product.DocControl),
                        documentControl = Both("docControl", product.DocControl), purchaseControl = Both("purchaseControl", product.PurchaseControl)
                    }
                };
            });

            // Enovia documents of an order number (a trailing * matches by prefix), and one file.
            Map(app, "GET", "/order-documents/enovia/v1/documents", r =>
            {
                var order = r.C.Request.Query["order-number"].ToString();
                return new
                {
                    viewablePDFFiles = State.Documents.Where(d => order.EndsWith("*") ? d["order"].StartsWith(order.TrimEnd('*'), StringComparison.OrdinalIgnoreCase) : GatewayState.Same(d["order"], order))
                        .Select(d => d.Where(p => p.Key != "order" && p.Key != "fileAsBase64String").ToDictionary(p => p.Key, p => p.Value)).ToList()
                };
            });
            Map(app, "GET", "/order-documents/enovia/v1/documents/{document}/files/{file}", r =>
            {
                var document = State.Documents.FirstOrDefault(d => GatewayState.Same(d["viewableDocumentId"], r.Route("document")) && GatewayState.Same(d["viewableFileId"], r.Route("file")));
                return document == null ? J(new { errorMessage = "Document not found." }, 404)
                    : new { enoviaDocumentAttachment = new { fileName = document["viewableFileName"], fileAsBase64String = document["fileAsBase64String"] } };
            });

            // A file a product's resource links to (the Documents of the search results).
            Map(app, "GET", "/files/{name}", r => State.Files.TryGetValue(r.Route("name"), out var file)
                ? Results.Bytes(Convert.FromBase64String(file), "application/pdf") : J(new { errorMessage = "File not found." }, 404));
        }

        static void Map(WebApplication app, string verb, string path, Func<Req, object> handler)
        {
            app.MapMethods(path, new[] { verb }, async (HttpContext c) =>
            {
                var raw = await new StreamReader(c.Request.Body).ReadToEndAsync();
                JsonObject body = null;
                try
                {
                    // The search servlet's body is a form whose field "input" holds the JSON.
                    body = JsonNode.Parse(raw.StartsWith("input=") ? QueryHelpers.ParseQuery(raw)["input"].ToString() : raw, NodeOptions) as JsonObject;
                }
                catch (Exception)
                {
                }
                object result;
                lock (Gate)
                {
                    result = handler(new Req { C = c, B = body ?? new JsonObject(NodeOptions), Raw = raw });
                }
                return result as IResult ?? J(result);
            });
        }

        static IResult J(object value, int status = 200)
        {
            return Results.Text(JsonSerializer.Serialize(value, Output), "application/json", Encoding.UTF8, status);
        }

        static IEnumerable<JsonNode> Array(JsonNode node)
        {
            return node as JsonArray ?? new JsonArray();
        }

        static string Or(string value, string otherwise)
        {
            return string.IsNullOrEmpty(value) ? otherwise : value;
        }

        static GatewayUser TokenUser(Req r)
        {
            var header = r.C.Request.Headers.Authorization.ToString();
            return State.Tokens.TryGetValue(header.Substring(header.IndexOf(' ') + 1), out var id) ? State.FindUser(id) : null;
        }

        /// <summary>
        /// The signed-in user, else the first user id the body carries (guests send no token).
        /// </summary>
        static string Caller(Req r, params string[] keys)
        {
            var id = TokenUser(r)?.EpicId ?? keys.Select(k => r[k]).FirstOrDefault(v => !string.IsNullOrEmpty(v));
            return State.FindUser(id)?.EpicId ?? id;
        }

        static string Uid(string identifier)
        {
            var match = Regex.Match(identifier ?? "", "^uid=([^,]*),");
            return match.Success ? match.Groups[1].Value : identifier;
        }

        static object PortalUser(GatewayUser u)
        {
            return new
            {
                dn = "uid=" + (u.Uid ?? u.EpicId) + ",ou=People,o=portal.example", dallatiaPersonType = u.PersonType, mail = u.Email,
                cn = u.GivenName + " " + u.LastName, givenName = u.GivenName, sn = u.LastName, c = u.Country, preferredLanguage = u.Language,
                uid = u.Uid, dallatiaEpicIdentifier = u.EpicId, telephonenumber = u.Phone ?? "", street = u.Street ?? "", l = u.City ?? "",
                st = u.StateProvince ?? "", postalCode = u.PostalCode ?? ""
            };
        }

        static string NewPassword()
        {
            return "Tmp#" + Random.Shared.Next(100000, 999999) + "a";
        }

        static void Mail(string to, string subject, string body)
        {
            State.Mails.Add(new JsonObject { ["emailtoid"] = to, ["emailfromid"] = "no-reply@portal.example", ["emailsubjcet"] = subject, ["emailbody"] = body });
        }

        static string Event(Req r, string kind)
        {
            var id = State.NewId("EV-");
            r.B["eventId"] = id;
            r.B["kind"] = kind;
            r.B["time"] = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            State.Events.Add(r.B);
            return id;
        }

        static string SkuUrl(Req r, string catalog)
        {
            return "http://" + r.C.Request.Host + "/skuPage." + catalog + ".html";
        }

        /// <summary>
        /// A search document: name/value pairs, with the product name in Global_Attrs as a JSON string.
        /// </summary>
        static List<object> Content(CatalogueItem c)
        {
            var names = new { ATR_GRP_TYPE = new { ATR_GRP = new[] { new { Label = "Product Name Details", ATR_NM = new { Label = "Product Name", content = c.Name } } } } };
            var content = new List<object>
            {
                new { name = c.Assembly ? "PF_Inv_Id" : "Inventory_id", value = c.Catalog },
                new { name = "Catalog_number", value = c.Catalog },
                new { name = "Description", value = c.Description },
                new { name = "Global_Attrs", value = JsonSerializer.Serialize(names) },
                new { name = "Country", value = c.Country ?? "GLOBAL" }
            };
            content.AddRange(c.Fields.Select(f => new { name = f.Key, value = f.Value }));
            return content;
        }

        static bool SameProduct(Dictionary<string, string> item, string id, string serial, string catalog)
        {
            return id != "" ? GatewayState.Same(item["libraryProductId"], id) : GatewayState.Same(item["serialNumber"], serial) && GatewayState.Same(item["catalogNumber"], catalog);
        }

        static Dictionary<string, string> Public(Dictionary<string, string> item)
        {
            return item.Where(p => p.Key != "owner").ToDictionary(p => p.Key, p => p.Value);
        }

        static Dictionary<string, object> ProjectRow(ProjectRecord project)
        {
            var row = new Dictionary<string, object> { { "projectID", project.Id } };
            foreach (var key in ProjectKeys)
            {
                row[key] = project.Fields.TryGetValue(key, out var value) ? value : "";
            }
            row["products"] = project.Products;
            return row;
        }

        /// <summary>
        /// "dd/MM/yyyy" with any separator, as the app sends dates, to ISO 8601, which the app parses
        /// in every culture.
        /// </summary>
        static string IsoDate(string date)
        {
            var match = Regex.Match(date ?? "", @"^(\d{1,2})\D(\d{1,2})\D(\d{4})");
            if (match.Success)
            {
                return $"{match.Groups[3].Value}-{int.Parse(match.Groups[2].Value):00}-{int.Parse(match.Groups[1].Value):00}";
            }
            return (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed) ? parsed : DateTime.Today).ToString("yyyy-MM-dd");
        }

        static void Purchase(string who, TestReport report, string tokenType, string cost)
        {
            State.Purchases.Add(new Dictionary<string, string> { { "userId", who }, { "serial", report.Serial }, { "reportId", report.ReportId }, { "tokentype", tokenType }, { "cost", cost } });
        }

        static object TestData(Req r, string serial, string reportId, string tokenType, string cost, bool buy)
        {
            var who = Caller(r, "userId");
            var report = State.Tests.FirstOrDefault(t => GatewayState.Same(t.Serial, serial) && GatewayState.Same(t.ReportId, reportId));
            string error = report == null ? "No test data found for this product." : null;
            if (error == null && !State.Purchased(who, report))
            {
                var group = State.GroupOf(who);
                int price = int.TryParse(report.TokenCost, out var tokens) ? tokens : 0;
                if (!buy)
                {
                    // Not bought: the rows tell that data exists, their values are withheld.
                    return new { testResults = report.Rows.Select(row => row.ToDictionary(p => p.Key, p => p.Key == "InstructionName" ? p.Value : "")).ToList() };
                }
                else if (GatewayState.Same(tokenType, "Token") && (group == null || group.Tokens < price))
                {
                    error = group == null ? "You are not part of a group with credits." : "Not enough group credits.";
                }
                else
                {
                    if (GatewayState.Same(tokenType, "Token"))
                    {
                        group.Tokens -= price;
                    }
                    Purchase(who, report, tokenType, cost);
                }
            }
            return error != null ? new { testResults = new[] { new { ErrorCode = "ERRCD01", ErrorMessage = error } } } : (object)new { testResults = report.Rows };
        }

        static object Result(string code, string message)
        {
            return new { resultCode = code, resultMessage = message };
        }

        static Dictionary<string, string> ProductUser(string id, string role, string controls)
        {
            return new Dictionary<string, string> { { "userId", id }, { "userType", role }, { "docControl", controls }, { "bomControl", controls }, { "purchaseControl", controls } };
        }

        /// <summary>
        /// The managed product of the path, when the signed-in user administers it; else the refusal.
        /// </summary>
        static ManagedProduct Owned(Req r, out object refused)
        {
            State.Managed.TryGetValue(r.Route("serial"), out var product);
            refused = product == null ? Result("ERRCD01", "Product is not managed.")
                : !GatewayState.Same(product.Master, TokenUser(r)?.EpicId) ? Result("ERRCD03", "Only the product administrator may do this.") : null;
            return refused == null ? product : null;
        }

        static object AccessList(Req r, bool add)
        {
            var product = Owned(r, out var refused);
            if (product == null)
            {
                return refused;
            }
            foreach (var id in Array(r.B["users"]?["userId"]).Select(n => n?.ToString()).Where(n => !string.IsNullOrEmpty(n)))
            {
                var known = product.Users.Any(u => GatewayState.Same(u["userId"], id)) || GatewayState.Same(id, product.Master);
                if (!add)
                {
                    product.Users.RemoveAll(u => GatewayState.Same(u["userId"], id));
                }
                else if (!known)
                {
                    product.Users.Add(ProductUser(State.FindUser(id)?.EpicId ?? id, "Read Only", "N"));
                }
            }
            return Result("ERRCD00", "");
        }
    }
}
