// Part of the stand-in for the company's ERP web service: its methods, one per api/{name} the app posts to.
using System.Globalization;
using System.Xml.Linq;
using BO;
using Newtonsoft.Json;

namespace ErpServer
{
    /// <summary>
    /// The web service's methods: each public method is POST /api/{its name}, taking the BO the app
    /// posts and answering what the app reads back. Callers hold the store's lock.
    /// Set_ methods: _op 1 inserts (a new number "1", "2", ...), 2 updates, 3 deletes.
    /// Get_ methods: a filter value of "" or "0" means "all".
    /// </summary>
    public partial class ErpService
    {
        private readonly ErpStore S;
        public ErpService(ErpStore store) { S = store; }

        #region helpers
        static string Today => DateTime.Now.ToString("yyyy-MM-dd");
        static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        static Result_BO Ok(string message) => new Result_BO { _Result = true, _Message = message };
        static Result_BO Fail(string message) => new Result_BO { _Result = false, _Message = message };
        static bool Given(string filter) => !string.IsNullOrEmpty(filter) && filter != "0";
        /// <summary>True when the filter is not given, or the value equals it.</summary>
        static bool Eq(string value, string filter) => !Given(filter) || value == filter;
        static string Day(string s) =>
            DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.ToString("yyyy-MM-dd") : (s ?? "");
        /// <summary>The date part of the value lies in from..to (either bound may be empty).</summary>
        static bool InRange(string value, string from, string to) =>
            (string.IsNullOrEmpty(from) || string.CompareOrdinal(Day(value), Day(from)) >= 0) &&
            (string.IsNullOrEmpty(to) || string.CompareOrdinal(Day(value), Day(to)) <= 0);
        static T Clone<T>(T x) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(x));
        static List<T> Pick<T>(IEnumerable<T> list, Func<T, bool> where) => list.Where(where).Select(Clone).ToList();

        /// <summary>
        /// Insert, update or delete one record by its key. prepare(old, bo) stamps the server's
        /// fields (old is null on insert) and fills the names. A non-empty _img_byte is kept as the
        /// record's photo under images/{kind}/{key}.jpg and not stored in the record.
        /// </summary>
        Result_BO Save<T>(List<T> list, string op, T bo, Func<T, string> key, Action<T, string> setKey,
            Action<T, T> prepare, string kind, string noun) where T : class
        {
            int i = string.IsNullOrEmpty(key(bo)) ? -1 : list.FindIndex(x => key(x) == key(bo));
            switch (op)
            {
                case "1":
                    setKey(bo, S.NextId(kind, list.Select(key)));
                    prepare(null, bo);
                    list.Add(bo);
                    break;
                case "2":
                    if (i < 0) return Fail(noun + " " + key(bo) + " not found.");
                    prepare(list[i], bo);
                    list[i] = bo;
                    break;
                case "3":
                    if (i < 0) return Fail(noun + " " + key(bo) + " not found.");
                    list.RemoveAt(i);
                    S.Images.Remove(kind + "/" + key(bo));
                    return Ok(noun + " " + key(bo) + " deleted successfully.");
                default:
                    return Fail("Unknown operation: " + op);
            }
            var photo = typeof(T).GetField("_img_byte");
            if (photo?.GetValue(bo) is byte[] img)
            {
                if (img.Length > 0) S.Images[kind + "/" + key(bo)] = img;
                photo.SetValue(bo, null);
            }
            return Ok(op == "1" ? noun + " saved successfully. Ref. No. : " + key(bo) : noun + " " + key(bo) + " updated successfully.");
        }
        #endregion

        #region Sign-in and master lists
        public LT_User_Access_BO Get_User_Login(LT_User_Access_BO bo)
        {
            var user = S.Users.FirstOrDefault(u => string.Equals(u._uid, bo._uid?.Trim(), StringComparison.OrdinalIgnoreCase) && u._pwd == bo._pwd);
            if (user == null)
                return new LT_User_Access_BO { _isvalid_user = "0", _message = "Invalid user id or password." };
            var me = Clone(user);
            me._pwd = null;
            me._isvalid_user = "1";
            me._message = "";
            me._login_date = Today;
            return me;
        }

