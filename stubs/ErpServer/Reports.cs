// Part of the stand-in for the company's ERP web service: its reports, the files the app downloads.
using System.Text;
using BO;

namespace ErpServer
{
    /// <summary>
    /// Reports: no report renderer here; the matching rows come back as CSV ("csv": a header line and
    /// one line a row) or as tab-separated plain text (any other format), chosen by _report_file_name.
    /// </summary>
    public partial class ErpService
    {
        public Report_BO Get_Report(LT_Report_BO bo) => Report(bo);
        public Report_BO Get_Farmer_Report(LT_Report_BO bo) => Report(bo);
        public Report_BO Report_Get_Service_Report(LT_Report_BO bo) => Report(bo);

        Report_BO Report(LT_Report_BO r)
        {
            bool Dated(string date) => InRange(date, r._from_date, r._to_date);
            (string[] head, IEnumerable<string[]> rows) table;
            switch (r._report_file_name)
            {
                case "Lt_Meeting_Info":
                    table = (new[] { "Ref No", "Date", "Location", "Ward", "Male", "Female", "Meeting By" },
                        S.Meetings.Where(x => Eq(x._cc, r._cc) && Eq(x._lid, r._loc_code) && Dated(x._date))
                        .Select(x => new[] { x._ref_no, x._date, x._lnm, x._ward, x._att, x._att_female, x._unm }));
                    break;
                case "Lt_Agent_Info":
                    table = (new[] { "Ref No", "Date", "Shop Name", "Agent Name", "Contact 1", "Contact 2", "Email", "Location", "Agent Type", "Product Type", "Product Source", "Latitude", "Longitude", "Created By" },
                        S.Agents.Where(x => Eq(x._cc, r._cc) && Eq(x._lid, r._loc_code) && Dated(x._date))
                        .Select(x => new[] { x._ref_no, x._date, x._shop_name, x._agent_name, x._contact1, x._contact2, x._email, x._lnm, x._agent_type_nm, x._agent_product_type_nm, x._product_source, x._lat, x._lng, x._unm }));
                    break;
                case "Lt_Outlet_Info":
                    table = (new[] { "Outlet ID", "Date", "Name", "Type", "Location", "Mobile", "Email", "Freezer", "Weekly SASSO", "Price SASSO", "Weekly Broiler", "Price Broiler", "Weekly Kienyeji", "Price Kienyeji", "Source SASSO", "Source Broiler", "Source Kienyeji", "Entry By" },
                        S.Outlets.Where(x => Eq(x._cc, r._cc) && Eq(x._lid, r._loc_code) && Dated(x._date))
                        .Select(x => new[] { x._out_id, x._date, x._out_nm, x._out_typenm, x._lnm, x._mob, x._email, S.Name("YES_NO", x._frez_id), x._dc_sas, x._pr_sas, x._dc_bro, x._pr_bro, x._dc_ken, x._pr_ken, x._source_sasso_nm, x._source_broiler_nm, x._source_kienyeji_nm, x._unm }));
                    break;
                case "Lt_Survey_Info":
                    table = (new[] { "Ref No", "Date", "Heard of SASSO", "Knows Training Centre", "Keeps Poultry", "Poultry Type", "Poultry Impact", "Survey By" },
                        S.Surveys.Where(x => Eq(x._c_code, r._cc) && Dated(x._date))
                        .Select(x => new[] { x._ref_no, x._date, x._SASSO_Chicken_YESNO_Name, x._Poultry_Training_YESNO_Name, x._Keep_Poultry_YESNO_Name, x._Poultry_Type_Name, x._Poultry_Impact_Name, x._unm }));
                    break;
                case "Lt_Farmer_Info":
                    table = (new[] { "Farmer ID", "Name", "Address", "Email", "Mobile", "Occupation", "Gender", "Training", "Location", "Latitude", "Longitude" },
                        S.Farmers.Where(x => Eq(x._cc, r._cc) && Eq(x._lid, r._loc_code) && Eq(x._gen_id, r._op2))
                        .Select(x => new[] { x._fid, x._fnm, x._fad, x._fem, x._fmo, x._occup, x._gen_nm, x._train, x._lnm, x._lat, x._lng }));
                    break;
                case "SR_Service_Summary":
                case "SR_Service_Details":
                    var services = S.Services.Where(x => Eq(x.s_status_code, r._ser_status) && Eq(x.s_by, r._sub_user_id) && Dated(x.r_time))
                        .OrderBy(x => x.r_time).Select(Service_View);
                    table = r._report_file_name == "SR_Service_Summary"
                        ? (new[] { "Ref No", "Request Time", "Company", "Product", "Status", "Service Engineer" },
                            services.Select(x => new[] { x.rno, x.r_time, x.r_cname, x.p_nm, x.s_status, x.s_by }))
                        : (new[] { "Ref No", "Request Time", "Company", "Address", "Request By", "Designation", "Contact", "Product", "Serial No", "Warranty Status", "Problem", "Status", "Service Engineer", "Processing Time", "Processing Delay", "Processing Remark", "Hold Remark", "Completed Time", "Completed Delay", "Completed Remark" },
                            services.Select(x => new[] { x.rno, x.r_time, x.r_cname, x.r_cadd, x.r_by, x.r_desig, x.r_mob, x.p_nm, x.p_si, x.p_wr_st, x.r_desc, x.s_status, x.s_by, x.s_time, x.s_pro_delay, x.s_pro_desc, x.s_hold_desc, x.s_com_time, x.s_com_delay, x.s_com_desc }));
                    break;
                default:
                    return new Report_BO { _res_status = false, _res_message = "Unknown report: " + r._report_file_name };
            }
            bool csv = r._report_format == "csv";
            string Line(string[] cells) => string.Join(csv ? "," : "\t", cells.Select(c => csv ? Csv(c) : (c ?? "").Replace('\t', ' ').Replace('\n', ' ')));
            var text = new StringBuilder();
            text.Append(Line(table.head)).Append('\n');
            foreach (var row in table.rows) text.Append(Line(row)).Append('\n');
            return new Report_BO { _res_status = true, _res_message = "", _File_Byte = Encoding.UTF8.GetBytes(text.ToString()) };
        }

        static string Csv(string c)
        {
            c ??= "";
            return c.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c;
        }
    }
}
