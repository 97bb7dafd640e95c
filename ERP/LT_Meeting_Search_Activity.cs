/*
 * An Android activity that lists meetings within a date range and returns the one the user taps to
 * the caller. OnCreate reads the option and user JSON from the launching intent, then Initial_View
 * fills both date fields with the login date from the local database and loads meetings. The
 * programmatic click on the edit button then loads them a second time. Populate_ListView fetches
 * meetings from a web service off the UI thread into _list_all and _list_current, and the search
 * box narrows _list_current by reference number. Tapping a row serializes that meeting into the
 * result intent and finishes the activity.
 */
using Android.App;
using Android.OS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using BO;
using Android.Text;
using System.Threading;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Meeting_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Properties

        /// <summary>
        /// Rebuilt on every load and every search change rather than updated in place.
        /// </summary>
        LT_Adapter_Listview_Meeting adapter_listview;


        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Holds the last web service result; filtering always starts from this list.
        /// </summary>
        List<LT_Meeting_BO> _list_all = new List<LT_Meeting_BO>();
        /// <summary>
        /// The rows currently shown; list positions from item clicks index into this list, not
        /// _list_all.
        /// </summary>
        List<LT_Meeting_BO> _list_current = new List<LT_Meeting_BO>();


        ListView lv_visit;
        TextView tv_fr_date;
        TextView tv_to_date;
        TextView tv_total;
        SearchView sv_customer;
        Button btn_edit;

        LT_User_BO _user = new LT_User_BO();

        string fr_date;
        string to_date;
        /// <summary>
        /// 1 (also the default when the extra is missing) filters by the passed-in user's id; any
        /// other value filters by the own user id.
        /// </summary>
        int _option = 1;

        #endregion

        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which field the open picker serves: 1 from-date, 2 to-date, anything
        /// else both.
        /// </summary>
        int Option;
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            this.SetContentView(Resource.Layout.lt_meeting_search);
            this.FindViews();

            _option = Intent.GetIntExtra("option", 1);
            _user = JsonConvert.DeserializeObject<LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            fr_date = Intent.GetStringExtra("fr_date");
            to_date = Intent.GetStringExtra("to_date");

            this.HandleEvents();
            this.Initial_View();
            // Runs Populate_ListView again with the same dates that Initial_View just used.
            btn_edit.PerformClick();
        }

        private void FindViews()
        {
            // _me supplies the login date, the user id and the _cc value sent with each query.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.textView_page_title).Text = "Meeting INFO";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
            btn_edit.Visibility = ViewStates.Visible;
            lv_visit = FindViewById<ListView>(Resource.Id.lv_visit);
            FindViewById<RelativeLayout>(Resource.Id.main_content).RequestFocus();


        }

        private void HandleEvents()
        {
            btn_edit.Click += Btn_edit_Click;
            lv_visit.ItemClick += this.Lv_visit_ItemClick;
            this.sv_customer.QueryTextChange += this.SearchView_QueryTextChange;
            this.tv_fr_date.Click += delegate
            {
                this.ShowDatePickerDialog(this.tv_fr_date, 1);
            };
            this.tv_to_date.Click += delegate
            {
                this.ShowDatePickerDialog(this.tv_to_date, 2);
            };
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {
            this.Populate_ListView();
        }

        private void Initial_View()
        {
            // Any failure is swallowed, leaving the date fields and list empty.
            try
            {

                this.tv_fr_date.Text = _me._login_date;
                this.tv_to_date.Text = _me._login_date;
                this.Populate_ListView();
            }
            catch (Exception)
            {
            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty field opens the picker at today; otherwise the text is parsed, and
                // unparsable text throws into the empty catch so no dialog appears.
                if (tv_control.Text == "")
                {
                    this.dialog = new DatePickerFragment(this, DateTime.Now, this);
                }
                else
                {
                    this.dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                this.Option = local_option;
                this.dialog.Show(this.FragmentManager, null);
            }
            catch (Exception)
            {
            }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so 0 becomes month 1.
            DateTime dt = new DateTime(year, monthOfYear + 1, dayOfMonth);
            this.UpdateDisplay(dt);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // The yyyy-MM-dd text written here is what Populate_ListView later parses back.
            if (this.Option == 1)
            {
                this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                if (this.Option == 2)
                {
                    this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                    this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
                }
            }
        }

        private void Lv_visit_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                LT_Meeting_BO _item = new LT_Meeting_BO();
                // Indexing _list_current keeps the tapped row matched to the filtered list being
                // displayed.
                _item = this._list_current[e.Position];
                Intent intent = new Intent(this, typeof(LT_Meeting_Entry_Activity));
                intent.PutExtra("LT_Meeting_BO", JsonConvert.SerializeObject(_item));
                // The caller receives the meeting as JSON under the "LT_Meeting_BO" key.
                this.SetResult(Result.Ok, intent);
                Finish();
            }
            catch (Exception)
            {
            }
        }

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // An empty query returns _list_all itself, so clearing the box restores every row.
                _list_current = FindInsideList(e.NewText);
                if (this._list_current != null)
                {
                    this.adapter_listview = new LT_Adapter_Listview_Meeting(this, Resource.Layout.lt_adapter_listview_meeting, this._list_current, 1);
                }
                // If the filter returned null, the previous adapter is reassigned and the Count
                // below throws into the empty catch.
                this.lv_visit.Adapter = this.adapter_listview;
                this.tv_total.Text = "Total Meeting : " + this._list_current.Count.ToString();
                this.lv_visit.NestedScrollingEnabled = true;

            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Case-insensitive substring match on _ref_no: query "ab" matches a reference containing
        /// "XAB". Null items are skipped. A null _ref_no or a null _list_all throws, and the catch
        /// falls through to return _list_all unfiltered.
        /// </summary>
        private List<LT_Meeting_BO> FindInsideList(string text)
        {
            List<LT_Meeting_BO> all_item = new List<LT_Meeting_BO>();
            all_item = _list_all;
            try
            {
                List<LT_Meeting_BO> filteredList = new List<LT_Meeting_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (LT_Meeting_BO item in all_item)
                    {
                        if (item != null)
                        {
                            text = text.ToLower();
                            if (item._ref_no.ToLower().Contains(text))
                            {
                                filteredList.Add(item);
                            }
                        }
                    }
                    return filteredList;
                }
            }
            catch
            {

            }

            return all_item;
        }

        private async void Populate_ListView()
        {
            LT_Meeting_BO BO = new LT_Meeting_BO();
            // With no placeholders in the field text, string.Format returns that text unchanged,
            // so _fr is just the trimmed date string.
            BO._fr = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
            BO._to = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");
            // A from-date one day after the to-date gives Days of 1 and stops with a message;
            // equal dates give 0 and proceed.
            if (DateTime.Parse(BO._fr).Subtract(DateTime.Parse(BO._to)).Days > 0)
            {
                MyMessageForm myMessage = new MyMessageForm();
                myMessage.Information_Message(this, "To date cannot less than from date. Please enter valid date.");
                return;
            }
            // _lid, _ref_no and _op are sent as fixed values for this search.
            BO._lid = Convert.ToString(0);
            // Mirrors _option: 1 queries meetings entered by the passed-in user, otherwise those
            // entered by the current user.
            if (_option == 1)
            {
                BO._eby = _user._id;
            }
            else
            {
                BO._eby = this._me._uid;
            }
            BO._uid = this._me._uid;
            BO._cc = this._me._cc;
            BO._ref_no = Convert.ToString(0);
            BO._op = "2";

            MyCommon_BLL BLL = new MyCommon_BLL();
            // Shown before the background work starts and dismissed at the end of it, on success
            // or failure.
            ProgressDialog progress = BLL.Get_ProgressDialog(this, "Loading...");
            try
            {
                progress.Show();
                // The request runs off the UI thread, so every view change below goes through
                // RunOnUiThread.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {

                        List<LT_Meeting_BO> list = await new LT_WebService_Access().Get_Lt_Meeting_Info(BO);
                        this._list_all = list;
                        // Both fields now refer to the same new list, so a fresh load drops any
                        // earlier search filter.
                        _list_current = _list_all;
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                if (this._list_all != null)
                                {
                                    this.adapter_listview = new LT_Adapter_Listview_Meeting(this, Resource.Layout.lt_adapter_listview_meeting, this._list_all, 1);
                                    this.lv_visit.Adapter = this.adapter_listview;
                                }
                                // When the service returned null, this Count throws and the empty
                                // catch skips the toast and the total.
                                if (this._list_all.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }
                                this.tv_total.Text = "Total Meeting : " + this._list_all.Count.ToString();
                                this.lv_visit.NestedScrollingEnabled = true;
                            }
                            catch (Exception)
                            {
                            }
                        });


                    }

                    catch (Exception ex)
                    {
                        // The failure message is marshalled to the UI thread; execution then
                        // continues to dismiss the progress dialog.
                        RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                    }
                    progress.Dismiss();
                })).Start();
            }
            catch { }
        }
    }
}