        public Dictionary<string, List<MasterRow>> Get_Master_Lists(LT_User_Access_BO bo) => Clone(S.Lists);
        #endregion

        #region Meeting, agent, outlet, survey
        public Result_BO Set_LT_Meeting_Ins_Upd_Del(LT_Meeting_BO bo) =>
            Save(S.Meetings, bo._op, bo, x => x._ref_no, (x, v) => x._ref_no = v, (old, x) =>
            {
                x._date = old?._date ?? Today;
                x._eby = old?._eby ?? x._uid;
                x._unm = old?._unm ?? S.UserName(x._uid);
                x._lnm = S.Name("SalesLocation", x._lid);
            }, "meeting", "Meeting");

        /// <summary>The company's meetings entered by _eby, in location _lid, dated _fr.._to.</summary>
        public List<LT_Meeting_BO> Get_Lt_Meeting_Info(LT_Meeting_BO bo) =>
            Pick(S.Meetings, x => Eq(x._cc, bo._cc) && Eq(x._ref_no, bo._ref_no) && Eq(x._eby, bo._eby)
                && Eq(x._lid, bo._lid) && InRange(x._date, bo._fr, bo._to));

        public Result_BO Set_LT_Agent_Ins_Upd_Del(LT_Agent_BO bo) =>
            Save(S.Agents, bo._op, bo, x => x._ref_no, (x, v) => x._ref_no = v, (old, x) =>
            {
                x._date = old?._date ?? Today;
                x._eby = old?._eby ?? x._uid;
                x._unm = old?._unm ?? S.UserName(x._uid);
                x._lnm = S.Name("SalesLocation", x._lid);
                x._agent_type_nm = S.Name("Agent_Type", x._agent_type_id);
                x._agent_product_type_nm = S.Name("Agent_Product_Type", x._agent_product_type_id);
            }, "agent", "Agent");

        /// <summary>The company's agents entered by _eby, in location _lid, dated _fr.._to.</summary>
        public List<LT_Agent_BO> Get_Lt_Agent_Info(LT_Agent_BO bo) =>
            Pick(S.Agents, x => Eq(x._cc, bo._cc) && Eq(x._ref_no, bo._ref_no) && Eq(x._eby, bo._eby)
                && Eq(x._lid, bo._lid) && InRange(x._date, bo._fr, bo._to));

        public Result_BO Set_LT_Outlet_Ins_Upd_Del(LT_Outlet_BO bo) =>
            Save(S.Outlets, bo._op, bo, x => x._out_id, (x, v) => x._out_id = v, (old, x) =>
            {
                x._date = old?._date ?? Today;
                x._eby = old?._eby ?? x._uid;
                x._unm = old?._unm ?? S.UserName(x._uid);
                x._lnm = S.Name("SalesLocation", x._lid);
                x._out_typenm = S.Name("Outlet_Type", x._out_typeid);
                x._source_sasso_nm = S.Name("Source_Type", x._source_sasso_id);
                x._source_broiler_nm = S.Name("Source_Type", x._source_broiler_id);
                x._source_kienyeji_nm = S.Name("Source_Type", x._source_kienyeji_id);
            }, "outlet", "Outlet");

        /// <summary>The company's outlets entered by _eby, in location _lid, dated _fr.._to.</summary>
        public List<LT_Outlet_BO> Get_Lt_Outlet_Info(LT_Outlet_BO bo) =>
            Pick(S.Outlets, x => Eq(x._cc, bo._cc) && Eq(x._out_id, bo._out_id) && Eq(x._eby, bo._eby)
                && Eq(x._lid, bo._lid) && InRange(x._date, bo._fr, bo._to));

