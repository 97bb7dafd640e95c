/*
 * Helpers shared by the screens: a progress dialog the user cannot dismiss, the user's picture,
 * date and number conversion, master lists filtered by parent code, server image addresses with a
 * HEAD-request check, JPEG resizing, list-view height fitting, DataTable-to-XML text, and opening
 * a report file in another app. No state is kept apart from one static HttpClient used by
 * Is_URL_Exists, so calls can come in any order.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;

namespace ERP
{
    public class MyCommon_BLL
    {
        /// <summary>
        /// Static, so every instance and call reuses one client and its connections.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();

        /// <summary>
        /// Returns the dialog unshown; the caller must Show and later Dismiss it, since Back cannot
        /// close it.
        /// </summary>
        public ProgressDialog Get_ProgressDialog(Activity activity, string message)
        {
            var dialog = new ProgressDialog(activity);
            dialog.SetMessage(message);
            dialog.SetCancelable(false);
            return dialog;
        }

        /// <summary>
        /// Shows the signed-in user's picture, if the user has one.
        /// </summary>
        public void Set_Login_User_Image(ImageView view)
        {
            byte[] image = new DataBase().LT_User_Own_Info_Select()._user_image;
            // A user with no stored picture (null or zero bytes) leaves the view's current image
            // unchanged.
            if (view != null && image != null && image.Length > 0)
            {
                view.SetImageBitmap(BitmapFactory.DecodeByteArray(image, 0, image.Length));
            }
        }

        public bool isInternetAviable(Activity activity)
        {
            var manager = (ConnectivityManager)activity.GetSystemService(Context.ConnectivityService);
            return manager.ActiveNetworkInfo != null && manager.ActiveNetworkInfo.IsConnected;
        }

        #region Dates and numbers
        public string Date_Get_First_Day_Of_Month(DateTime date) => new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");

        /// <summary>
        /// Null, empty, non-numeric or out-of-range text, e.g. "12a" or "99999999999", gives 0, the
        /// same as a real "0".
        /// </summary>
        public int Convert_Integer_Value(string value) => int.TryParse(value, out int result) ? result : 0;
        #endregion

        #region Master lists filtered by a parent row
        /// <summary>
        /// Keeps breeds whose _Parent equals flock_code exactly; a null flock_code returns every
        /// breed.
        /// </summary>
        public List<BO.Master_BO> Get_Farmer_Visit_Farmer_Flock_Breed_Type(string flock_code) => new TempDatabase_Update().Get_List("Farmer_Visit_Breed_Type", flock_code);

        public List<BO.Master_BO> Get_Customer_Visit_Type(string category) => new TempDatabase_Update().Get_List("Customer_Visit_Data_Type", category);

        /// <summary>
        /// The report types of a module; _Name_One is the report file name.
        /// </summary>
        public List<BO.Master_BO> LT_Get_Report_Info(string module) => new TempDatabase_Update().Get_List("Report_Info", module);
        #endregion

        #region Images
        /// <summary>
        /// Plain concatenation, so _Service_URL must end with "/"; e.g. ref_no "M1" gives
        /// _Service_URL + "images/meeting/M1.jpg".
        /// </summary>
        public string Get_Meeting_Image_URL(string ref_no) => MyStatic_Class._Service_URL + "images/meeting/" + ref_no + ".jpg";
        public string Get_Agent_Image_URL(string ref_no) => MyStatic_Class._Service_URL + "images/agent/" + ref_no + ".jpg";
        public string Get_Outlet_Image_URL(string out_id) => MyStatic_Class._Service_URL + "images/outlet/" + out_id + ".jpg";
        public string Get_Farmer_Visit_Image_URL(string ref_no) => MyStatic_Class._Service_URL + "images/farmer_visit/" + ref_no + ".jpg";
        public string Get_Customer_SHF_Visit_Image_URL(string ref_no) => MyStatic_Class._Service_URL + "images/shf_visit/" + ref_no + ".jpg";

        /// <summary>
        /// Waits for a HEAD reply on the calling thread; true only for a 2xx status. Any exception,
        /// such as no network or a timeout, gives false.
        /// </summary>
        public bool Is_URL_Exists(string url)
        {
            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Head, url))
                {
                    return _client.SendAsync(request).GetAwaiter().GetResult().IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The bitmap scaled to width x height, as JPEG bytes.
        /// </summary>
        public byte[] ResizeImageAndroid(Bitmap image, float width, float height)
        {
            Bitmap resized = Bitmap.CreateScaledBitmap(image, (int)width, (int)height, false);
            using (var stream = new MemoryStream())
            {
                resized.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                return stream.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Gives a list view the height of its rows, at most max_height.
        /// </summary>
        public void setListViewHeightBasedOnChildren(ListView listView, int max_height)
        {
            if (listView?.Adapter == null)
            {
                return;
            }
            int height = 0;
            // Each row is built fresh and measured with spec 0 (unspecified), so the sum is
            // natural row heights, without dividers or padding.
            for (int i = 0; i < listView.Adapter.Count; i++)
            {
                var item = listView.Adapter.GetView(i, null, listView);
                item.Measure(0, 0);
                height += item.MeasuredHeight;
            }
            // E.g. rows of 100, 120 and 90 give 310; with max_height 250 the list gets 250 and
            // scrolls.
            listView.LayoutParameters.Height = Math.Min(height, max_height);
        }

        public string Get_XmlString_From_DataTable(DataTable table)
        {
            // WriteXml refuses a table without a name, so an unnamed table is given "Table"; the
            // caller's table keeps that name afterwards.
            if (string.IsNullOrEmpty(table.TableName))
            {
                table.TableName = "Table";
            }
            using (var writer = new StringWriter())
            {
                table.WriteXml(writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Writes the report under the app's external files folder and opens it with a viewer.
        /// </summary>
        public BO.Result_BO Show_Report(byte[] file_bytes, string report_name, string report_format, Activity activity)
        {
            var result = new BO.Result_BO();
            try
            {
                // E.g. report_name "ERP_Report" with format "csv" gives ERP_Report.csv there;
                // WriteAllBytes replaces any existing file.
                var file = new Java.IO.File(activity.GetExternalFilesDir(null), report_name + "." + report_format);
                File.WriteAllBytes(file.AbsolutePath, file_bytes);
                var intent = new Intent(Intent.ActionView);
                // GetUriForFile throws unless a FileProvider is registered under this authority;
                // only "csv" gets text/csv, any other format text/plain.
                intent.SetDataAndType(AndroidX.Core.Content.FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", file), report_format == "csv" ? "text/csv" : "text/plain");
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                // If no app can open the type this throws, and the catch returns the message with
                // _Result not set to true.
                activity.StartActivity(intent);
                result._Result = true;
            }
            catch (Exception ex)
            {
                result._Message = ex.Message;
            }
            return result;
        }
    }
}
