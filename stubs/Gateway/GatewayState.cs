// Stands in for the data behind the web gateway: users, serials, catalogue, libraries, projects,
// groups, managed products, test reports and documents, seeded from seed.json and then changed in
// memory by what the app posts. What the gateway would send on (mails, brand-protection reports,
// registrations, profile updates) is kept here instead, where a test can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Gateway
{
    public class GatewayUser
    {
        public string EpicId, Email, Uid, Password, GivenName, LastName, PersonType, Country, Language;
        public string Company, CustomerNumber, Street, City, StateProvince, PostalCode, Phone;
    }

    public class SerialRecord
    {
        public string Catalog, AuthCode, Outcome, Url, Assembly, Parent, Tdm, AltSerial, Order, Line, Date;
        public int AuthCount;
        public List<Dictionary<string, string>> Alternates = new List<Dictionary<string, string>>();
    }

    public class CatalogueItem
    {
        public string Catalog, Name, Description, Country;
        public bool Assembly;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
    }

    public class ProjectRecord
    {
        public string Owner, Id;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public List<Dictionary<string, string>> Products = new List<Dictionary<string, string>>();
    }

    public class GroupRecord
    {
        public string Id, Name, Description, Master;
        public int Tokens;
        public Dictionary<string, string> Members = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public class InvitationRecord
    {
        public string UserId, GroupId, Role, CreateDate, UpdateDate;
    }

    public class ManagedProduct
    {
        public string Master, DocControl, BomControl, PurchaseControl, Assembly;
        public List<Dictionary<string, string>> Users = new List<Dictionary<string, string>>();
    }

    public class TestReport
    {
        public string Serial, ReportId, Name, Description, IapCost, TokenCost;
        public List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();
    }

    public class GatewayState
    {
        public List<GatewayUser> Users = new List<GatewayUser>();
        public Dictionary<string, SerialRecord> Serials = new Dictionary<string, SerialRecord>();
        public List<CatalogueItem> Catalogue = new List<CatalogueItem>();
        public List<Dictionary<string, string>> Library = new List<Dictionary<string, string>>();
        public List<ProjectRecord> Projects = new List<ProjectRecord>();
        public List<GroupRecord> Groups = new List<GroupRecord>();
        public List<InvitationRecord> Invitations = new List<InvitationRecord>();
        public Dictionary<string, ManagedProduct> Managed = new Dictionary<string, ManagedProduct>();
        public List<TestReport> Tests = new List<TestReport>();
        public List<Dictionary<string, string>> Purchases = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> Documents = new List<Dictionary<string, string>>();
        public Dictionary<string, List<Dictionary<string, string>>> Forms = new Dictionary<string, List<Dictionary<string, string>>>();
        public Dictionary<string, List<Dictionary<string, string>>> OptionLists = new Dictionary<string, List<Dictionary<string, string>>>();
        public List<Dictionary<string, string>> WhatsNew = new List<Dictionary<string, string>>();
        // Files the search results' document links name (base64 by file name).
        public Dictionary<string, string> Files = new Dictionary<string, string>();

        // Issued sign-ins (token -> EpicId) and what the gateway keeps rather than sends on.
        public Dictionary<string, string> Tokens = new Dictionary<string, string>(), RefreshTokens = new Dictionary<string, string>();
        public Dictionary<string, JsonObject> EpasUsers = new Dictionary<string, JsonObject>(StringComparer.OrdinalIgnoreCase);
        public List<JsonObject> Events = new List<JsonObject>(), Reports = new List<JsonObject>(), Mails = new List<JsonObject>();
        public List<JsonObject> Registrations = new List<JsonObject>(), ProfileUpdates = new List<JsonObject>();

        int lastId = 100;

        public static GatewayState Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, IncludeFields = true };
            var state = JsonSerializer.Deserialize<GatewayState>(File.ReadAllText(path), options);
            state.Serials = new Dictionary<string, SerialRecord>(state.Serials, StringComparer.OrdinalIgnoreCase);
            state.Managed = new Dictionary<string, ManagedProduct>(state.Managed, StringComparer.OrdinalIgnoreCase);
            state.Forms = new Dictionary<string, List<Dictionary<string, string>>>(state.Forms, StringComparer.OrdinalIgnoreCase);
            state.OptionLists = new Dictionary<string, List<Dictionary<string, string>>>(state.OptionLists, StringComparer.OrdinalIgnoreCase);
            foreach (var group in state.Groups)
            {
                group.Members = new Dictionary<string, string>(group.Members, StringComparer.OrdinalIgnoreCase);
            }
            return state;
        }

        public string NewId(string prefix)
        {
            return prefix + (++lastId);
        }

        public static bool Same(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A sign-in name: the e-mail address or the directory uid.
        /// </summary>
        public GatewayUser FindLogin(string login)
        {
            return string.IsNullOrEmpty(login) ? null : Users.FirstOrDefault(u => Same(u.Email, login) || (u.Uid != null && Same(u.Uid, login)));
        }

        /// <summary>
        /// Any of the ids the app sends for a person: EpicId, e-mail address or uid.
        /// </summary>
        public GatewayUser FindUser(string id)
        {
            return string.IsNullOrEmpty(id) ? null : Users.FirstOrDefault(u => Same(u.EpicId, id)) ?? FindLogin(id);
        }

        public SerialRecord Serial(string serial)
        {
            return serial != null && Serials.TryGetValue(serial, out var record) ? record : null;
        }

        public GroupRecord GroupOf(string epicId)
        {
            return string.IsNullOrEmpty(epicId) ? null : Groups.FirstOrDefault(g => g.Members.ContainsKey(epicId));
        }

        public GroupRecord Group(string id)
        {
            return Groups.FirstOrDefault(g => Same(g.Id, id));
        }

        public bool Purchased(string epicId, TestReport report)
        {
            return Purchases.Any(p => Same(p["userId"], epicId) && Same(p["serial"], report.Serial) && Same(p["reportId"], report.ReportId));
        }
    }
}