        /// <summary>_op (int) 1/2/3; question 4 and 5 answers are kept only when question 3 is "1" (yes).</summary>
        public Result_BO Set_LT_Survey_Ins_Upd_Del(Survey_BO bo) =>
            Save(S.Surveys, bo._op.ToString(), bo, x => x._ref_no, (x, v) => x._ref_no = v, (old, x) =>
            {
                x._date = x._date_str = old?._date ?? Today;
                x._entry_by = old?._entry_by ?? (Given(x._entry_by) ? x._entry_by : x._uid);
                x._uid ??= x._entry_by;
                x._unm = S.UserName(x._entry_by);
                if (x._Keep_Poultry_YESNO_ID != "1") { x._Poultry_Type_ID = "0"; x._Poultry_Impact_ID = "0"; }
                x._SASSO_Chicken_YESNO_Name = S.Name("YES_NO", x._SASSO_Chicken_YESNO_ID);
                x._Poultry_Training_YESNO_Name = S.Name("YES_NO", x._Poultry_Training_YESNO_ID);
                x._Keep_Poultry_YESNO_Name = S.Name("YES_NO", x._Keep_Poultry_YESNO_ID);
                x._Poultry_Type_Name = S.Name("Survey_Poultry_Type", x._Poultry_Type_ID);
                x._Poultry_Impact_Name = S.Name("Survey_Poultry_Impact", x._Poultry_Impact_ID);
            }, "survey", "Survey");

        /// <summary>The company's (_c_code) surveys by _entry_by dated _fr_date.._to_date.</summary>
        public List<Survey_BO> Get_Survey(Survey_BO bo) =>
            Pick(S.Surveys, x => Eq(x._c_code, bo._c_code) && Eq(x._ref_no, bo._ref_no) && Eq(x._entry_by, bo._entry_by)
                && InRange(x._date, bo._fr_date, bo._to_date));
        #endregion

        #region Farmer and farmer visit
        public Result_BO Set_Farmer_Info(LT_Farmer_BO bo) =>
            Save(S.Farmers, bo._op, bo, x => x._fid, (x, v) => x._fid = v, (old, x) =>
            {
                x._eby = old?._eby ?? x._uid;
                x._lnm = S.Name("SalesLocation", x._lid);
                x._gen_nm = S.Name("Gender", x._gen_id);
                x._train = S.Name("Training", x._train_id);
            }, "farmer", "Farmer");

        /// <summary>The company's farmers in location _lid (all for "0"), or the one farmer _fid.</summary>
        public List<LT_Farmer_BO> Get_Farmer_Info(LT_Farmer_BO bo) =>
            Pick(S.Farmers, x => Eq(x._cc, bo._cc) && Eq(x._fid, bo._fid) && Eq(x._lid, bo._lid));

        /// <summary>
        /// Keeps the flock rows of _xml (the app's DataTable XML) in _list_inside_bo. The visit's
        /// own position (_lat/_lng sent) goes to _vlat/_vlng; _lat/_lng, _cnm, _cad, _cmo, _cem, _lnm
        /// become the farmer's (_cid = farmer id).
        /// Get_Farmer_Visit _op "1" gives _lat/_lng back as the visit's own.
        /// </summary>
        public Result_BO Set_Farmer_Visit(LT_Farmer_Visit_BO bo) =>
            Save(S.FarmerVisits, bo._op, bo, x => x._ref, (x, v) => x._ref = v, (old, x) =>
            {
                x._vdt = old?._vdt ?? Today;
                x._endt = old?._endt ?? Now;
                x._eby = old?._eby ?? x._uid;
                if (!string.IsNullOrWhiteSpace(x._xml)) x._list_inside_bo = Flock_Rows(x._xml);
                x._purpose = S.Name("Farmer_Visit_Purpose", x._purpose_id);
                x._feed_type_nm = S.Name("Customer_FeedType", x._feed_type);
                x._vlat = x._lat;
                x._vlng = x._lng;
                var f = S.Farmers.FirstOrDefault(y => y._fid == x._cid);
                if (f != null)
                {
                    x._cnm = f._fnm; x._cad = f._fad; x._cmo = f._fmo; x._cem = f._fem;
                    x._lat = f._lat; x._lng = f._lng; x._lid = f._lid; x._lnm = S.Name("SalesLocation", f._lid);
                }
            }, "farmer_visit", "Visit");

