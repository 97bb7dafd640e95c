/*
 * Loads every customer from the web service once into _list_all. As the user types, the ListView
 * shows either the full list or a filtered subset. _list_current always holds exactly what the
 * ListView shows, so a tapped position indexes it directly. The tapped customer is serialized to
 * JSON and returned as the activity's result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// The customers (in this version the registered small-holder farmers), searchable by id, name,
    /// address or location; a tapped row goes back to the caller as "LT_Customer_BO".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_Search_View_Activity : Activity
    {
        #region Properties
        /// <summary>
        /// Holds the full download; Filter reads only this list, so each query starts from every
        /// customer rather than narrowing the previous result.
        /// </summary>
        List<BO.LT_Customer_View_BO> _list_all = new List<BO.LT_Customer_View_BO>();
        /// <summary>
        /// Holds the list the adapter shows; the click handler relies on its positions matching the
        /// rows on screen.
        /// </summary>
        List<BO.LT_Customer_View_BO> _list_current = new List<BO.LT_Customer_View_BO>();
        ListView lv_customer;
        TextView tv_total;
        SearchView sv_customer;
        #endregion

        #region OnCreate
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.lt_customer_search_view);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            lv_customer = FindViewById<ListView>(Resource.Id.lv_customer);

            lv_customer.ItemClick += Lv_customer_ItemClick;
            // Every keystroke refilters from the full list and builds a new adapter.
            sv_customer.QueryTextChange += (s, e) => Show_List(Filter(e.NewText));
            Populate_ListView();
        }
        #endregion

        #region Events
        private void Lv_customer_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent intent = new Intent();
            intent.PutExtra("LT_Customer_BO", JsonConvert.SerializeObject(_list_current[e.Position]));
            SetResult(Result.Ok, intent);
            Finish();
        }
        #endregion

        #region List
        /// <summary>Case-insensitive match on id, name, address and location; an empty query gives all.</summary>
        private List<BO.LT_Customer_View_BO> Filter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return _list_all;
            }
            // The four fields are joined with spaces, so one query can span two fields, such as an
            // id followed by part of the name.
            return _list_all.FindAll(c => (c._cid + " " + c._cnm + " " + c._cad + " " + c._lnm).ToLower().Contains(text.ToLower()));
        }

        private void Show_List(List<BO.LT_Customer_View_BO> list)
        {
            _list_current = list;
            lv_customer.Adapter = new LT_Adapter_Listview_Customer_Short(this, Resource.Layout.lt_customer_listview, _list_current, 1);
            // The total counts the shown rows, so it drops as the filter narrows the list.
            tv_total.Text = "Total Customer : " + _list_current.Count;
        }

        private async void Populate_ListView()
        {
            ProgressDialog progress = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            progress.Show();
            try
            {
                // Sends a request with _cid "0"; the reply replaces _list_all before anything is
                // shown.
                _list_all = await new LT_WebService_Access().Get_Customer_Info(new BO.LT_Customer_View_BO { _cid = "0" });
                Show_List(_list_all);
                // The toast comes after Show_List, so an empty reply still shows "Total Customer :
                // 0".
                if (_list_all.Count == 0)
                {
                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
            }
            // Runs after either success or a caught failure, so the dialog closes either way; a
            // failed load shows no message.
            progress.Dismiss();
        }
        #endregion
    }
}
