/*
 * Shows a date-bounded list of survey records that the user can filter by reference number and
 * pick one of, and returns the pick to the calling screen. On start it reads the signed-in user's
 * own record from the local database and a second user and a mode from the intent, puts the login
 * date in both date fields and loads the list. Loading sends the dates and user ids to the web
 * service on a background thread, then swaps the lists and adapter on the UI thread. Typing in the
 * search box narrows the shown rows, and tapping a row serializes that survey as JSON and finishes
 * the activity.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using System;
using System.Threading;
using System.Collections.Generic;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_Survey_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_Adapter_Listview_Survey adapter_listview;
        private ListView lv_visit;
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Every row of the last load; typing an empty query shows this list again.
        /// </summary>
        List<BO.Survey_BO> _list_all = new List<BO.Survey_BO>();
        /// <summary>
        /// The rows the adapter currently shows, so a tap position indexes into this list, not into
        /// the full list.
        /// </summary>
        List<BO.Survey_BO> _list_current = new List<BO.Survey_BO>();
        BO.LT_User_BO _user = new BO.LT_User_BO();
        TextView tv_fr_date;
        TextView tv_to_date;
        TextView tv_total;
        SearchView sv_customer;
        Button btn_edit;
        string fr_date;
        string to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// The date field the open picker writes to: 1 for the from date, 2 for the to date. It is
        /// not the same as _option.
        /// </summary>
        int Option;
        /// <summary>
        /// Chooses whose surveys are loaded: 1 (also the default when the intent has no "option")
        /// uses the id of the user passed in the intent, any other value uses the signed-in user's
        /// own id.
        /// </summary>
        int _option = 1;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Survey_Activity); ;

            FindViews();
            _option = Intent.GetIntExtra("option", 1);
            // Must run before any load, because Populate_ListView reads _user._id when _option is
            // 1.
            _user = Newtonsoft.Json.JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            fr_date = Intent.GetStringExtra("fr_date");
            to_date = Intent.GetStringExtra("to_date");
            HandleEvents();
            Initial_View();
            btn_edit.PerformClick();
        }

        void FindViews()
        {
            // _me supplies the login date, user id and code sent with every load, so it is loaded
            // before Initial_View runs.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_header).Text = "Survey Information";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            btn_edit = FindViewById<Button>(Resource.Id.btn_btn_edit);
            btn_edit.Visibility = Android.Views.ViewStates.Visible;
            lv_visit = FindViewById<ListView>(Resource.Id.lv_visit);
            FindViewById<RelativeLayout>(Resource.Id.rl_top).RequestFocus();
        }

        void HandleEvents()
        {
            btn_edit.Click += Btn_edit_Click;
            lv_visit.ItemClick += Lv_visit_ItemClick;
            sv_customer.QueryTextChange += SearchView_QueryTextChange;
            tv_fr_date.Click += delegate
            {
                ShowDatePickerDialog(tv_fr_date, 1);
            };
            tv_to_date.Click += delegate
            {
                ShowDatePickerDialog(tv_to_date, 2);
            };
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        void Initial_View()
        {
            try
            {
                // Both fields start on the login date, so the first load covers a single day.
                tv_fr_date.Text = _me._login_date;
                tv_to_date.Text = _me._login_date;
                Populate_ListView();
            }
            catch (Exception ex)
            {

            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty field opens the picker on today; any other text must parse as a date,
                // or Convert throws and the catch below quietly keeps the picker closed.
                if (tv_control.Text == "")
                { dialog = new DatePickerFragment(this, DateTime.Now, this); }
                else
                {
                    dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                // Option is stored only when the dialog opens, so OnDateSet later knows which
                // field the user chose.
                Option = local_option;
                dialog.Show(FragmentManager, null);
            }
            catch (Exception ex)
            {
            }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's picker counts months from zero, so monthOfYear 0 becomes month 1, January.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else if (Option == 2)
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Lv_visit_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BO.Survey_BO o = new BO.Survey_BO();
                // Uses _list_current, not _list_all, because after a search the tapped position
                // refers to the filtered rows.
                o = _list_current[e.Position];
                var output = new Intent(this, typeof(LT_Meeting_Entry_Activity));
                output.PutExtra("Survey_BO", Newtonsoft.Json.JsonConvert.SerializeObject(o));
                // The LT_Meeting_Entry_Activity type only labels the result intent; no new screen
                // starts, and the caller gets the survey JSON under "Survey_BO" with Result.Ok.
                SetResult(Result.Ok, output);
                Finish();
            }
            catch (Exception ex)
            {
            }
        }

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_current = FindInsideList(e.NewText);

                if (_list_current != null)
                {
                    adapter_listview = new LT_Adapter_Listview_Survey(this, Resource.Layout.LT_Survey_Item_Row_View, _list_current, 1);
                }
                // If the filter yields null, the adapter from the previous update stays in place.
                lv_visit.Adapter = adapter_listview;

                tv_total.Text = "Total Survey : " + _list_current.Count.ToString();
                // The height limit is the screen height in density-independent units, pixels
                // divided by density.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_visit, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                lv_visit.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Matches by case-insensitive substring of _ref_no: "ab" keeps a row whose reference is
        /// "REF-AB1". A null or empty query returns the _list_all object itself, not a copy, and
        /// any exception, such as a null _ref_no, also returns the full list.
        /// </summary>
        List<BO.Survey_BO> FindInsideList(String text)
        {
            List<BO.Survey_BO> llist = new List<BO.Survey_BO>();
            llist = _list_all;
            try
            {
                List<BO.Survey_BO> filteredList = new List<BO.Survey_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (BO.Survey_BO item in llist)
                    {
                        if (item != null)
                        {
                            // Lowering text again on each pass changes nothing after the first
                            // row; null items are skipped.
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
                // ignored
            }
            return llist;
        }


        private async void Populate_ListView()
        {
            BO.Survey_BO o = new BO.Survey_BO();
            o._fr_date = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
            o._to_date = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");

            // Days counts whole days, so equal dates give 0 and pass; only a from date later than
            // the to date is refused, and no request is sent.
            if (DateTime.Parse(o._fr_date).Subtract(DateTime.Parse(o._to_date)).Days > 0)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date. Please enter valid date.");
                return;
            }

            if (_option == 1)
            {
                o._entry_by = _user._id;
            }
            else
            {
                o._entry_by = _me._uid.ToString();
            }
            o._uid = _me._uid.ToString();
            o._c_code = _me._cc.ToString();
            // _ref_no "0" and _op 2 are fixed request values sent with every load.
            o._ref_no = "0";
            o._op = 2;

            Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                // The web call runs off the UI thread; anything that touches views is sent back
                // through RunOnUiThread.
                Thread thr = new Thread(async () =>
                {
                    try
                    {
                        List<BO.Survey_BO> list = await new LT_WebService_Access().Get_Survey(o);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Both lists point at the same result, so an empty search after a
                                // reload shows the full set without copying. They are replaced here
                                // on the UI thread, with the adapter, so a tap always indexes the
                                // rows shown; a null result counts as an empty list.
                                _list_all = list ?? new List<BO.Survey_BO>();
                                _list_current = _list_all;
                                if (_list_all != null)
                                {
                                    adapter_listview = new LT_Adapter_Listview_Survey(this, Resource.Layout.LT_Survey_Item_Row_View, _list_all, 1);
                                    lv_visit.Adapter = adapter_listview;
                                }
                                if (_list_all.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }
                                // The total counts the whole loaded list, because any earlier
                                // search filter is dropped by the reload.
                                tv_total.Text = "Total Survey : " + _list_all.Count.ToString();
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_visit, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                                lv_visit.NestedScrollingEnabled = true;
                            }
                            catch (Exception ex)
                            {
                            }

                        });
                    }
                    catch (Exception ex)
                    {
                        // A failed request shows the exception's message, and the existing lists
                        // and adapter stay unchanged.
                        RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                    }
                    // Runs after either the success or the failure path, so the loading dialog
                    // closes in both cases.
                    prodialog.Dismiss();
                });
                thr.Start();
            }
            catch
            {
                // ignored
            }
        }
    }
}
