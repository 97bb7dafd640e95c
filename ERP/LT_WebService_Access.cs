/*
 * Wraps every call to the back-end web service behind one private helper. Each public method
 * passes its BO to Post, which serializes it to JSON and posts it to the service URL followed by
 * "api/" and the calling method's name. Post throws on a non-success status and deserializes the
 * reply into the method's return type. Most methods return the task, but the report methods and
 * Set_Lt_User_Thana_Permission block until the reply arrives, so a UI thread that calls them
 * freezes meanwhile.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using BO;

namespace ERP
{
    /// <summary>
    /// The company's web service: each method posts its BO as JSON to
    /// {_Service_URL}api/{method name} and reads the reply as the type the screens expect.
    /// </summary>
    public class LT_WebService_Access
    {
        /// <summary>
        /// One client is shared by every instance, so the many short-lived LT_WebService_Access
        /// objects the screens create reuse its connections.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();

        /// <summary>
        /// CallerMemberName fills method with the name of the public method that calls Post, so
        /// Get_Survey posts to {_Service_URL}api/Get_Survey. Renaming a public method changes the
        /// endpoint it reaches.
        /// </summary>
        private async Task<T> Post<T>(object bo, [CallerMemberName] string method = "")
        {
            var content = new StringContent(JsonConvert.SerializeObject(bo), Encoding.UTF8, "application/json");
            // ConfigureAwait(false) lets the continuations run without the caller's context, which
            // keeps the blocking wrappers from waiting on a context their own continuation needs.
            var response = await _client.PostAsync(MyStatic_Class._Service_URL + "api/" + method, content).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            // A reply body of the JSON literal null deserializes to null, which the caller
            // receives as it is.
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }

        #region Sign-in and master lists
        public Task<LT_User_Access_BO> Get_User_Login(LT_User_Access_BO bo) => Post<LT_User_Access_BO>(bo);
        public Task<Dictionary<string, List<TempDatabase_Update.Master_Row>>> Get_Master_Lists(LT_User_Access_BO bo) => Post<Dictionary<string, List<TempDatabase_Update.Master_Row>>>(bo);
        #endregion

        #region Meeting
        public Task<Result_BO> Set_LT_Meeting_Ins_Upd_Del(LT_Meeting_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Meeting_BO>> Get_Lt_Meeting_Info(LT_Meeting_BO bo) => Post<List<LT_Meeting_BO>>(bo);
        #endregion

        #region Agent
        public Task<Result_BO> Set_LT_Agent_Ins_Upd_Del(LT_Agent_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Agent_BO>> Get_Lt_Agent_Info(LT_Agent_BO bo) => Post<List<LT_Agent_BO>>(bo);
        #endregion

        #region Outlet
        public Task<Result_BO> Set_LT_Outlet_Ins_Upd_Del(LT_Outlet_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Outlet_BO>> Get_Lt_Outlet_Info(LT_Outlet_BO bo) => Post<List<LT_Outlet_BO>>(bo);
        #endregion

        #region Survey
        public Task<Result_BO> Set_LT_Survey_Ins_Upd_Del(Survey_BO bo) => Post<Result_BO>(bo);
        public Task<List<Survey_BO>> Get_Survey(Survey_BO bo) => Post<List<Survey_BO>>(bo);
        #endregion

        #region Farmer and farmer visit
        public Task<Result_BO> Set_Farmer_Info(LT_Farmer_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Farmer_BO>> Get_Farmer_Info(LT_Farmer_BO bo) => Post<List<LT_Farmer_BO>>(bo);
        public Task<Result_BO> Set_Farmer_Visit(LT_Farmer_Visit_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Farmer_Visit_BO>> Get_Farmer_Visit(LT_Farmer_Visit_BO bo) => Post<List<LT_Farmer_Visit_BO>>(bo);
        #endregion

        #region Service requests
        public Task<List<LT_Service_BO>> Get_Service_Info(LT_Service_BO bo) => Post<List<LT_Service_BO>>(bo);
        public Task<Result_BO> Set_SR_Service_Status_Update(LT_Service_BO bo) => Post<Result_BO>(bo);
        #endregion

        #region Reports
        /// <summary>
        /// The report named by _report_file_name, rendered by the server.
        /// </summary>
        public Report_BO Get_Report(LT_Report_BO bo) => Post<Report_BO>(bo).GetAwaiter().GetResult();
        /// <summary>
        /// Takes the same request and reply types as Get_Report, but posts to the endpoint named
        /// Get_Farmer_Report after this method.
        /// </summary>
        public Report_BO Get_Farmer_Report(LT_Report_BO bo) => Post<Report_BO>(bo).GetAwaiter().GetResult();
        /// <summary>
        /// Posts to api/Report_Get_Service_Report, the full method name including its prefix.
        /// </summary>
        public Report_BO Report_Get_Service_Report(LT_Report_BO bo) => Post<Report_BO>(bo).GetAwaiter().GetResult();
        #endregion

        #region Towers, thana permissions, customers
        public Task<List<BTS_Basic_BO>> Get_Lt_BTS_Basic_Info(LT_User_BO bo) => Post<List<BTS_Basic_BO>>(bo);
        public Task<List<LT_User_Location_BO>> Get_Lt_User_Thana_Permission(LT_User_Location_BO bo) => Post<List<LT_User_Location_BO>>(bo);
        /// <summary>
        /// Blocks like the report methods instead of returning a task.
        /// </summary>
        public Result_BO Set_Lt_User_Thana_Permission(LT_User_Location_BO bo) => Post<Result_BO>(bo).GetAwaiter().GetResult();
        public Task<List<LT_Customer_CP_BO>> Get_Lt_Customer_CP_Info(LT_Customer_CP_BO bo) => Post<List<LT_Customer_CP_BO>>(bo);
        public Task<Result_BO> Set_LT_Customer_CP_Ins_Upd_Del(LT_Customer_CP_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_Customer_View_BO>> Get_Customer_Info(LT_Customer_View_BO bo) => Post<List<LT_Customer_View_BO>>(bo);
        public Task<Result_BO> Set_LT_Customer_Visit_SHF_Ins_Upd_Del(LT_SHF_Visit_BO bo) => Post<Result_BO>(bo);
        public Task<List<LT_SHF_Visit_BO>> Get_Customer_Visit_SHF(LT_SHF_Visit_BO bo) => Post<List<LT_SHF_Visit_BO>>(bo);
        #endregion
    }
}