        List<Farmer_Visit_Inside_BO> Flock_Rows(string xml)
        {
            var rows = new List<Farmer_Visit_Inside_BO>();
            foreach (var row in XDocument.Parse(xml).Root.Elements())
            {
                var r = new Farmer_Visit_Inside_BO();
                foreach (var cell in row.Elements())
                    typeof(Farmer_Visit_Inside_BO).GetField(cell.Name.LocalName)?.SetValue(r, cell.Value);
                r.Flock_TypeName = S.Name("Farmer_Visit_Flock_Type", r.Flock_Type_ID);
                if (r.Breed_Type_ID == "") r.Breed_Type_ID = r.Breed_Unique_ID;
                r.Breed_Type_Name = S.Name("Farmer_Visit_Breed_Type", r.Breed_Unique_ID);
                // The sales figures go by two names (the flock screen's and the XML's): keep both.
                (r.Female_Chk_Sold_Per_Week, r.Female_Chicken_Sold_This_Week) = Either(r.Female_Chk_Sold_Per_Week, r.Female_Chicken_Sold_This_Week);
                (r.Female_Chk_Sold_Total, r.Female_Chicken_Sold_Total) = Either(r.Female_Chk_Sold_Total, r.Female_Chicken_Sold_Total);
                (r.Male_Chk_Sold_Total, r.Male_Chicken_Sold_Total) = Either(r.Male_Chk_Sold_Total, r.Male_Chicken_Sold_Total);
                (r.Avg_Sales_Age, r.Average_Sales_Age) = Either(r.Avg_Sales_Age, r.Average_Sales_Age);
                rows.Add(r);
            }
            return rows;
        }

        static (string, string) Either(string a, string b) => a != "" ? (a, b != "" ? b : a) : (b, b);

        /// <summary>
        /// _op "1" (the visit screen loading a visit to edit): the visit _ref, with the visit's own
        /// position in _lat/_lng, as the screen sends and loads back its GPS fields. Otherwise (the
        /// lists, whose map button shows both) the company's visits entered by _eby, of farmer _cid,
        /// in location _loc, dated _frd (or _fdt) .. _tod.
        /// </summary>
        public List<LT_Farmer_Visit_BO> Get_Farmer_Visit(LT_Farmer_Visit_BO bo) => bo._op == "1"
            ? Pick(S.FarmerVisits, x => x._ref == bo._ref && Eq(x._cc, bo._cc)).Select(x => { x._lat = x._vlat; x._lng = x._vlng; return x; }).ToList()
            : Pick(S.FarmerVisits, x => Eq(x._cc, bo._cc) && Eq(x._ref, bo._ref) && Eq(x._eby, bo._eby) && Eq(x._cid, bo._cid)
                && Eq(x._lid, bo._loc) && InRange(x._vdt, Given(bo._frd) ? bo._frd : bo._fdt, bo._tod));
        #endregion

        #region Service requests
        /// <summary>
        /// op 3/4/5/6: officer s_by's requests in stage 1 pending / 2 processing / 3 completed / 4 hold;
        /// op 7: by stage s_status, officer s_by and request date fr..to ("0" all). Replies carry the
        /// stage name in s_status and the officer's name in s_by.
        /// </summary>
        public List<LT_Service_BO> Get_Service_Info(LT_Service_BO bo)
        {
            IEnumerable<LT_Service_BO> rows = bo.op switch
            {
                "3" or "4" or "5" or "6" => S.Services.Where(x => x.s_by == bo.s_by && x.s_status_code == (int.Parse(bo.op) - 2).ToString()),
                "7" => S.Services.Where(x => Eq(x.s_status_code, bo.s_status) && Eq(x.s_by, bo.s_by) && InRange(x.r_time, bo.fr, bo.to)),
                _ => Enumerable.Empty<LT_Service_BO>(),
            };
            return rows.OrderBy(x => x.r_time).Select(Service_View).ToList();
        }

        LT_Service_BO Service_View(LT_Service_BO x)
        {
            var v = Clone(x);
            v.s_status = S.Name("Service_Status", x.s_status_code);
            v.s_by = S.Users.FirstOrDefault(u => u._empid == x.s_by)?._name ?? x.s_by;
            return v;
        }

