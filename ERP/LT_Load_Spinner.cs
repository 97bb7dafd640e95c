/*
 * Binds master lists to Spinners through SpinnerAdapterCommon, with every loader going through
 * LT_Load_Common_Spinner. Most loaders read their list from TempDatabase_Update; two take a list
 * the caller has already built. Two loaders also store their list in MyStatic_Class, so a screen
 * can map a selected position back to its Master_BO.
 */
using Android.App;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Fills spinners from the master lists, in the lists' order, so a spinner position indexes
    /// the list.
    /// </summary>
    public class LT_Load_Spinner
    {
        public void LT_Load_Common_Spinner(Activity activity, Spinner spinner, List<BO.Master_BO> list)
        {
            spinner.Adapter = new SpinnerAdapterCommon(activity, list);
        }

        /// <summary>
        /// Each of these builds a new TempDatabase_Update and reads its list afresh on every call.
        /// </summary>
        public void LT_Load_Sales_Location(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_SalesLocation_List());
        public void LT_Load_Sales_Location_With_All(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_SalesLocation_List_With_All());
        public void LT_Load_District(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_District_List());
        public void LT_Load_District_With_All(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_District_List_With_All());
        public void Load_YES_NO(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_YES_NO_List());
        public void LT_Load_Customer_Feed_Type(Activity activity, Spinner spinner) => LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_Customer_FeedType_List());
        /// <summary>
        /// These two bind whatever list the caller passes, without touching the database.
        /// </summary>
        public void LT_Load_Service_Officer(Activity activity, Spinner spinner, List<BO.Master_BO> list) => LT_Load_Common_Spinner(activity, spinner, list);
        public void Load_Report_Information(Activity activity, Spinner spinner, List<BO.Master_BO> list) => LT_Load_Common_Spinner(activity, spinner, list);

        /// <summary>
        /// Also keeps the list in MyStatic_Class._Report_Format, which the screens index.
        /// </summary>
        public void Load_Report_Format(Activity activity, Spinner spinner)
        {
            // Stored before binding, so the static field and the spinner refer to the same list
            // object.
            MyStatic_Class._Report_Format = new TempDatabase_Update().Get_Report_Format_List();
            LT_Load_Common_Spinner(activity, spinner, MyStatic_Class._Report_Format);
        }

        /// <summary>
        /// Also keeps the list in MyStatic_Class._Service_Status_With_All, which the screens index.
        /// </summary>
        public void LT_Load_Service_Status_With_All(Activity activity, Spinner spinner)
        {
            var list = new TempDatabase_Update().Get_Service_Status_List();
            // An "All" row with code "0" goes first, so a database list [A, B] shows as All, A, B,
            // and position 2 is B.
            list.Insert(0, new BO.Master_BO { _Code = "0", _Name = "All" });
            // Stored after the insert, so the static list includes "All" and stays aligned with
            // the spinner positions.
            MyStatic_Class._Service_Status_With_All = list;
            LT_Load_Common_Spinner(activity, spinner, list);
        }
    }
}
