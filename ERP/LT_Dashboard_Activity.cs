/*
 * Shows four survey counts for the signed-in user, filtered by the district chosen in a spinner,
 * and lets each count's card open a list screen. OnCreate loads the user from the local database
 * and fills the district spinner and its matching list. It then fetches the counts from the web
 * service on a background thread and writes them back through RunOnUiThread. The counts are the
 * trimmed text of four fields of the first returned record. The view button repeats the fetch, and
 * a card opens LT_BTS_Info_Activity with the district code and its own option value only when its
 * count is not zero.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Content;
using BO;
using System;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Dashboard_Activity : Activity
    {
        #region[Variable Declaration]
        string _option = "0";
        Button btn_search;
        List<BO.Master_BO> list_district = new List<Master_BO>();
        Spinner spinner_district;
        /// <summary>
        /// Web service result. Only element 0 is read, and its _bid, _ds, _th and _type strings
        /// hold the four counts.
        /// </summary>
        List<BO.BTS_Basic_BO> _list_all = new List<BTS_Basic_BO>();
        TextView tv_survey_pending, tv_pending_tl, tv_pending_admin, tv_survey_done;
        /// <summary>
        /// Replaced in FindViews by the locally stored user, whose _uid is sent as the id in every
        /// count request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        CardView cv_survey_pending, cv_pending_tl, cv_pending_admin, cv_survey_done;


        #endregion

        #region[Create and FindView]
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Dashboard);
            FindViews();
            Initial_View();
            HandleEvents();
        }
        private void FindViews()
        {
            try
            {
                // Loaded before any fetch, since Populate_ListView reads _me._uid.
                _me = new DataBase().LT_User_Own_Info_Select();
                ///Header
                FindViewById<TextView>(Resource.Id.tv_header).Text = "Dashboard";

                btn_search = FindViewById<Button>(Resource.Id.btn_view);
                btn_search.Visibility = ViewStates.Visible;

                spinner_district = FindViewById<Spinner>(Resource.Id.spinner_district);

                tv_survey_pending = FindViewById<TextView>(Resource.Id.tv_survey_pending);
                tv_pending_tl = FindViewById<TextView>(Resource.Id.tv_pending_tl);
                tv_pending_admin = FindViewById<TextView>(Resource.Id.tv_pending_admin);
                tv_survey_done = FindViewById<TextView>(Resource.Id.tv_survey_done);
                cv_survey_pending = FindViewById<CardView>(Resource.Id.cv_survey_pending);
                cv_pending_tl = FindViewById<CardView>(Resource.Id.cv_pending_tl);
                cv_pending_admin = FindViewById<CardView>(Resource.Id.cv_pending_admin);
                cv_survey_done = FindViewById<CardView>(Resource.Id.cv_survey_done);

                RelativeLayout rl_parent = FindViewById<RelativeLayout>(Resource.Id.rl_device_Map_list);
                rl_parent.RequestFocus();
            }
            catch (Exception) { }

        }
        private void Initial_View()
        {
            try
            {
                // The spinner and list_district are filled by separate calls. Each click handler
                // indexes list_district by the spinner's selected position, so the two must list
                // the same districts in the same order.
                new LT_Load_Spinner().LT_Load_District_With_All(this, spinner_district);
                list_district = new TempDatabase_Update().Get_District_List_With_All();
                // First fetch, for the spinner's initial selection.
                Populate_ListView();

            }
            catch (Exception) { }

        }
        private void HandleEvents()
        {
            try
            {
                btn_search.Click += Btn_view_Click;
                cv_survey_pending.Click += cv_survey_pending_Click;
                cv_pending_tl.Click += cv_pending_tl_Click;
                cv_pending_admin.Click += cv_pending_admin_Click;
                cv_survey_done.Click += cv_survey_done_Click;
            }
            catch (Exception) { }
        }

        #endregion

        #region[Buttons Events]
        /// <summary>
        /// Fetches the counts again for whichever district is now selected.
        /// </summary>
        private void Btn_view_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }
        private void cv_survey_pending_Click(object sender, EventArgs e)
        {
            try
            {
                // Convert_Integer_Value reads the card's displayed count. A count of "0" shows "No
                // record found." and stays on this screen, while "12" opens the list screen.
                if (new MyCommon_BLL().Convert_Integer_Value(tv_survey_pending.Text) == 0) { new MyMessageForm().Information_Message(this, "No record found."); return; }
                Intent i = new Intent(this, typeof(LT_BTS_Info_Activity));
                i.PutExtra("_dc", list_district[spinner_district.SelectedItemPosition]._Code);
                // Each card sends its own option string: cv_survey_pending "2", cv_pending_tl "3",
                // cv_pending_admin "4", cv_survey_done "5".
                i.PutExtra("option", 2.ToString());
                this.StartActivity(i);

            }
            catch (Exception) { }
        }
        private void cv_pending_tl_Click(object sender, EventArgs e)
        {
            try
            {
                if (new MyCommon_BLL().Convert_Integer_Value(tv_pending_tl.Text) == 0) { new MyMessageForm().Information_Message(this, "No record found."); return; }
                Intent i = new Intent(this, typeof(LT_BTS_Info_Activity));
                i.PutExtra("_dc", list_district[spinner_district.SelectedItemPosition]._Code);
                i.PutExtra("option", 3.ToString());
                this.StartActivity(i);

            }
            catch (Exception) { }
        }
        private void cv_pending_admin_Click(object sender, EventArgs e)
        {
            try
            {
                if (new MyCommon_BLL().Convert_Integer_Value(tv_pending_admin.Text) == 0) { new MyMessageForm().Information_Message(this, "No record found."); return; }
                Intent i = new Intent(this, typeof(LT_BTS_Info_Activity));
                i.PutExtra("_dc", list_district[spinner_district.SelectedItemPosition]._Code);
                i.PutExtra("option", 4.ToString());
                this.StartActivity(i);

            }
            catch (Exception) { }
        }
        private void cv_survey_done_Click(object sender, EventArgs e)
        {
            try
            {
                if (new MyCommon_BLL().Convert_Integer_Value(tv_survey_done.Text) == 0) { new MyMessageForm().Information_Message(this, "No record found."); return; }
                Intent i = new Intent(this, typeof(LT_BTS_Info_Activity));
                i.PutExtra("_dc", list_district[spinner_district.SelectedItemPosition]._Code);
                i.PutExtra("option", 5.ToString());
                this.StartActivity(i);

            }
            catch (Exception) { }
        }
        private void Populate_ListView()
        {
            try
            {
                // The dialog is shown on the UI thread before the worker starts, and the worker
                // dismisses it when it ends.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    // The request runs on a new thread, so the UI thread stays free; view updates
                    // go back through RunOnUiThread.
                    System.Threading.Thread th = new System.Threading.Thread(async () =>
                    {
                        try
                        {
                            LT_User_BO _cbo = new LT_User_BO();
                            _cbo._id = _me._uid;
                            // The district code comes from the selected spinner position, and
                            // operation code 7 is sent with it.
                            _cbo._dc = list_district[spinner_district.SelectedItemPosition]._Code;
                            _cbo._op = 7;
                            // Replaces _list_all. If this call throws, the view update is skipped
                            // and the error message is shown instead.
                            _list_all = await new LT_WebService_Access().Get_Lt_BTS_Basic_Info(_cbo);
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    // An empty result makes _list_all[0] throw; the catch then
                                    // shows zero counts, not the previous district's.
                                    tv_survey_pending.Text = _list_all[0]._bid.Trim();
                                    tv_pending_tl.Text = _list_all[0]._ds.Trim();
                                    tv_pending_admin.Text = _list_all[0]._th.Trim();
                                    tv_survey_done.Text = _list_all[0]._type.Trim();
                                }
                                catch { tv_survey_pending.Text = tv_pending_tl.Text = tv_pending_admin.Text = tv_survey_done.Text = "0"; }

                            });
                        }
                        catch (Exception ex) { RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message)); }
                        // Reached on both success and failure, because the catch above handles the
                        // error, so the dialog closes when the request ends.
                        prodialog.Dismiss();
                    });
                    th.Start();

                }
                catch { }

            }
            catch (Exception) { }

        }
        #endregion

        #region [Others]
        /// <summary>
        /// Same mapping as in Populate_ListView. On an empty or failed result, however, the catch
        /// leaves the previous counts on screen instead of writing zeros.
        /// </summary>
        private void Show_Counts()
        {
            try
            {
                tv_survey_pending.Text = _list_all[0]._bid.Trim();
                tv_pending_tl.Text = _list_all[0]._ds.Trim();
                tv_pending_admin.Text = _list_all[0]._th.Trim();
                tv_survey_done.Text = _list_all[0]._type.Trim();
            }
            catch { }

        }
        #endregion
    }
}