        /// <summary>
        /// op1 10 (op 1): pending → processing, remark rem; 11 (op 2): processing or hold → completed;
        /// 12 (op 3): processing → hold. Times are now; delays from the request (processing) and
        /// from processing (completed).
        /// </summary>
        public Result_BO Set_SR_Service_Status_Update(LT_Service_BO bo)
        {
            var x = S.Services.FirstOrDefault(s => s.rno == bo.rno);
            if (x == null) return Fail("Service request " + bo.rno + " not found.");
            string step = Given(bo.op1) ? bo.op1 : bo.op switch { "1" => "10", "2" => "11", "3" => "12", _ => "" };
            switch (step)
            {
                case "10" when x.s_status_code == "1":
                    x.s_status_code = "2"; x.s_pro_desc = bo.rem; x.s_time = Now; x.s_pro_delay = Delay(x.r_time, x.s_time);
                    break;
                case "11" when x.s_status_code == "2" || x.s_status_code == "4":
                    x.s_status_code = "3"; x.s_com_desc = bo.rem; x.s_com_time = Now; x.s_com_delay = Delay(x.s_time, x.s_com_time);
                    break;
                case "12" when x.s_status_code == "2":
                    x.s_status_code = "4"; x.s_hold_desc = bo.rem;
                    break;
                default:
                    return Fail("Service request " + bo.rno + " cannot take this step in stage " + S.Name("Service_Status", x.s_status_code) + ".");
            }
            x.s_status = S.Name("Service_Status", x.s_status_code);
            return Ok("Successfully Done.");
        }

        static string Delay(string from, string to)
        {
            if (!DateTime.TryParse(from, CultureInfo.InvariantCulture, DateTimeStyles.None, out var a) ||
                !DateTime.TryParse(to, CultureInfo.InvariantCulture, DateTimeStyles.None, out var b)) return "";
            var d = b - a;
            if (d < TimeSpan.Zero) d = TimeSpan.Zero;
            return $"{d.Days} day(s) {d.Hours} hour(s) {d.Minutes} min(s)";
        }
        #endregion

        #region Towers, thana permissions, contact persons, customers, small-holder visits
        static readonly Dictionary<string, string> Tower_Status = new Dictionary<string, string>
        { ["2"] = "Survey Pending", ["3"] = "Pending Team Leader", ["4"] = "Pending Admin", ["5"] = "Approved" };

        /// <summary>
        /// Towers in district _dc ("0" all; matched by the District list's name). _op 7: one row whose
        /// _bid, _ds, _th, _type are the counts of statuses 2, 3, 4, 5; _op 1: all towers; 2..5: that status.
        /// </summary>
        public List<BTS_Basic_BO> Get_Lt_BTS_Basic_Info(LT_User_BO bo)
        {
            string district = S.Name("District", bo._dc);
            var towers = S.Towers.Where(t => !Given(bo._dc) || t._ds == district || t._ds == bo._dc).ToList();
            if (bo._op == 7)
            {
                string n(string st) => towers.Count(t => t._st == st).ToString();
                return new List<BTS_Basic_BO> { new BTS_Basic_BO { _bid = n("2"), _ds = n("3"), _th = n("4"), _type = n("5") } };
            }
            return towers.Where(t => bo._op == 1 || t._st == bo._op.ToString()).Select(t =>
            {
                var c = Clone(t);
                c._st_txt = Tower_Status.TryGetValue(t._st ?? "", out var s) ? s : "";
                return c;
            }).ToList();
        }

        /// <summary>The thanas of district _dept_uni_code, _has_access where user _user_id has it.</summary>
        public List<LT_User_Location_BO> Get_Lt_User_Thana_Permission(LT_User_Location_BO bo) =>
            S.Thanas.Where(t => t._dept_uni_code == bo._dept_uni_code).Select(t => new LT_User_Location_BO
            {
                _code = t._code, _name = t._name, _dept_uni_code = t._dept_uni_code, _user_id = bo._user_id,
                _has_access = S.ThanaPermissions.Any(p => p._user_id == bo._user_id && p._code == t._code),
            }).ToList();

