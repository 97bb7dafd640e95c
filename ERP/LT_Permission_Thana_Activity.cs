/*
 * Lets a user's thana access within one district be viewed and changed. The user's code, name,
 * district and mobile come from Intent extras. Choosing a district fetches its locations from the
 * web service, each with a _has_access flag that the list rows show. The check-all box sets every
 * flag at once. After a yes/no dialog, the send button packs the user, the district and the codes
 * of all flagged locations (as XML) into one object and posts it. list_location is shared by the
 * list, the check-all box and the XML builder, so a reload also replaces what would be saved.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Permission_Thana_Activity : Activity
    {
        #region[Variable Declaration]
        ListView lv_location;
        /// <summary>
        /// Rebuilt whenever list_location is loaded or all its flags change, so the rows redraw
        /// from the current flags.
        /// </summary>
        LT_Adapter_Loc_Permission adapter_listview;
        TextView tv_user_code, tv_name, tv_dist, tv_mobile;
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        Spinner spinner_district;
        List<BO.Master_BO> list_district;
        /// <summary>
        /// Null while a load runs or after a failed one. Each entry's _has_access is what gets
        /// saved.
        /// </summary>
        List<BO.LT_User_Location_BO> list_location;
        CheckBox chk_box_all;
        Button btn_send;
        #endregion

        #region[Create and FindView]
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Permission_Thana); 
            FindViews();
            Initial_View();
            HandleEvents();
        }
        private void FindViews()
        {
            try
            {
                // Locally stored signed-in user, whose _uid becomes _entry_by on save.
                _me = new DataBase().LT_User_Own_Info_Select();

                ///Header
                FindViewById<TextView>(Resource.Id.tv_header).Text = "Thana Wise Permission";
                tv_user_code = FindViewById<TextView>(Resource.Id.tv_empid);
                tv_name = FindViewById<TextView>(Resource.Id.tv_name);
                tv_dist = FindViewById<TextView>(Resource.Id.tv_dist);
                tv_mobile = FindViewById<TextView>(Resource.Id.tv_mobile);
                spinner_district = FindViewById<Spinner>(Resource.Id.spinner_district);
                chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                lv_location = FindViewById<ListView>(Resource.Id.lv_location);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                RelativeLayout rl_parent = FindViewById<RelativeLayout>(Resource.Id.rl_device_Map_list);
                btn_send.Visibility = ViewStates.Visible;
                rl_parent.RequestFocus();

            }
            catch (Exception) {}

        }

        private void Initial_View()
        {
            try
            {
                // tv_user_code holds the bare user code, which both loading and saving send as
                // _user_id.
                tv_user_code.Text = this.Intent.GetStringExtra("_id");
                tv_name.Text = this.Intent.GetStringExtra("_name");
                tv_dist.Text = "District : " + this.Intent.GetStringExtra("_dist");
                tv_mobile.Text = "Mobile : " + this.Intent.GetStringExtra("_mob");

                try
                {
                    // Kept in its own try so a spinner load failure still lets Populate_ListView
                    // run; that call then fails on a null list_district and shows the error.
                    new LT_Load_Spinner().LT_Load_District(this, spinner_district);
                    list_district = new TempDatabase_Update().Get_District_List();
                }
                catch { }
                // Not awaited, so the load finishes later and shows its own errors.
                Populate_ListView();

            }
            catch (Exception) {}

        }
        private void HandleEvents()
        {
            chk_box_all.CheckedChange += Chk_box_all_CheckedChange;
            btn_send.Click += Btn_send_Click;
            // Each new district selection reloads the location list.
            spinner_district.ItemSelected += Spinner_ItemSelected;
        }

        #endregion
        #region [Spinner/ListView Events]

        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Populate_ListView();
        }
        /// <summary>
        /// Opens LT_Permission_User_Activity for the clicked location. It passes the user's
        /// details, that location's code and name, and option "1".
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                Intent i = new Intent(this, typeof(LT_Permission_User_Activity));
                BO.LT_User_Location_BO cbo = list_location[e.Position];
                i.PutExtra("_id", tv_user_code.Text);
                i.PutExtra("_name", tv_name.Text);
                // These read the labels, so the next screen gets "District : X" and "Mobile : Y"
                // with the prefixes Initial_View added.
                i.PutExtra("_dist", tv_dist.Text);
                i.PutExtra("_mob", tv_mobile.Text);
                i.PutExtra("option", "1");
                i.PutExtra("_loc_c", cbo._code);
                i.PutExtra("_loc_n", cbo._name);
                this.StartActivity(i);
            }
            catch (Exception) { }
        }
        private void Chk_box_all_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (list_location != null)
                {
                    // Only the flags change here; a new adapter is set so the rows show them. With
                    // no list loaded, the click does nothing.
                    foreach (BO.LT_User_Location_BO cbo in list_location) { cbo._has_access = chk_box_all.Checked; }
                    adapter_listview = new LT_Adapter_Loc_Permission(this, Resource.Layout.LT_Permission_Thana_List, list_location, 3);
                    lv_location.Adapter = this.adapter_listview;
                }
            }
            catch (Exception) { }
        }
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder alert = new AlertDialog.Builder(this);
                // The yes/no layout is inflated fresh on each tap, so each dialog's buttons carry
                // only their own handlers.
                View convertView = this.LayoutInflater.Inflate(Resource.Layout.DialogNew_YesNo, null);
                Button btn_yes = convertView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = convertView.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_messageMain = convertView.FindViewById<TextView>(Resource.Id.tv_header);
                TextView tv_message = convertView.FindViewById<TextView>(Resource.Id.tv_message);
                tv_messageMain.Text = "Save Info";
                tv_message.Text = "Do you want to save ?";
                alert.SetView(convertView);
                AlertDialog show = alert.Create();
                show.Show();
                // The dialog is dismissed before the web call, so the confirm prompt does not stay
                // on screen while saving runs.
                btn_yes.Click += async delegate
                {
                    show.Dismiss();
                    int _response = 1;
                    BO.Result_BO rbo = new BO.Result_BO();
                    BO.LT_User_Location_BO _cbo = new BO.LT_User_Location_BO();
                    // Get_User_Object returns null after showing its own error, so nothing is
                    // sent.
                    _cbo = Get_User_Object();
                    if (_cbo == null) { return; }
                    _cbo._op = 1;
                    if (_response != 0)
                    {
                        // The call runs off the UI thread, so the screen does not freeze; a failure is shown.
                        try { rbo = await Task.Run(() => new LT_WebService_Access().Set_Lt_User_Thana_Permission(_cbo)); }
                        catch (Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); return; }
                        // _Result decides between the success and failure messages; the service's
                        // message text is not shown on this path.
                        if (rbo._Result) { new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully."); }
                        else { new MyMessageForm().Failure_Message(this, "Failure."); }
                    }
                    else { Toast.MakeText(this, rbo._Message, ToastLength.Long).Show(); }

                };
                btn_no.Click += delegate { show.Dismiss(); };



            }
            catch (Exception) { }
        }
        #endregion

        #region[Create Object]

        /// <summary>
        /// Any field that throws, such as a null list or spinner position, shows the error and
        /// returns null, so no half-filled object is sent.
        /// </summary>
        private BO.LT_User_Location_BO Get_User_Object()
        {
            BO.LT_User_Location_BO _cbo = new BO.LT_User_Location_BO();
            try
            {
                // The saved object records the signed-in user as entry author, the trimmed user
                // code and the code of the district selected now.
                _cbo._entry_by = _me._uid.ToString();
                _cbo._user_id = tv_user_code.Text.Trim();
                _cbo._dept_uni_code = list_district[spinner_district.SelectedItemPosition]._Code;
                _cbo._op = 1;
                
                // Building the XML walks list_location, so a null list throws here and ends in the
                // catch below.
                _cbo._xml_str = Get_Xml_String();
            }
            catch(Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); return null; }
            return _cbo;
        }
        private string Get_Xml_String()
        {

            // One column, "lc", with a row for each location whose flag is set. For codes A, B and
            // C with only B unchecked, the table holds A then C.
            DataTable _dt = new DataTable();
            _dt.Columns.Add(new DataColumn("lc"));

            int _dtrowCounter = 0;
            foreach (BO.LT_User_Location_BO cbo in list_location)
            {
                if (cbo._has_access)
                {
                    // Rows.Add(1) creates the row with 1 in lc. The next line overwrites that with
                    // the code, at the row index _dtrowCounter tracks.
                    _dt.Rows.Add(1);
                    _dt.Rows[_dtrowCounter]["lc"] = cbo._code;
                    _dtrowCounter++;
                }
            }
            // When no flag is set, the empty table is still converted and sent.
            return new MyCommon_BLL().Get_XmlString_From_DataTable(_dt);
        }
        #endregion
        #region[WebService/Local DB]
        private async Task Populate_ListView()
        {
            try
            {
                BO.LT_User_Location_BO _cbo = new BO.LT_User_Location_BO();
                    // The old district's rows go first, so a failed or empty load leaves none to save.
                    list_location = null; lv_location.Adapter = null;
                    // The untrimmed label text is sent here, while Get_User_Object trims it.
                    _cbo._user_id = tv_user_code.Text;
                    _cbo._dept_uni_code = list_district[spinner_district.SelectedItemPosition]._Code;
                    _cbo._op = 1;
                               
                    list_location = await new LT_WebService_Access().Get_Lt_User_Thana_Permission(_cbo);


                // A null result leaves no adapter and no rows; the height is still recalculated.
                if (list_location != null)
                {
                    adapter_listview = new LT_Adapter_Loc_Permission(this, Resource.Layout.LT_Permission_Thana_List, list_location, 3);
                    lv_location.Adapter = this.adapter_listview;
                }
                // Passes the screen height in density-independent units. For example, 1920 px at
                // density 3.0 gives 640, and the int cast truncates 2340 / 2.75 = 850.9 to 850.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_location, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                lv_location.NestedScrollingEnabled = true;
            }
            catch (Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }
        }
        #endregion
    }
}
