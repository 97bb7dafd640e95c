/*
 * Lists farmers for a chosen sales location, filters them by search text and shows them 25 at a
 * time. The view button fetches that location's farmers from the web service on a background
 * thread. Back on the UI thread, it resets paging and shows the first page. Search text builds a
 * filtered list from the full one, and scrolling to the bottom appends the next page from
 * whichever list is active. Tapping a farmer either returns it to the caller as JSON (options 1
 * and 3) or opens the detail screen (option 2).
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = ""
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_Farmer_Search_Activity : Android.App.Activity
    {
        private LT_Adapter_Listview_Farmer adapter_listview;
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Full result of the last web fetch; searches filter this list.
        /// </summary>
        private List<BO.LT_Farmer_BO> _list_Farmer = new List<BO.LT_Farmer_BO>();
        private ListView lv_Farmer;
        /// <summary>
        /// List the adapter displays; pages are appended to it, and item clicks index into it.
        /// </summary>
        private List<BO.LT_Farmer_BO> _list_Farmer_current = new List<BO.LT_Farmer_BO>();
        /// <summary>
        /// Matches of the current search text; paging reads from it while _is_searching is true.
        /// </summary>
        private List<BO.LT_Farmer_BO> _list_Farmer_sv = new List<BO.LT_Farmer_BO>();
        private TextView tv_total;
        private Spinner spinner_Farmer_location;
        private Button btn_view;
        private SearchView sv_Farmer;
        private List<BO.Master_BO> list_cust_loc;
        /// <summary>
        /// Read from the "option" extra, default 1; it decides what a tapped item does and is
        /// passed to the adapter.
        /// </summary>
        private int _option;
        private bool _is_searching;

        readonly object _scrollLockObject = new object();

        /// <summary>
        /// Page size for both the first page and each scroll-triggered load.
        /// </summary>
        private int _items_per_page = 25;

        /// <summary>
        /// False before the first load, so scroll events do nothing until a list has been shown; a
        /// load that runs past the end of its source list sets it false.
        /// </summary>
        private bool _can_load_more_items
        {
            get;
            set;
        }

        /// <summary>
        /// Count of items already copied into _list_Farmer_current, which is also the source index
        /// the next page starts from; it is not a page number.
        /// </summary>
        private int _current_page_value
        {
            get;
            set;
        }

        /// <summary>
        /// Set while a page is being appended, so overlapping scroll events skip loading.
        /// </summary>
        private bool _is_busy
        {
            get;
            set;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.TP_24_Farmer_Info_View);
            FindViews();
            _option = Intent.GetIntExtra("option", 1);
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            DataBase my_db = new DataBase();

            _me = my_db.LT_User_Own_Info_Select();

            TextView tv_header_name = FindViewById<TextView>(Resource.Id.textView_heading);
            tv_header_name.Text = "Farmer list";

            lv_Farmer = FindViewById<ListView>(Resource.Id.lv_Farmer);

            tv_total = FindViewById<TextView>(Resource.Id.tv_total);

            spinner_Farmer_location = FindViewById<Spinner>(Resource.Id.spinner_Farmer_location);
            btn_view = FindViewById<Button>(Resource.Id.btnView);
            sv_Farmer = FindViewById<SearchView>(Resource.Id.svFarmer);
            sv_Farmer.SetQueryHint("Search By Farmer Name or Mobile Number");

            RelativeLayout relativeLayout_MainView = FindViewById<RelativeLayout>(Resource.Id.relativeLayout_MainView);
            relativeLayout_MainView.RequestFocus();
        }

        private void HandleEvents()
        {
            sv_Farmer.QueryTextChange += SearchView_QueryTextChange;
            lv_Farmer.ItemClick += Lv_Farmer_ItemClick;
            btn_view.Click += Btn_view_Click;
            lv_Farmer.Scroll += KeepScrollingInfinitely;
        }

        private void Btn_view_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        private void Initial_View()
        {
            list_cust_loc = new TempDatabase_Update().Get_SalesLocation_List_With_All();

            new LT_Load_Spinner().LT_Load_Sales_Location_With_All(this, spinner_Farmer_location);
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                // The last visible row reaching the end means the user scrolled to the bottom;
                // e.g. rows 15 to 24 visible out of 25 gives 15 + 10 = 25, which is at least
                // TotalItemCount.
                int cur_count = args.FirstVisibleItem + args.VisibleItemCount;
                if (cur_count >= args.TotalItemCount && _can_load_more_items && !_is_busy)
                {
                    _is_busy = true;

                    // Appends into the list the adapter already holds, so notifying the adapter is
                    // enough to show the new rows.
                    Load_ListView_MoreItems(_items_per_page);

                    adapter_listview.NotifyDataSetChanged();
                    lv_Farmer.InvalidateViews();
                }
            }
        }

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // _is_searching picks which list Load_ListView_MoreItems pages from; it is true
                // only when the text has characters other than spaces.
                _is_searching = false;

                if (e.NewText.Trim().Length > 0)
                    _is_searching = true;

                // The raw, untrimmed text is matched; an empty query returns the full list itself.
                _list_Farmer_sv = FindInsideList(e.NewText);
                _current_page_value = 0;

                _list_Farmer_current = new List<BO.LT_Farmer_BO>();

                // More than one page of matches starts paging with the first 25; otherwise the
                // match list itself, not a copy, is shown and paging stops.
                if (_list_Farmer_sv.Count > _items_per_page)
                    Load_ListView_MoreItems(_items_per_page);
                else
                {
                    _can_load_more_items = false;
                    _list_Farmer_current = _list_Farmer_sv;
                }

                adapter_listview = new LT_Adapter_Listview_Farmer(this, Resource.Layout.TP_24_Farmer_Info_View_List, _list_Farmer_current, _option);
                this.lv_Farmer.Adapter = adapter_listview;

                adapter_listview.NotifyDataSetChanged();
                lv_Farmer.InvalidateViews();

                // The total counts all matches, not just the rows loaded so far.
                tv_total.Text = "Total Farmer : " + (_list_Farmer_sv.Count).ToString();
                lv_Farmer.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }

        private void Lv_Farmer_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var _bo = new BO.LT_Farmer_BO();
                // e.Position indexes the displayed list, which lines up with the adapter's rows
                // because the adapter was built over that list.
                _bo = _list_Farmer_current[e.Position];

                // Options 1 and 3 hand the farmer back through the result intent and close this
                // screen; option 2 opens the detail screen, which reads the same "LT_Farmer_BO"
                // extra.
                if (_option == 1 || _option == 3)
                {
                    var intent = new Intent(this, typeof(LT_Farmer_Entry_Activity));
                    intent.PutExtra("LT_Farmer_BO", JsonConvert.SerializeObject(_bo));
                    intent.PutExtra("option", _option);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                else if (_option == 2)
                {
                    var intent = new Intent(this, typeof(LT_Farmer_Detail_Activity));
                    intent.PutExtra("LT_Farmer_BO", JsonConvert.SerializeObject(_bo));
                    intent.PutExtra("option", 1);
                    StartActivity(intent);
                }
            }
            catch { }
        }

        /// <summary>
        /// Case-insensitive substring search over name, mobile and _fid joined with spaces; e.g.
        /// "0171" matches a farmer whose mobile starts with 0171. Null or empty text, or any
        /// exception, returns _list_Farmer itself; null items are skipped.
        /// </summary>
        private List<BO.LT_Farmer_BO> FindInsideList(string text)
        {
            List<BO.LT_Farmer_BO> matches = new List<BO.LT_Farmer_BO>();
            matches = _list_Farmer;

            try
            {
                List<BO.LT_Farmer_BO> _list = new List<BO.LT_Farmer_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (BO.LT_Farmer_BO item in matches)
                    {
                        if (item != null)
                        {
                            text = text.ToLower();
                            string condition = (item._fnm + " " + item._fmo + " " + item._fid).ToLower();

                            if (condition.Contains(text))
                                _list.Add(item);
                        }
                    }

                    return _list;
                }
            }
            catch { }
            return matches;
        }

        private async void Populate_ListView()
        {
            var dbcommon = new MyCommon_BLL();
            Android.App.ProgressDialog prodialog = dbcommon.Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                var t = new System.Threading.Thread(async () =>
                {
                    try
                    {
                        var _farmer_bo = new BO.LT_Farmer_BO();
                        _farmer_bo._op = "2";
                        _farmer_bo._cc = _me._cc;
                        _farmer_bo._uid = _me._uid;
                        _farmer_bo._fid = "0";
                        // The location code comes from the spinner position, which must follow the
                        // order of list_cust_loc.
                        _farmer_bo._lid = list_cust_loc[spinner_Farmer_location.SelectedItemPosition]._Code;

                        // Awaited on the background thread; the list change itself is posted to
                        // the UI thread below.
                        var res = await new LT_WebService_Access().Get_Farmer_Info(_farmer_bo);

                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Replaced on the UI thread, with the paging below, so scroll
                                // paging never reads the new list into the old one. A null
                                // result counts as an empty list.
                                _list_Farmer = res ?? new List<BO.LT_Farmer_BO>();
                                if (_list_Farmer != null)
                                {
                                    _current_page_value = 0;
                                    // Search is switched off for the new list, so text still in
                                    // the search box is not applied to it until the query changes.
                                    _is_searching = false;
                                    _list_Farmer_current = new List<BO.LT_Farmer_BO>();

                                    // Shows the first page, up to 25 rows, of the new list in a
                                    // fresh adapter; an empty result still gets an empty adapter,
                                    // which clears the previous rows.
                                    Load_ListView_MoreItems(_items_per_page);

                                    adapter_listview = new LT_Adapter_Listview_Farmer(this, Resource.Layout.TP_24_Farmer_Info_View_List, _list_Farmer_current, _option);
                                    lv_Farmer.Adapter = adapter_listview;
                                }

                                if (_list_Farmer.Count == 0)
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Short).Show();

                                tv_total.Text = "Total Farmer : " + (_list_Farmer.Count).ToString();

                                lv_Farmer.NestedScrollingEnabled = true;
                            }
                            catch (Exception ex)
                            {

                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failed web call shows the error on the UI thread; the displayed list
                        // stays as it was.
                        RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                    }

                    // Dismissed after either outcome of the fetch.
                    prodialog.Dismiss();
                });
                t.Start();
            }
            catch { }
        }

        /// <summary>
        /// Copies up to _item_per_page items from the active source, starting at
        /// _current_page_value. With 60 farmers, the first call copies 0 to 24 and the next copies
        /// 25 to 49. The third copies 50 to 59, meets index 60 and turns further loading off. With
        /// exactly 25 items, the first call ends normally and leaves loading on, so the next scroll
        /// adds nothing and only then turns loading off.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            _is_busy = true;

            if (!_is_searching)
            {
                for (int i = _current_page_value; i < _current_page_value + _item_per_page; i++)
                {
                    if (i < _list_Farmer.Count)
                    {
                        _list_Farmer_current.Add(_list_Farmer[i]);
                    }
                    else
                    {
                        _can_load_more_items = false;
                        _current_page_value = _list_Farmer_current.Count;

                        _is_busy = false;
                        return;
                    }
                }
            }
            else
            {
                for (int i = _current_page_value; i < _current_page_value + _item_per_page; i++)
                {
                    if (i < _list_Farmer_sv.Count)
                    {
                        _list_Farmer_current.Add(_list_Farmer_sv[i]);
                    }
                    else
                    {
                        _can_load_more_items = false;
                        _current_page_value = _list_Farmer_current.Count;

                        _is_busy = false;
                        return;
                    }
                }
            }

            // Reached only when a full page was copied, so more items may remain.
            _can_load_more_items = true;
            _current_page_value = _list_Farmer_current.Count;

            _is_busy = false;
        }
    }
}