        /// <summary>The thanas listed in _xml_str ("lc" rows) become user _user_id's thanas in district _dept_uni_code.</summary>
        public Result_BO Set_Lt_User_Thana_Permission(LT_User_Location_BO bo)
        {
            var codes = string.IsNullOrWhiteSpace(bo._xml_str) ? new List<string>()
                : XDocument.Parse(bo._xml_str).Descendants("lc").Select(e => e.Value).ToList();
            S.ThanaPermissions.RemoveAll(p => p._user_id == bo._user_id && p._dept_uni_code == bo._dept_uni_code);
            foreach (var t in S.Thanas.Where(t => t._dept_uni_code == bo._dept_uni_code && codes.Contains(t._code)))
                S.ThanaPermissions.Add(new LT_User_Location_BO
                { _user_id = bo._user_id, _code = t._code, _name = t._name, _dept_uni_code = t._dept_uni_code, _entry_by = bo._entry_by, _has_access = true });
            return Ok("Information Saved Successfully.");
        }

        /// <summary>The contact persons of customer _cid (op "3").</summary>
        public List<LT_Customer_CP_BO> Get_Lt_Customer_CP_Info(LT_Customer_CP_BO bo) =>
            Pick(S.ContactPersons, x => Eq(x._cid, bo._cid) && Eq(x._cc, bo._cc));

        public Result_BO Set_LT_Customer_CP_Ins_Upd_Del(LT_Customer_CP_BO bo) =>
            Save(S.ContactPersons, bo._op, bo, x => x._ref, (x, v) => x._ref = v, (old, x) =>
            {
                x._eby = old?._eby ?? x._uid;
            }, "contact_person", "Contact person");

        /// <summary>The customers of the small-holder visit: this version's farmers (_cid = farmer id).</summary>
        public List<LT_Customer_View_BO> Get_Customer_Info(LT_Customer_View_BO bo) =>
            S.Farmers.Where(f => Eq(f._fid, bo._cid)
                && (string.IsNullOrEmpty(bo._cnm) || (f._fnm ?? "").Contains(bo._cnm, StringComparison.OrdinalIgnoreCase)))
            .Select(f => new LT_Customer_View_BO
            {
                _cid = f._fid, _cnm = f._fnm, _cad = f._fad, _lat = f._lat, _lng = f._lng,
                _lnm = S.Name("SalesLocation", f._lid), _ty_nm = "Farmer", _off_nm = S.UserName(f._eby),
            }).ToList();

        /// <summary>
        /// As Set_Farmer_Visit: _vlat/_vlng = the visit's position, _lat/_lng and names the farmer's.
        /// A reopened visit sends back the farmer's _lat/_lng it was given: the visit's position stays.
        /// </summary>
        public Result_BO Set_LT_Customer_Visit_SHF_Ins_Upd_Del(LT_SHF_Visit_BO bo) =>
            Save(S.ShfVisits, bo._op, bo, x => x._ref, (x, v) => x._ref = v, (old, x) =>
            {
                x._vdt = old?._vdt ?? Today;
                x._endt = old?._endt ?? Now;
                x._eby = old?._eby ?? x._uid;
                x._ftnm = S.Name("Customer_FeedType", x._ftid);
                bool same = old != null && x._lat == old._lat && x._lng == old._lng;
                x._vlat = same ? old._vlat : x._lat;
                x._vlng = same ? old._vlng : x._lng;
                var f = S.Farmers.FirstOrDefault(y => y._fid == x._cid);
                if (f != null)
                {
                    x._cnm = f._fnm; x._cad = f._fad; x._lat = f._lat; x._lng = f._lng; x._lnm = S.Name("SalesLocation", f._lid);
                }
            }, "shf_visit", "Visit");

        /// <summary>The visit _ref, or the company's visits entered by _eby with visit date in _vdt.._endt (the request's).</summary>
        public List<LT_SHF_Visit_BO> Get_Customer_Visit_SHF(LT_SHF_Visit_BO bo) =>
            Pick(S.ShfVisits, x => Eq(x._cc, bo._cc) && Eq(x._ref, bo._ref) && Eq(x._eby, bo._eby) && Eq(x._cid, bo._cid)
                && InRange(x._vdt, bo._vdt, bo._endt));
        #endregion
    }
}
