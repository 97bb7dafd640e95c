/*
 * Shows a paged, searchable list of BTS sites fetched from a web service and opens the chosen site
 * in a detail or survey screen. OnCreate runs FindViews, Initial_View and HandleEvents in that
 * order: the first reads the intent's "option" and "_dc" and binds the views, the second loads the
 * district spinner and starts the first fetch, and the third wires clicks, search and scrolling.
 * Populate_ListView fills _list_all off the UI thread, and the search box narrows it into
 * _list_sv. Load_ListView_MoreItems copies 25 rows at a time from whichever list is active into
 * _list_current, and scrolling to the end appends the next 25.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Orientation and screen size changes are handled by the running activity instead of
    /// recreating it, so the fetched lists and paging state survive rotation.
    /// </summary>
    [Activity (Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation| Android.Content.PM.ConfigChanges.ScreenSize)]			
    public class LT_BTS_Info_Activity : Activity
    {
        #region "__ Initial __"

        /// <summary>
        /// The row last tapped; OnActivityResult removes this same entry when a pending item comes
        /// back with Ok.
        /// </summary>
        private BTS_Basic_BO _bts_wbo = new BTS_Basic_BO();
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Full server result for the current option and district; replaced on every fetch.
        /// </summary>
        private List<BTS_Basic_BO> _list_all = new List<BTS_Basic_BO>();
        /// <summary>
        /// Rows handed to the adapter, grown page by page; its Count also serves as the next read
        /// offset into the source list.
        /// </summary>
        private List<BTS_Basic_BO> _list_current = new List<BTS_Basic_BO>();
        /// <summary>
        /// Search result; after an empty query FindInsideList returns _list_all itself, so both
        /// fields can refer to the same list.
        /// </summary>
        private List<BTS_Basic_BO> _list_sv = new List<BTS_Basic_BO>();

        Spinner spinner_user;
        SearchView sv_bts;
        ListView lv_bts;

        LT_Adapter_BTS_Short adapter_listview;
        Button btn_edit;

        List<Master_BO> list_district;
        Spinner spinner_district;
        TextView tv_total;
        TextView tv_district;
        LinearLayout layout_button_menu;

        /// <summary>
        /// Screen mode from the caller, compared as the strings "1" to "5"; it picks the title, the
        /// visible controls, the server _op code and the screen opened on tap.
        /// </summary>
        string _option = "0";
        /// <summary>
        /// District code from the caller; when non-empty it overrides the spinner selection and the
        /// district controls are hidden.
        /// </summary>
        string _dc = "";

        /// <summary>
        /// Lock and _is_busy together keep a second page load from starting while one is still
        /// appending.
        /// </summary>
        readonly object _scrollLockObject = new object();
        int _items_per_page = 25;
        bool _can_load_more_items { get; set; }
        /// <summary>
        /// An item offset into the source list rather than a page number: 0, 25, 50 and so on.
        /// </summary>
        int _current_page_value { get; set; }
        bool _is_busy { get; set; }
        /// <summary>
        /// True only while the search text has non-blank characters; it chooses whether paging
        /// reads _list_sv or _list_all.
        /// </summary>
        bool _is_searching = false;
        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_BTS_Info);

            // Order matters: Initial_View fetches data using _option, _dc and spinner_district,
            // which FindViews sets, and HandleEvents needs the views it finds.
            FindViews();
            Initial_View();
            HandleEvents();
        }
        void FindViews()
        {
            try
            {
                // Local user record; its _uid is sent as the user id in every fetch.
                _me = new DataBase().LT_User_Own_Info_Select();
                _option = Intent.GetStringExtra("option");
                _dc = Intent.GetStringExtra("_dc") ?? "";

                FindViewById<TextView>(Resource.Id.lt_bts_info_TextView_Title).Text = "BTS Information";
                btn_edit = FindViewById<Button>(Resource.Id.lt_user_info_btn_new_user);
                btn_edit.Visibility = ViewStates.Visible;

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.lt_home_top_picture));

                lv_bts = FindViewById<ListView>(Resource.Id.lt_user_info_ListView_user);
                
                tv_total = FindViewById<TextView>(Resource.Id.lt_bts_info_TextView_total_record);
                tv_district = FindViewById<TextView>(Resource.Id.lt_bts_info_lbl_pole_id);
                sv_bts = FindViewById<SearchView>(Resource.Id.lt_bts_info_SearchView_SearchInside);
                sv_bts.SetQueryHint("Search By BTS ID");

                layout_button_menu = FindViewById<LinearLayout>(Resource.Id.lt_work_schedule_LinearLayout_button_menu);

                spinner_district = FindViewById<Spinner>(Resource.Id.lt_bts_info_Spinner_district);

                // Options 3, 4 and 5, or an explicit district code, hide the district label,
                // district spinner and button menu, leaving only the list and search.
                if(_option == 3.ToString() || _option == 4.ToString()|| _option == 5.ToString()|| _dc != "")
                {
                    tv_district.Visibility = ViewStates.Gone;
                    spinner_district.Visibility = ViewStates.Gone;
                    layout_button_menu.Visibility = ViewStates.Gone;
                }

                if(_option == 3.ToString())
                {
                    FindViewById<TextView>(Resource.Id.lt_bts_info_TextView_Title).Text = "Pending BTS for Team Leader";
                }
                else if (_option == 4.ToString())
                {
                    FindViewById<TextView>(Resource.Id.lt_bts_info_TextView_Title).Text = "Pending BTS for Admin";
                }
                else if(_option == 5.ToString())
                {
                    FindViewById<TextView>(Resource.Id.lt_bts_info_TextView_Title).Text = "Approved BTS";
                }

                // Focus moves to the container so the search view does not take focus when the
                // screen opens.
                FindViewById<RelativeLayout>(Resource.Id.lt_pole_entry_basic_RelativeLayout_main).RequestFocus();
            }
            catch (Exception ex)
            {

            }
        }
        void Initial_View()
        {
            try
            {
                new LT_Load_Spinner().LT_Load_District(this, spinner_district);
                // Populate_ListView uses the spinner position as an index into this list, so both
                // must hold districts in the same order.
                list_district = new TempDatabase_Update().Get_District_List();

                Populate_ListView();
            }
            catch (Exception ex)
            {

            }
        }
        void HandleEvents ()
        {
            try
            {
                // The edit button refetches from the server with the current spinner district
                // rather than opening an editor.
                btn_edit.Click += Btn_view_Click;
                sv_bts.QueryTextChange += SearchView_QueryTextChange;
                lv_bts.Scroll += KeepScrollingInfinitely;
                lv_bts.ItemClick += listView_ItemClick;
            }
            catch (Exception ex)
            {

            }
        }
        void Btn_view_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }
        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                // True once the last row is on screen, e.g. first visible 15 plus 10 visible
                // reaches a total of 25, so the next page is appended.
                if ((args.FirstVisibleItem + args.VisibleItemCount) >= args.TotalItemCount)
                {
                    if (_can_load_more_items)
                    {
                        if (!_is_busy)
                        {
                            _is_busy = true;
                            this.Load_ListView_MoreItems(_items_per_page);
                            // The adapter is told about the rows just appended to _list_current,
                            // and the views are redrawn.
                            adapter_listview.NotifyDataSetChanged();
                            lv_bts.InvalidateViews();
                        }
                    }
                }
            }
        }

        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try{

                // Position indexes the displayed rows; _list_all is used only when nothing is
                // displayed.
                _bts_wbo = _list_current.Count == 0? _list_all[e.Position] : _list_current[e.Position];

                if (_option == 1.ToString ())
                {
                    Intent i = new Intent(this, typeof(LT_BTS_Detail_Activity));
                    // The site travels as JSON under "BTS_BO", with the option passed on so the
                    // next screen knows its mode.
                    i.PutExtra("BTS_BO", JsonConvert.SerializeObject(_bts_wbo));
                    i.PutExtra("option", _option);
                    StartActivity(i);
                }
                else if (_option == 2.ToString())
                {
                    Intent i = new Intent(this, typeof(LT_Survey_Entry_Activity));
                    i.PutExtra("BTS_BO", JsonConvert.SerializeObject(_bts_wbo));
                    i.PutExtra("option", _option);
                    StartActivity(i);
                }
                else if (_option == 3.ToString())
                {
                    Intent i = new Intent(this, typeof(LT_Survey_Entry_Activity));
                    i.PutExtra("BTS_BO", JsonConvert.SerializeObject(_bts_wbo));
                    i.PutExtra("option", _option);
                    // Only options 3 and 4 wait for a result, under request code 102, so an
                    // approved or rejected pending site can be dropped in OnActivityResult.
                    StartActivityForResult(i, 102);
                }
                else if (_option == 4.ToString()) 
                {
                    Intent i = new Intent(this, typeof(LT_Survey_Entry_Activity));
                    i.PutExtra("BTS_BO", JsonConvert.SerializeObject(_bts_wbo));
                    i.PutExtra("option", _option);
                    StartActivityForResult(i, 102);
                }
                else if (_option == 5.ToString())
                {
                    Intent i = new Intent(this, typeof(LT_Survey_Entry_Activity));
                    i.PutExtra("BTS_BO", JsonConvert.SerializeObject(_bts_wbo));
                    i.PutExtra("option", _option);
                    StartActivity(i);
                }
            }
            catch (Exception ex)
            {

            }
        }

        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _is_searching = false;

                // Whitespace-only text counts as no search, so paging reads _list_all again.
                if (e.NewText.Trim().Length > 0)
                {
                    _is_searching = true;
                }

                // Search runs over the whole fetched list, not just the rows already loaded into
                // _list_current.
                _list_sv = FindInsideList(e.NewText.Trim());

                _current_page_value = 0;
                _list_current = new List<BTS_Basic_BO>();
                // Results larger than one page are paged from offset 0; smaller ones are shown
                // whole and scrolling loads nothing more. With 30 hits, 25 show first and five
                // come on scroll.
                if (_list_sv.Count > _items_per_page)
                {
                    this.Load_ListView_MoreItems(_items_per_page);
                }
                else
                {
                    _can_load_more_items = false;
                    _list_current = new List<BTS_Basic_BO>(_list_sv);
                }
                adapter_listview = new LT_Adapter_BTS_Short(this, Resource.Layout.LT_BTS_Info_Row, _list_current,1);
                lv_bts.Adapter = adapter_listview;

                // The total counts all matches, not only the rows shown so far.
                tv_total.Text = "Total : " + _list_sv.Count;

                // Screen height is converted to dp, e.g. 1920 px at density 3 gives 640, and
                // passed as the height argument for the list.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_bts, (int)((this.Resources.DisplayMetrics.HeightPixels) / this.Resources.DisplayMetrics.Density));
                lv_bts.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {
                
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
                if (requestCode == 102)
                {
                    try
                    {
                        if (_bts_wbo != null)
                        {
                            // A result of Ok from a pending-list entry removes the opened site
                            // from _list_all and the search result locally instead of reloading
                            // from the server. Paging then restarts from the first page.
                            _list_all.Remove(_bts_wbo);
                            // Removing from the search result too keeps an active filter from
                            // still showing the handled site after the reload below.
                            _list_sv.Remove(_bts_wbo);
                            try
                            {
                                _current_page_value = 0;
                                _list_current.Clear();
                                _is_busy = false;
                            }
                            catch (Exception ex)
                            {
                                
                            }
                            if (_list_all != null)
                            {
                                // Rereads the first page from _list_sv or _list_all depending on
                                // whether a search is still active.
                                this.Load_ListView_MoreItems(_items_per_page);

                                adapter_listview = new LT_Adapter_BTS_Short(this, Resource.Layout.LT_BTS_Info_Row, _list_current,1);
                                lv_bts.Adapter = adapter_listview;
                            }
                            if (_list_current.Count == 0)
                            {
                                Toast.MakeText(this, "No Record Found.", ToastLength.Short).Show();
                            }

                            // The total shows all remaining sites even while a filter is active.
                            tv_total.Text = "Total : " + _list_all.Count.ToString();

                            new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_bts, (int)((this.Resources.DisplayMetrics.HeightPixels) / this.Resources.DisplayMetrics.Density));
                            lv_bts.NestedScrollingEnabled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        
                    }
                }
            }
        }

        /// <summary>
        /// Appends up to _item_per_page rows from _list_sv while searching, otherwise from
        /// _list_all, starting at _current_page_value. With 60 rows, calls add 0-24, then 25-49,
        /// then 50-59; the third runs past the end, clears _can_load_more_items and stops. With
        /// exactly 50 rows the second call ends with _can_load_more_items still true, so one more
        /// scroll call adds nothing and then clears it.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            _is_busy = true;
            if (!_is_searching)
            {
                for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                {
                    if (i < _list_all.Count)
                    {
                        _list_current.Add(_list_all[i]);
                    }
                    else
                    {
                        _can_load_more_items = false;
                        // Resets the offset to the number of rows actually shown, so later calls
                        // start after the last row added.
                        _current_page_value = _list_current.Count;
                        _is_busy = false;
                        return;
                    }
                }
            }
            else
            {
                for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                {
                    if (i < _list_sv.Count)
                    {
                        _list_current.Add(_list_sv[i]);
                    }
                    else
                    {
                        _can_load_more_items = false;
                        _current_page_value = _list_current.Count;
                        _is_busy = false;
                        return;
                    }
                }
            }
            {
                // Reached only when a full page was added, so more rows may remain and scrolling
                // may ask again.
                _can_load_more_items = true;
                _current_page_value = _list_current.Count;
                _is_busy = false;
            }
        }

        /// <summary>
        /// Returns the sites whose _bid contains the text, ignoring case; empty or null text
        /// returns _list_all itself, not a copy.
        /// </summary>
        private List<BTS_Basic_BO> FindInsideList(string text)
        {
            List<BTS_Basic_BO> list = new List<BTS_Basic_BO>();
            try
            {
                 list = _list_all;
                 List<BTS_Basic_BO> filteredList = new List<BTS_Basic_BO>();

                    if (text != null && text.Length > 0)
                    {
                        foreach (var item in list)
                        {
                            if (item != null)
                            {
                                text = text.ToLower();
                                // Substring match, so "12" matches both "A12" and "120B".
                                if (item._bid.ToLower().Contains(text))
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
            // Reached for empty text or when filtering throws, in which case the unfiltered
            // _list_all is returned.
            return list;
        }

        void Populate_ListView()
        {
            try
            {
                // The dialog stays up until the fetch finishes with data or with an error.
                ProgressDialog _progress_dialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    _progress_dialog.Show();
                    new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            LT_User_BO _user_bo = new LT_User_BO();
                            _user_bo._id = _me._uid;
                            // A passed-in district code wins; otherwise the code is taken from the
                            // district list at the spinner's selected position.
                            _user_bo._dc = _dc != "" ? _dc : list_district[spinner_district.SelectedItemPosition]._Code;
                            // _op defaults to 1 and is overwritten for options 2 to 5, so option
                            // "1" or any other value fetches with 1.
                            _user_bo._op = 1;
                            if (_option == 2.ToString())
                            {
                                _user_bo._op = 2;
                            }
                            if (_option == 3.ToString())
                            {
                                _user_bo._op = 3;
                            }
                            else if (_option == 4.ToString())
                            {
                                _user_bo._op = 4;
                            }
                            else if (_option == 5.ToString())
                            {
                                _user_bo._op = 5;
                            }
                            // Replaces the whole list; the UI-thread block below rebuilds paging
                            // from it.
                            _list_all = await new LT_WebService_Access().Get_Lt_BTS_Basic_Info(_user_bo);

                            this.RunOnUiThread(delegate ()
                            {
                                try
                                {
                                    try
                                    {
                                        // A fresh fetch always restarts at offset 0 with searching
                                        // off, so the first page comes from _list_all.
                                        _current_page_value = 0;
                                        _list_current.Clear();
                                        _is_busy = false;
                                        _is_searching = false;
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    if (_list_all != null)
                                    {
                                        this.Load_ListView_MoreItems(_items_per_page);

                                        adapter_listview = new LT_Adapter_BTS_Short(this, Resource.Layout.LT_BTS_Info_Row, _list_current, 1);
                                        lv_bts.Adapter = adapter_listview;
                                    }
                                    // Also reached when the server returned no list, since
                                    // _list_current was just cleared and nothing was added.
                                    if (_list_current.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Short).Show();
                                    }

                                    tv_total.Text = "Total : " + _list_all.Count.ToString();

                                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_bts, (int)((this.Resources.DisplayMetrics.HeightPixels) / this.Resources.DisplayMetrics.Density));
                                    lv_bts.NestedScrollingEnabled = true;
                                }
                                catch (Exception ex)
                                {

                                }
                                try
                                {
                                    // Focus moves to the list once it is filled, away from the
                                    // search view.
                                    lv_bts.RequestFocus();
                                }
                                catch (Exception ex)
                                {

                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            // A failed fetch shows the exception text in a message form on the UI
                            // thread.
                            RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                        }
                        // Runs after the awaited fetch, on both the success and the failure path.
                        _progress_dialog.Dismiss();
                    })).Start();

                }
                catch (Exception)
                {

                }
            }
            catch (Exception ex)
            {

            }
        }

    }
}
