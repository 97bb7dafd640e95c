/*
 * Lists the contact persons of one customer and lets the user pick one. The customer comes from
 * the JSON record in the intent. Populate_ListView fetches the list from the web service on a
 * worker thread and fills the ListView. Typing in the search box filters that list by contact name
 * and mobile number. Tapping a row sends the chosen record back to the caller as JSON and closes
 * the screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using Newtonsoft.Json;
using System.Linq;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_CP_Search_Activity : Android.App.Activity
    {
        #region<Attribute>
        LT_Adapter_Listview_Customer_CP _lv_adapter;
        /// <summary>
        /// Full list as last loaded from the server; filtering always starts from this list.
        /// </summary>
        List<BO.LT_Customer_CP_BO> _list_customer_cp = new List<BO.LT_Customer_CP_BO>();
        /// <summary>
        /// List the adapter currently shows; item-click positions index into it, so it must be set
        /// together with the adapter.
        /// </summary>
        List<BO.LT_Customer_CP_BO> _list_customer_cp_current = new List<BO.LT_Customer_CP_BO>();
        BO.LT_Customer_CP_BO _cbo = new BO.LT_Customer_CP_BO();
        ListView lv_customer;
        TextView tv_total;
        SearchView sv_customer;
        #endregion

        #region<METHOD>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_CP_Search_View);
            FindViews();
            // Assigned before Initial_View because Populate_ListView reads _cbo._cid for the
            // request.
            _cbo = JsonConvert.DeserializeObject<BO.LT_Customer_CP_BO>(Intent.GetStringExtra("LT_Customer_CP_BO"));
            HandleEvents();
            Initial_View();
        }

        #region<VIEW_ASSIGN_AND_EVENT_ASSIGN_AND_CALLING_METHOD>
        private void FindViews()
        {
            lv_customer = FindViewById<ListView>(Resource.Id.lv_customer);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            sv_customer.SetQueryHint("Search By Contact Person or Mobile Number");
            FindViewById<RelativeLayout>(Resource.Id.MainLayout).RequestFocus();

        }

        private void HandleEvents()
        {
            sv_customer.QueryTextChange += SearchView_QueryTextChange;
            lv_customer.ItemClick += Lv_customer_ItemClick;
        }

        private void Initial_View()
        {
            Populate_ListView();
        }
        #endregion

        #region<CONTROL_EVENT_METHOD>
        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // The adapter is rebuilt for every change of text. An empty query brings back the
                // full list.
                _list_customer_cp_current = FindInsideList(e.NewText);
                if (_list_customer_cp_current != null)
                {
                    _lv_adapter = new LT_Adapter_Listview_Customer_CP(this, Resource.Layout.LT_Customer_CP_Row, _list_customer_cp_current, 1);
                }
                lv_customer.Adapter = _lv_adapter;
                tv_total.Text = "Total Contact Person : " + _list_customer_cp_current.Count.ToString();
                lv_customer.NestedScrollingEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        private void Lv_customer_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            BO.LT_Customer_CP_BO _cbo = new BO.LT_Customer_CP_BO();
            // The position is valid because the adapter was built from this same list.
            _cbo = _list_customer_cp_current[e.Position];

            Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
            intent.PutExtra("LT_Customer_CP_BO", JsonConvert.SerializeObject(_cbo));
            // The caller receives option 3 together with the serialized record, and Result.Ok
            // tells it a row was chosen.
            intent.PutExtra("option", 3);
            SetResult(Result.Ok, intent);
            Finish();
        }
        #endregion

        #region<CUSTOM_METHOD>
        #region<MAIN_METHOD>

        private List<BO.LT_Customer_CP_BO> FindInsideList(String text)
        {
            List<BO.LT_Customer_CP_BO> cbol = new List<BO.LT_Customer_CP_BO>();

            cbol = _list_customer_cp;
            try
            {
                List<BO.LT_Customer_CP_BO> filterlist = new List<BO.LT_Customer_CP_BO>();
                // A null or empty query skips filtering and returns the full list itself, not a
                // copy.
                if (text != null && text.Length > 0)
                {
                    foreach (var _cbo in cbol)
                    {
                        if (_cbo != null)
                        {
                            text = text.ToLower();
                            // Name and mobile are joined with a space and compared in lower case.
                            // For name "Rahim" and mobile "0171", the text is "rahim 0171", so the
                            // query "HIM 01" matches. Null entries are skipped.
                            if ((_cbo._pnm + " " + _cbo._pmo).ToLower().Contains(text))
                            {
                                filterlist.Add(_cbo);
                            }
                        }

                    }
                    return filterlist;

                }
            }
            catch
            {
            }
            // Also reached when filtering throws, so an error shows the unfiltered list.
            return cbol;
        }
        #endregion

        #region<BACKGROUND_TASK>
        private async void Populate_ListView()
        {
            ProgressDialog prodialog;
            prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                {
                    // The request carries the customer id from the passed record, the company
                    // code, the user id and option "3".
                    BO.LT_Customer_CP_BO cbo = new BO.LT_Customer_CP_BO();
                    cbo._cid = _cbo._cid;
                    cbo._cc = MyStatic_Class._C_Code;
                    cbo._uid = MyStatic_Class._User_ID;
                    cbo._op = "3";
                    List<BO.LT_Customer_CP_BO> _list_customer_cp;
                    try { _list_customer_cp = await new LT_WebService_Access().Get_Lt_Customer_CP_Info(cbo); }
                    catch (Exception ex) { RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message)); prodialog.Dismiss(); return; }
                    // The local variable shares the field's name, so "this." is needed to store
                    // the result for later filtering.
                    this._list_customer_cp = _list_customer_cp;

                    RunOnUiThread(() =>
                    {
                        // Search and item clicks use this list from now on. When the result is
                        // null, no adapter is set and a search falls back to the old one.
                        _list_customer_cp_current = _list_customer_cp;
                        if (_list_customer_cp != null)
                        {
                            _lv_adapter = new LT_Adapter_Listview_Customer_CP(this, Resource.Layout.LT_Customer_CP_Row, _list_customer_cp, 1);
                            lv_customer.Adapter = _lv_adapter;
                        }
                        // A null result counts as no record, as an empty one does.
                        if (_list_customer_cp == null || _list_customer_cp.Count == 0)
                        {
                            Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                        }
                        lv_customer.NestedScrollingEnabled = true;
                    });
                    await System.Threading.Tasks.Task.Delay(1);
                    // Dismiss is called from the worker thread after the UI update has been
                    // posted.
                    prodialog.Dismiss();

                })).Start();
            }
            catch
            {
            }
        }
        #endregion

        #region<DISPLAY_ON/VISIBLE_METHOD>
        #endregion

        #region<WINDOWS_CUSTOM_METHOD>
        #endregion
        #endregion
        #endregion
    }
}
