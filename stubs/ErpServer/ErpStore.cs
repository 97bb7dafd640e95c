// Part of the stand-in for the company's ERP web service: its in-memory data, seeded from seed.json.
using System.Text.RegularExpressions;
using BO;
using Newtonsoft.Json;

namespace ErpServer
{
    /// <summary>
    /// One row of a master list, as the app stores it (TempDatabase_Update.Master_Row): _Parent ties
    /// a row to a row of another list (a breed to its flock type, a visit data type to its category,
    /// a report to its module).
    /// </summary>
    public class MasterRow
    {
        public string _Code = "";
        public string _Name = "";
        public string _Name_One = "";
        public string _Parent = "";
    }

    /// <summary>
    /// The server's data, in memory. Loaded from seed.json, whose keys are the [JsonProperty] names
    /// below; "@today" or "@today-N" in the seed becomes that date (yyyy-MM-dd) at load time. Every
    /// request runs under <see cref="Sync"/>; tests that read the lists while the server runs take
    /// the same lock.
    /// </summary>
    public class ErpStore
    {
        [JsonIgnore] public readonly object Sync = new object();

        /// <summary>Sign-in users: _cc, _uid, _pwd, _empid, _name.</summary>
        [JsonProperty("users")] public List<LT_User_Access_BO> Users = new List<LT_User_Access_BO>();
        /// <summary>Master lists by name (SalesLocation, Gender, Service_Status, ...).</summary>
        [JsonProperty("lists")] public Dictionary<string, List<MasterRow>> Lists = new Dictionary<string, List<MasterRow>>();

        [JsonProperty("meetings")] public List<LT_Meeting_BO> Meetings = new List<LT_Meeting_BO>();
        [JsonProperty("agents")] public List<LT_Agent_BO> Agents = new List<LT_Agent_BO>();
        [JsonProperty("outlets")] public List<LT_Outlet_BO> Outlets = new List<LT_Outlet_BO>();
        [JsonProperty("surveys")] public List<Survey_BO> Surveys = new List<Survey_BO>();
        [JsonProperty("farmers")] public List<LT_Farmer_BO> Farmers = new List<LT_Farmer_BO>();
        [JsonProperty("farmer_visits")] public List<LT_Farmer_Visit_BO> FarmerVisits = new List<LT_Farmer_Visit_BO>();
        [JsonProperty("shf_visits")] public List<LT_SHF_Visit_BO> ShfVisits = new List<LT_SHF_Visit_BO>();
        /// <summary>Service requests; s_by holds the officer's employee id, s_status_code the stage.</summary>
        [JsonProperty("services")] public List<LT_Service_BO> Services = new List<LT_Service_BO>();
        /// <summary>Towers; _ds is the district name, _st the status code 2..5.</summary>
        [JsonProperty("towers")] public List<BTS_Basic_BO> Towers = new List<BTS_Basic_BO>();
        /// <summary>Thanas: _code, _name, _dept_uni_code = district code.</summary>
        [JsonProperty("thanas")] public List<LT_User_Location_BO> Thanas = new List<LT_User_Location_BO>();
        /// <summary>A user's thanas: _user_id, _code, _dept_uni_code.</summary>
        [JsonProperty("thana_permissions")] public List<LT_User_Location_BO> ThanaPermissions = new List<LT_User_Location_BO>();
        [JsonProperty("contact_persons")] public List<LT_Customer_CP_BO> ContactPersons = new List<LT_Customer_CP_BO>();

        /// <summary>Photos by "kind/id" (kinds meeting, agent, outlet, farmer_visit, shf_visit).</summary>
        [JsonIgnore] public Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();
        /// <summary>The last number given out per kind, so a deleted record's number is not reused.</summary>
        [JsonIgnore] public Dictionary<string, int> LastIds = new Dictionary<string, int>();

        public static string DefaultPath => Path.Combine(Path.GetDirectoryName(typeof(ErpStore).Assembly.Location), "seed.json");

        public static ErpStore Load(string path = null)
        {
            string json = File.ReadAllText(path ?? DefaultPath);
            json = Regex.Replace(json, @"@today([+-]\d+)?", m =>
                DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0).ToString("yyyy-MM-dd"));
            return JsonConvert.DeserializeObject<ErpStore>(json);
        }

        /// <summary>The next number of a kind, past every id already in the list: "1", "2", ...</summary>
        public string NextId(string kind, IEnumerable<string> ids)
        {
            int last = ids.Select(s => int.TryParse(s, out int n) ? n : 0).DefaultIfEmpty(0).Max();
            LastIds.TryGetValue(kind, out int given);
            LastIds[kind] = Math.Max(last, given) + 1;
            return LastIds[kind].ToString();
        }

        /// <summary>The name of a code in a master list, or "".</summary>
        public string Name(string list, string code) =>
            Lists.TryGetValue(list, out var rows) ? rows.FirstOrDefault(r => r._Code == code)?._Name ?? "" : "";

        public string UserName(string uid) => Users.FirstOrDefault(u => u._uid == uid)?._name ?? "";
    }
}
