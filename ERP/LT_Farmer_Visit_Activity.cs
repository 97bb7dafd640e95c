/*
 * Drives a single form for recording a farmer visit: the user picks one farmer, captures a GPS
 * location, adds flock entries, optionally takes a photo, and sends the visit to a web service as
 * an insert, update or delete. Child screens are launched with request codes 1 (farmer search), 2
 * (flock add or edit) and 3 (visit search), and OnActivityResult merges each result back into the
 * form. Flock entries live in the static MyStatic_Class._list_farmer_visit_inside_data, which the
 * flock list view, Get_Xml_String and clear_form all read or reset. Button visibility and form
 * clearing are tied together through Initialize_Button. Network and location calls run on a new
 * thread behind a progress dialog and post their results back with RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BO;
using FFImageLoading.Views;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace ERP
{ 

        /// <summary>
        /// Declares ScreenSize and Orientation as handled configuration changes, so rotating the
        /// device does not recreate the activity and the filled-in form, the picked farmer and the
        /// photo survive without any saved instance state.
        /// </summary>
        [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
        public class LT_Farmer_Visit_Activity : Activity
        {
            /// <summary>
            /// Holds the logged-in user's record, replaced from the local database in FindViews;
            /// its _uid, _cc and _login_date feed the send payload and the visit search.
            /// </summary>
            LT_User_Access_BO _me = new LT_User_Access_BO();

            List<Master_BO> _list_yesno = new List<Master_BO>();
            /// <summary>
            /// Lookup lists that back the spinners; spinner positions are turned back into codes by
            /// indexing these same lists, so each list must keep the order in which it was loaded
            /// into its spinner.
            /// </summary>
            List<Master_BO> _list_visit_purpose = new List<Master_BO>();
            List<Master_BO> _list_feed_type = new List<Master_BO>();
            /// <summary>
            /// Holds the picked farmer; it is rebuilt with exactly one element whenever a farmer is
            /// chosen or a visit is loaded, and _clist[0] supplies the farmer id for sending and
            /// the coordinates for distance.
            /// </summary>
            List<LT_Farmer_BO> _clist = new List<LT_Farmer_BO>();

            LT_Adapter_Listview_Farmer adapter_listview;
            LT_Adapter_Listview_Farmer_Visit_Inside adapter_listview_inside;

            TextView tv_total_add_flock;
            EditText et_location, et_lat, et_lng, et_distance, et_feedback;
            Spinner spinner_feed_type, spinner_visit_purpose;
            /// <summary>
            /// An empty tv_ref_no means a new visit, which is how Btn_send_Click chooses insert
            /// over update.
            /// </summary>
            TextView tv_ref_no;
            Button btn_add, btn_add_type, btn_loc, btn_edit, btn_send, btn_delete, btn_undo;

            string _ref_no = "";
            ListView lv_Farmer, lv_category;

            DatePickerFragment dialog;
            /// <summary>
            /// Option is read with default 1 in OnCreate, while _option is read with default 0 in
            /// Initial_View; only the value 10, which opens an existing visit with the action
            /// buttons hidden, changes behaviour.
            /// </summary>
            int Option;
            string _breedid="";
            /// <summary>
            /// Keeps the visit passed in with option 10, deserialized separately from the copy that
            /// Initial_View uses.
            /// </summary>
            LT_Farmer_Visit_BO _pre_obj = new LT_Farmer_Visit_BO();
            int _option;

            /// <summary>
            /// Set to true only after TakePhoto shows a captured image; it decides whether
            /// Set_Farmer_Visit_Ins_Upd_Del attaches image bytes, and an image loaded from the
            /// server URL leaves it false.
            /// </summary>
            bool is_photo_found;
            
            ImageViewAsync img_view;
            Button btn_take_photo,btn_clear_photo;


            /// <summary>
            /// Order matters: FindViews binds the controls and resets the form, HandleEvents wires
            /// the handlers, and Initial_View loads the spinner lists before any visit is
            /// populated, because Populate_Visit_Info selects spinner rows by searching those
            /// lists.
            /// </summary>
            protected override void OnCreate(Bundle bundle)
            {
                base.OnCreate(bundle);
                ActionBar.Hide();
                SetContentView(Resource.Layout.LT_Layout_Farmer_Visit);
                FindViews();
                HandleEvents();
                Initial_View();
                
                Option = Intent.GetIntExtra("option", 1);

                // For option 10 the visit is populated a second time from a fresh deserialization:
                // Initial_View populated its own copy and then cleared the shared flock list,
                // which was that copy's list object, so this call reattaches a list that still
                // holds the flock entries.
                if (Option == 10)
                {
                    _pre_obj = JsonConvert.DeserializeObject<LT_Farmer_Visit_BO>(Intent.GetStringExtra("LT_Farmer_Visit_BO"));
                    Populate_Visit_Info(_pre_obj);
                }
            }

            /// <summary>
            /// Besides binding controls, reloads the user record from the local database and ends
            /// with Initialize_Button, so the form starts cleared with only edit and send visible;
            /// focus then moves to the root layout so no EditText holds focus when the screen
            /// opens.
            /// </summary>
            private void FindViews()
            {
                _me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.tv_main_title).Text = "Farmer Visit Survey";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_person_log));

                tv_total_add_flock = FindViewById<TextView>(Resource.Id.textView_total_add_Flock);

                et_lat = FindViewById<EditText>(Resource.Id.eT_lat);
                et_lng = FindViewById<EditText>(Resource.Id.eT_lng);
                et_location = FindViewById<EditText>(Resource.Id.eT_Location);
                et_distance = FindViewById<EditText>(Resource.Id.tv_distance);
                et_feedback = FindViewById<EditText>(Resource.Id.et_feed_back);

                spinner_feed_type = FindViewById<Spinner>(Resource.Id.spinner_feed_type);
                spinner_visit_purpose = FindViewById<Spinner>(Resource.Id.spinner_visit_purpose);

                tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);

                lv_Farmer = FindViewById<ListView>(Resource.Id.list_view_N_Farmer);
                lv_category = FindViewById<ListView>(Resource.Id.list_view_category);

                btn_add = FindViewById<Button>(Resource.Id.btn_add);
                btn_add_type = FindViewById<Button>(Resource.Id.btn_add_flock);
                btn_loc = FindViewById<Button>(Resource.Id.btn_location);
                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

                img_view = FindViewById<ImageViewAsync>(Resource.Id.imageview);
                btn_take_photo = FindViewById<Button>(Resource.Id.btn_take_photo);
                btn_clear_photo = FindViewById<Button>(Resource.Id.btn_clear_photo);

                Initialize_Button();

                FindViewById<RelativeLayout>(Resource.Id.rl_root).RequestFocus();
            }

            /// <summary>
            /// Each button handler is attached once here; the yes and no handlers inside the
            /// confirmation dialogs are attached per dialog instead.
            /// </summary>
            private void HandleEvents()
            {
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_undo.Click += Btn_Undo_Click;

                btn_add.Click += Btn_add_Click;
                btn_add_type.Click += btn_add_type_Click;
                btn_loc.Click += btn_location_Click;

                btn_take_photo.Click += btn_Take_Photo_Click;
                btn_clear_photo.Click += Btn_Clear_Photo_Click;

                lv_category.ItemClick += Lv_category_ItemClick;
            }

            /// <summary>
            /// The clicked position indexes the static flock list directly, which matches the rows
            /// because the adapter on lv_category is built over that same list. The entry is sent
            /// as JSON with option 2 under request code 2, so the result refreshes the flock list
            /// the same way an add does; a bad position or a null list is swallowed by the empty
            /// catch.
            /// </summary>
            private void Lv_category_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                try
                {
                    Farmer_Visit_Inside_BO _temp_obj = MyStatic_Class._list_farmer_visit_inside_data[e.Position];

                    var _new = new Intent(this, typeof(LT_Farmer_Visit_Inside_Add_Activity));
                    _new.PutExtra("option", 2);
                    _new.PutExtra("Farmer_Visit_Inside_BO", JsonConvert.SerializeObject(_temp_obj));
                    StartActivityForResult(_new, 2);
                }
                catch
                {

                }
            }

            /// <summary>
            /// Loads the three lookup lists from TempDatabase_Update and binds the feed type and
            /// visit purpose spinners before any visit data is shown.
            /// </summary>
            void Initial_View()
            {
                try
                {
                    // Initial count text; every later refresh uses the bracketed form "ADD FLOCK,
                    // [Total : n]".
                    tv_total_add_flock.Text = "ADD FLOCK, Total : 0";



                    _list_yesno = new TempDatabase_Update().Get_YES_NO_List();
                    _list_visit_purpose = new TempDatabase_Update().Get_Farmer_visit_purpose_type_List();
                    _list_feed_type = new TempDatabase_Update().Get_Customer_FeedType_List();

                    new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_feed_type, _list_feed_type);

                    new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_visit_purpose, _list_visit_purpose);

                    _option = Intent.GetIntExtra("option", 0);

                    // Option 10 hides the edit, send, delete and undo buttons and then populates
                    // the visit; the populate call assigns this visit's own flock list to the
                    // shared static list.
                    if (_option == 10)
                    {
                        LT_Farmer_Visit_BO _obj = new LT_Farmer_Visit_BO();

                        _obj = JsonConvert.DeserializeObject<LT_Farmer_Visit_BO>(Intent.GetStringExtra("LT_Farmer_Visit_BO"));
                        btn_edit.Visibility = ViewStates.Gone;
                        btn_send.Visibility = ViewStates.Gone;
                        btn_delete.Visibility = ViewStates.Gone;
                        btn_undo.Visibility = ViewStates.Gone;
                        Populate_Visit_Info(_obj);
                    }

                    // Clears the shared flock list on every start. After option 10 this is the
                    // list just assigned above, so that visit's entries are emptied too, and
                    // OnCreate repopulates from its own copy afterwards.
                    MyStatic_Class._list_farmer_visit_inside_data.Clear();

                }
                catch (Exception ex )
                {
                }
            }

            /// <summary>
            /// Opens the farmer search under request code 1; the chosen farmer comes back as JSON
            /// under "LT_Farmer_BO" and replaces any farmer already picked.
            /// </summary>
            private void Btn_add_Click(object sender, EventArgs e)
            {
                try
                {

                    var _new = new Intent(this, typeof(LT_Farmer_Search_Activity));
                    _new.PutExtra("option", "1");
                    StartActivityForResult(_new, 1);

                }
                catch
                {

                }
            }

            /// <summary>
            /// Opens the flock entry screen in add mode under request code 2; on return the flock
            /// list is rebuilt from the static list, not from the returned Intent.
            /// </summary>
            private void btn_add_type_Click(object sender, EventArgs e)
            {
                try
                {

                    var _new = new Intent(this, typeof(LT_Farmer_Visit_Inside_Add_Activity));
                    _new.PutExtra("option", "1");
                    StartActivityForResult(_new, 2);

                }
                catch
                {

                }
            }

            /// <summary>
            /// Asks for confirmation in a custom yes/no layout; nothing is sent until Yes is
            /// tapped, and No only closes the dialog.
            /// </summary>
            private void Btn_send_Click(object sender, EventArgs e)
            {
                try
                {
                    AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                    var view = LayoutInflater.Inflate(Resource.Layout.LT_Layout_Yes_No_Confirmation, null);
                    var btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                    var btn_no = view.FindViewById<Button>(Resource.Id.btn_No);
                    var tv_title = view.FindViewById<TextView>(Resource.Id.tv_main_title);
                    var tv_message = view.FindViewById<TextView>(Resource.Id.text_message);

                    tv_title.Text = "Send Info";
                    tv_message.Text = "Do you want to send visit ?";

                    dialog.SetView(view);
                    AlertDialog ad = dialog.Create();
                    ad.Show();

                    btn_yes.Click += (a, c) =>
                    {
                        // Disabling Yes before dismissing stops a quick double tap from sending
                        // the same visit twice.
                        btn_yes.Enabled = false;
                        ad.Dismiss();
                        // Operation code for the server: 1 inserts when no reference is shown, 2
                        // updates when a loaded visit's reference is present. A fresh form with an
                        // empty tv_ref_no sends 1, while a visit loaded through the search sends
                        // 2.
                        int ins_upd_del_option = 1;

                        if (tv_ref_no.Text.Trim() != "")
                        {
                            ins_upd_del_option = 2;
                        }

                        Set_Farmer_Visit_Ins_Upd_Del(ins_upd_del_option);

                    };
                    btn_no.Click += (a, c) =>
                    {
                        ad.Dismiss();

                    };
                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// Same confirmation pattern as sending, but Yes always passes operation 3. The
            /// validation in Set_Farmer_Visit_Ins_Upd_Del still runs, so a delete needs a farmer
            /// and at least one flock entry on the form.
            /// </summary>
            private void Btn_Delete_Click(object sender, EventArgs e)
            {
                try
                {
                    AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                    var view = LayoutInflater.Inflate(Resource.Layout.LT_Layout_Yes_No_Confirmation, null);
                    var btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                    var btn_no = view.FindViewById<Button>(Resource.Id.btn_No);
                    var tv_title = view.FindViewById<TextView>(Resource.Id.tv_main_title);
                    var tv_message = view.FindViewById<TextView>(Resource.Id.text_message);

                    tv_title.Text = "Delete Info";
                    tv_message.Text = "Do you want to delete visit ?";

                    dialog.SetView(view);
                    AlertDialog ad = dialog.Create();
                    ad.Show();

                    btn_yes.Click += (a, c) =>
                    {
                        btn_yes.Enabled = false;
                        ad.Dismiss();
                        Set_Farmer_Visit_Ins_Upd_Del(3);

                    };
                    btn_no.Click += (a, c) =>
                    {
                        ad.Dismiss();

                    };

                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// Opens the visit search for the current user, limited to the login date as both start
            /// and end, under request code 3; the picked visit comes back as "LT_Farmer_Visit_BO".
            /// </summary>
            private void Btn_edit_Click(object sender, EventArgs e)
            {
                try
                {

                    LT_User_BO _user = new LT_User_BO();

                    // Only the user id is filled in the LT_User_BO passed to the search.
                    _user._id = _me._uid;

                    var _new = new Intent(this, typeof(LT_Farmer_Visit_Search_Activity));

                    _new.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_user));
                    _new.PutExtra("option", 3);
                    _new.PutExtra("fr_date", _me._login_date);
                    _new.PutExtra("to_date", _me._login_date);
                    StartActivityForResult(_new, 3);


                }
                catch (Exception ex)
                {

                }
            }
            /// <summary>
            /// Undo drops any loaded visit: the form is cleared and the buttons return to edit and
            /// send only, with delete and undo hidden.
            /// </summary>
            private void Btn_Undo_Click(object sender, EventArgs e)
            {
                Initialize_Button();
            }

            /// <summary>
            /// Results are routed by request code and acted on only when resultCode is Ok, so
            /// cancelled child screens change nothing. The outer catch swallows any failure, such
            /// as a missing extra.
            /// </summary>
            protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
            {
                try
                {
                    base.OnActivityResult(requestCode, resultCode, data);

                    if (requestCode == 1 && resultCode == Result.Ok)
                    {
                        LT_Farmer_BO _obj = new LT_Farmer_BO();

                        _obj = JsonConvert.DeserializeObject<LT_Farmer_BO>(data.GetStringExtra("LT_Farmer_BO"));

                        // The list is recreated with only the returned farmer, so picking again
                        // replaces the farmer rather than adding a second one.
                        _clist = new List<LT_Farmer_BO>();
                        _clist.Add(_obj);

                        if (_clist != null)
                        {
                            adapter_listview = new LT_Adapter_Listview_Farmer(this, Resource.Layout.LT_Layout_Listview_F_Farmer, _clist, 2);


                            try
                            {
                                // Distance from the farmer's stored coordinates to the visit
                                // coordinates in et_lat and et_lng, with unit flag 'K'. Parsing
                                // uses InvariantCulture so "23.81" reads the same under any device
                                // locale; if no location was captured yet, the empty text throws
                                // FormatException and the distance field keeps its previous value.
                                et_distance.Text = new GoogleMap_Utility().distance(double.Parse(_obj._lat, CultureInfo.InvariantCulture), double.Parse(_obj._lng, CultureInfo.InvariantCulture),double.Parse(et_lat.Text.Trim(), CultureInfo.InvariantCulture), double.Parse(et_lng.Text.Trim(), CultureInfo.InvariantCulture), 'K').ToString();

                            }
                            catch (Exception ex)
                            {

                            }
                            
                        }
                        // A fresh adapter is bound on each pick, and nested scrolling is enabled
                        // on the list.
                        this.lv_Farmer.Adapter = adapter_listview;
                        lv_Farmer.NestedScrollingEnabled = true;


                    }

                    // For flock results nothing is read from data; the adapter and the "ADD FLOCK,
                    // [Total : n]" label are rebuilt from the static list, so n is its count after
                    // the child screen returns.
                    if (requestCode == 2 && resultCode == Result.Ok)
                    {

                        if (MyStatic_Class._list_farmer_visit_inside_data != null)
                        {
                            adapter_listview_inside = new LT_Adapter_Listview_Farmer_Visit_Inside(this, Resource.Layout.LT_Layout_Listview_Farmer_Visit_Inside, MyStatic_Class._list_farmer_visit_inside_data, 2);

                            try
                            {
                                this.lv_category.Adapter = adapter_listview_inside;
                                tv_total_add_flock.Text = "ADD FLOCK, [Total : " + MyStatic_Class._list_farmer_visit_inside_data.Count.ToString() + "]";
                                lv_category.NestedScrollingEnabled = true;
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                    else
                    if (requestCode == 3 && resultCode == Result.Ok)
                    {
                        // Clearing first resets the form and buttons; delete and undo are then
                        // shown so the loaded visit can be removed or abandoned.
                        Initialize_Button();

                        LT_Farmer_Visit_BO _obj_vi = JsonConvert.DeserializeObject<LT_Farmer_Visit_BO>(data.GetStringExtra("LT_Farmer_Visit_BO"));

                        btn_undo.Visibility = ViewStates.Visible;
                        btn_delete.Visibility = ViewStates.Visible;
                       
                        // The picked visit is used as the query: _cc is copied from _me and
                        // operation "1" is set before it goes to Get_Farmer_Visit, and the full
                        // visit comes back as the first element of the returned list.
                        _obj_vi._cc = _me._cc;
                        _obj_vi._op = "1";

                        List<LT_Farmer_Visit_BO> _list_all = new List<LT_Farmer_Visit_BO>();

                        ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

                        try
                        {
                            prodialog.Show();
                            // The delegate is async, so the thread ends at its first await and the
                            // rest runs as a continuation; UI work is posted through
                            // RunOnUiThread, and Dismiss is called after that post is queued,
                            // which can be before Populate_Visit_Info has run.
                            new Thread(async delegate () {
                                try
                                {
                                    _list_all = await new LT_WebService_Access().Get_Farmer_Visit(_obj_vi);


                                    RunOnUiThread(() =>
                                    {
                                        try
                                        {
                                            // A null result leaves the cleared form as it is; an
                                            // empty list throws on index 0 and the inner catch
                                            // swallows it, with the same outcome.
                                            if (_list_all == null)
                                            {

                                            }
                                            else
                                            {
                                                _obj_vi = _list_all[0];
                                                Populate_Visit_Info(_obj_vi);
                                            }

                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    // Network or service failures are shown as a failure message
                                    // on the UI thread, and the progress dialog is still dismissed
                                    // afterwards.
                                    RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                                }

                                prodialog.Dismiss();
                            }).Start();
                        }
                        catch
                        {
                        }

                    }
                }
                catch (Exception ex)
                {
                    
                }
            }

            /// <summary>
            /// Requests camera permission when it is not yet granted, then starts TakePhoto right
            /// away; RequestPermissions only shows the prompt and returns, so capture starts
            /// without waiting for the user's answer.
            /// </summary>
            private void btn_Take_Photo_Click(object sender, EventArgs e)
            {
                try
                {

                   

                    try
                    {
                        if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                        {
                            ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    TakePhoto();

                }
                catch (Exception ex)
                {
                   
                }
            }

            /// <summary>
            /// Hides the preview and clears is_photo_found so no image is sent; the bitmap stays
            /// set in the view but sending no longer reads it.
            /// </summary>
            private void Btn_Clear_Photo_Click(object sender, EventArgs e)
            {
                try
                {

                    img_view.Visibility = ViewStates.Gone;
                    is_photo_found = false;
                }
                catch (Exception ex)
                {
                    
                }
            }

            /// <summary>
            /// Captures a photo through Plugin.Media at full size and quality 100, named
            /// "my_bill.jpg" in directory "sample", then reads the saved file, decodes it into a
            /// Bitmap and shows it in the preview.
            /// </summary>
            async void TakePhoto()
            {
                try
                {
                    await CrossMedia.Current.Initialize();

                    var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Full,
                        CompressionQuality = 100,
                        Name = "my_bill.jpg",
                        Directory = "sample"
                    });


                    // A null file means no photo was taken, for example when the camera is
                    // cancelled; the previous preview and is_photo_found are left untouched.
                    if (file == null)
                    {
                        return;
                    }



                    Byte[] bitmapData;

                    bitmapData = System.IO.File.ReadAllBytes(file.Path);


                    Android.Graphics.Bitmap bm = Android.Graphics.BitmapFactory.DecodeByteArray(bitmapData, 0, bitmapData.Length);


                    try
                    {
                        img_view.Visibility = ViewStates.Visible;
                        // The old drawable is dropped and the drawing cache destroyed before the
                        // new bitmap is set; failures here are ignored so the new image is still
                        // assigned.
                        img_view.SetImageDrawable(null);
                        img_view.DestroyDrawingCache();
                        
                    }
                    catch (Exception ex)
                    {
                        
                    }
                    img_view.SetImageBitmap(bm);
                    // Set only after the bitmap is in the view, because sending reads the bitmap
                    // back from img_view.Drawable.
                    is_photo_found = true;
                }
                catch (Exception ex)
                {
                    
                }
            }

            /// <summary>
            /// Fills the form from a visit in three independent try blocks: the fields, spinners
            /// and farmer; the flock list; and the photo. A failure in one block still lets the
            /// later blocks run.
            /// </summary>
            private void Populate_Visit_Info(LT_Farmer_Visit_BO _obj)
            {
                try
                {
                    et_feedback.Text = _obj._fedback;
                    tv_ref_no.Text = _obj._ref;
                    et_location.Text = _obj._add;
                    et_lat.Text = _obj._lat;
                    et_lng.Text = _obj._lng;
                    et_distance.Text = _obj._dist;

                    // Spinner rows are found by comparing the visit's code with each lookup
                    // entry's _Code; no match leaves the current selection, and a null code throws
                    // and skips the rest of this first block, including the farmer list.
                    for (int i = 0; i < _list_feed_type.Count; i++)
                    {
                        if (_obj._feed_type.Equals(_list_feed_type[i]._Code))
                        {
                            spinner_feed_type.SetSelection(i);
                            break;
                        }
                    }

                    for (int i = 0; i < _list_visit_purpose.Count; i++)
                    {
                        if (_obj._purpose_id.Equals(_list_visit_purpose[i]._Code))
                        {
                            spinner_visit_purpose.SetSelection(i);
                            break;
                        }
                    }

                    // A farmer record is rebuilt from the visit's customer fields so _clist again
                    // has one element. Its coordinates come from the visit's own _lat and _lng,
                    // the same values placed in et_lat and et_lng, so a later distance against a
                    // freshly captured location is measured from where the visit was recorded.
                    _clist = new List<LT_Farmer_BO>();

                    LT_Farmer_BO _farmer = new LT_Farmer_BO();

                    _farmer._fid = _obj._cid; 
                   
                    _farmer._fnm = _obj._cnm;
                    _farmer._fad = _obj._cad;
                    _farmer._lnm = _obj._lnm;
                    _farmer._lat = _obj._lat;
                    _farmer._lng = _obj._lng;
                   

                    _clist.Add(_farmer);

                    if (_clist != null)
                    {
                        adapter_listview = new LT_Adapter_Listview_Farmer(this, Resource.Layout.LT_Layout_Listview_F_Farmer, _clist, 2);

                    }

                    this.lv_Farmer.Adapter = adapter_listview;
                    lv_Farmer.NestedScrollingEnabled = true;
                }
                catch (Exception ex)
                {

                }

                try
                {
                    // The shared static list now refers to the visit's own flock list object, so
                    // later adds, edits and clears act on it; a null list makes the Count below
                    // throw and leaves the old adapter in place.
                    MyStatic_Class._list_farmer_visit_inside_data = _obj._list_inside_bo;

                    try
                    {
                        adapter_listview_inside = new LT_Adapter_Listview_Farmer_Visit_Inside(this, Resource.Layout.LT_Layout_Listview_Farmer_Visit_Inside, MyStatic_Class._list_farmer_visit_inside_data, 2);


                        this.lv_category.Adapter = adapter_listview_inside;
                        tv_total_add_flock.Text = "ADD FLOCK, [Total : " + MyStatic_Class._list_farmer_visit_inside_data.Count.ToString() + "]";
                        lv_category.NestedScrollingEnabled = true;

                        

                    }
                    catch (Exception ex)
                    {

                    }
                }
                catch (Exception ex)
                {

                }

                try
                {
                    // The image URL is derived from the visit reference. The preview is hidden and
                    // is_photo_found cleared first, and the image is shown only if the URL exists;
                    // a server image never sets is_photo_found, so it is not sent again unless a
                    // new photo is taken.
                    string _image_url = new MyCommon_BLL().Get_Farmer_Visit_Image_URL(_obj._ref);

                    img_view.Visibility = ViewStates.Gone;
                    is_photo_found = false;
                    if (new MyCommon_BLL().Is_URL_Exists(_image_url))
                    {
                        img_view.Visibility = ViewStates.Visible;
                        new ImageHelper().Set_Image_FromUrl_Async(_image_url, img_view);
                    }
                }
                catch (Exception ex)
                {
                    
                }
            }

            /// <summary>
            /// Resets every input and both lists; the distance field becomes "0.0" rather than
            /// empty. The static flock list is emptied in place, so any object holding that same
            /// list sees it emptied as well.
            /// </summary>
            void clear_form()
            {
                try
                {
                    et_feedback.Text = "";
                    et_location.Text = "";
                    et_lat.Text = "";
                    et_lng.Text = "";
                    tv_ref_no.Text = "";
                    et_distance.Text = "0.0";

                    is_photo_found = false;
                    img_view.Visibility = ViewStates.Gone; 

                    _clist = new List<LT_Farmer_BO>();
                    adapter_listview = new LT_Adapter_Listview_Farmer(this, Resource.Layout.LT_Layout_Listview_F_Farmer, _clist, 2);
                    this.lv_Farmer.Adapter = adapter_listview;

                    // If the static list is null this line throws, and the catch skips resetting
                    // the flock adapter and label.
                    MyStatic_Class._list_farmer_visit_inside_data.Clear();
                    adapter_listview_inside = new LT_Adapter_Listview_Farmer_Visit_Inside(this, Resource.Layout.LT_Layout_Listview_Farmer_Visit_Inside, MyStatic_Class._list_farmer_visit_inside_data, 2);
                    this.lv_category.Adapter = adapter_listview_inside;
                    tv_total_add_flock.Text = "ADD FLOCK, [Total : " + MyStatic_Class._list_farmer_visit_inside_data.Count.ToString() + "]";

                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// Validates the form, builds the visit and sends it with the given operation code: 1
            /// insert, 2 update or 3 delete, as chosen by the send and delete handlers. Each
            /// validation failure shows a message and returns before any network call.
            /// </summary>
            async void Set_Farmer_Visit_Ins_Upd_Del(int Option)
            {
                try
                {

                    // The checks run in order: a farmer must be picked, then the flock list must
                    // exist and hold at least one entry; the first check that fails decides the
                    // message shown.
                    if (_clist.Count == 0)
                    {
                        new MyMessageForm().Information_Message(this, "Please add Farmer for visit.");
                        return;
                    }

                    if (MyStatic_Class._list_farmer_visit_inside_data == null)
                    {
                        new MyMessageForm().Information_Message(this, "Please add flock.");
                        return;
                    }

                    if(MyStatic_Class._list_farmer_visit_inside_data.Count == 0)
                    {
                        new MyMessageForm().Information_Message(this, "Please add flock.");
                        return;
                    }

                    LT_Farmer_Visit_BO _obj = new LT_Farmer_Visit_BO();

                    _obj._ref = tv_ref_no.Text.Trim();
                    _obj._fedback = et_feedback.Text.Trim();

                    try
                    {
                        // With no spinner items SelectedItemPosition is -1, so the index throws
                        // and the user is asked to select a feed type.
                        _obj._feed_type = _list_feed_type[spinner_feed_type.SelectedItemPosition]._Code;
                    }
                    catch (Exception e)
                    {
                        new MyMessageForm().Information_Message(this, "Please select feed type.");
                        return;
                    }

                    // The purpose lookup has no catch of its own; an exception here ends the
                    // method in the outer catch without any message.
                    _obj._purpose_id = _list_visit_purpose[spinner_visit_purpose.SelectedItemPosition]._Code;
                    // Only the single farmer in _clist is sent.
                    _obj._cid = _clist[0]._fid;
                    _obj._uid = _me._uid;
                    _obj._cc = _me._cc.ToString();
                    _obj._op = Option.ToString();
                    _obj._add = et_location.Text.Trim();
                    _obj._lat = et_lat.Text.Trim();
                    _obj._lng = et_lng.Text.Trim();
                    _obj._dist = et_distance.Text.Trim();

                    // Flock entries go to the server as one XML string built from the static list.
                    _obj._xml = Get_Xml_String();


                    if (is_photo_found)
                    {
                        // The cast holds because TakePhoto set the view through SetImageBitmap;
                        // _img_byte comes from ResizeImageAndroid applied to that bitmap with 300
                        // and 450.
                        Android.Graphics.Bitmap bitmap = ((BitmapDrawable)img_view.Drawable).Bitmap;

                        var stream = new MemoryStream();
                        bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);

                        _obj._img_byte = new MyCommon_BLL().ResizeImageAndroid(bitmap, 300, 450);

                    }

                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

                    try
                    {
                        prodialog.Show();
                        new Thread(async () =>
                        {
                            try
                            {
                                Result_BO _rslt_bo = new Result_BO();

                                // _op is set again inside the thread to the same Option value.
                                _obj._op = Option.ToString();
                                _rslt_bo = await new LT_WebService_Access().Set_Farmer_Visit(_obj);


                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        // On success the form is reset for a new entry through
                                        // Initialize_Button; on failure the server message is
                                        // shown and the form keeps its data for another try.
                                        if (_rslt_bo._Result)
                                        {
                                            new MyMessageForm().Succesfull_Message(this, _rslt_bo._Message);
                                            Initialize_Button();
                                        }
                                        else
                                        {
                                            new MyMessageForm().Information_Message(this, _rslt_bo._Message);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                            }

                            prodialog.Dismiss();
                        }).Start();
                    }
                    catch
                    {
                    }

                }
                catch (Exception ex)
                {
                    
                }
            }

            /// <summary>
            /// Flattens the flock entries into a DataTable with 39 untyped columns, one row per
            /// entry in list order, and converts it with Get_XmlString_From_DataTable. Four column
            /// names differ from their property names: Female_Chicken_Sold_This_Week,
            /// Female_Chicken_Sold_Total, Male_Chicken_Sold_Total and Average_Sales_Age take
            /// Female_Chk_Sold_Per_Week, Female_Chk_Sold_Total, Male_Chk_Sold_Total and
            /// Avg_Sales_Age.
            /// </summary>
            private string Get_Xml_String()
            {
                DataTable _tbl = new DataTable();
                _tbl.Columns.Add(new DataColumn("Flock_Type_ID"));
                _tbl.Columns.Add(new DataColumn("Breed_Unique_ID"));
                _tbl.Columns.Add(new DataColumn("Placement_Date"));
                _tbl.Columns.Add(new DataColumn("Placement_Size"));
                _tbl.Columns.Add(new DataColumn("Placement_Size_Male"));
                _tbl.Columns.Add(new DataColumn("Placement_Size_Female"));
                _tbl.Columns.Add(new DataColumn("Current_Flock_Size"));
                _tbl.Columns.Add(new DataColumn("Current_Flock_Size_Male"));
                _tbl.Columns.Add(new DataColumn("Current_Flock_Size_Female"));
                _tbl.Columns.Add(new DataColumn("Age_Days"));
                _tbl.Columns.Add(new DataColumn("Age_Week"));
                _tbl.Columns.Add(new DataColumn("Average_Weight"));
                _tbl.Columns.Add(new DataColumn("Average_Weight_Male"));
                _tbl.Columns.Add(new DataColumn("Average_Weight_Female"));
                _tbl.Columns.Add(new DataColumn("Mortality_Total"));
                _tbl.Columns.Add(new DataColumn("Mortality_SevenDays"));
                _tbl.Columns.Add(new DataColumn("Mortality_Male"));
                _tbl.Columns.Add(new DataColumn("Mortality_Female"));
                _tbl.Columns.Add(new DataColumn("Egg_Collected"));
                _tbl.Columns.Add(new DataColumn("Egg_Consumed"));
                _tbl.Columns.Add(new DataColumn("Egg_Sold"));
                _tbl.Columns.Add(new DataColumn("Egg_Sales_Price"));
                _tbl.Columns.Add(new DataColumn("Chicken_Sales_Price"));
                _tbl.Columns.Add(new DataColumn("Chicken_Sales_Price_Male"));
                _tbl.Columns.Add(new DataColumn("Chicken_Sales_Price_Female"));
                _tbl.Columns.Add(new DataColumn("Male_Consumed"));
                _tbl.Columns.Add(new DataColumn("Female_Consumed"));
                _tbl.Columns.Add(new DataColumn("Male_Gifted"));
                _tbl.Columns.Add(new DataColumn("Female_Gifted"));
                _tbl.Columns.Add(new DataColumn("Vaccine_Cost"));
                _tbl.Columns.Add(new DataColumn("Additional_Feed_Cost"));
                _tbl.Columns.Add(new DataColumn("Female_Chicken_Sold_This_Week"));
                _tbl.Columns.Add(new DataColumn("Female_Chicken_Sold_Total"));
                _tbl.Columns.Add(new DataColumn("Male_Chicken_Sold_Total"));
                _tbl.Columns.Add(new DataColumn("Average_Sales_Age"));
                _tbl.Columns.Add(new DataColumn("Household_Size_Big"));
                _tbl.Columns.Add(new DataColumn("Household_Size_Small"));
                _tbl.Columns.Add(new DataColumn("Male_Live"));
                _tbl.Columns.Add(new DataColumn("Female_Live"));


                 
                List<Farmer_Visit_Inside_BO> _list_obj = new List<Farmer_Visit_Inside_BO>();

                // The local variable refers to the static list itself, not a copy; the only caller
                // has already checked that it is non-null and non-empty.
                _list_obj = MyStatic_Class._list_farmer_visit_inside_data;




                for (int i = 0; i < _list_obj.Count; i++)
                {
                    // Rows.Add(1) appends a row whose first column holds 1, which is overwritten
                    // just below by Flock_Type_ID. Because the table starts empty, row i always
                    // pairs with list entry i; for two entries, rows 0 and 1 are filled from
                    // entries 0 and 1.
                    _tbl.Rows.Add(1);
                    _tbl.Rows[i]["Flock_Type_ID"] = _list_obj[i].Flock_Type_ID;
                    _tbl.Rows[i]["Breed_Unique_ID"] = _list_obj[i].Breed_Unique_ID;
                    _tbl.Rows[i]["Placement_Date"] = _list_obj[i].Placement_Date;
                    _tbl.Rows[i]["Placement_Size"] = _list_obj[i].Placement_Size;
                    _tbl.Rows[i]["Placement_Size_Male"] = _list_obj[i].Placement_Size_Male;
                    _tbl.Rows[i]["Placement_Size_Female"] = _list_obj[i].Placement_Size_Female;
                    _tbl.Rows[i]["Current_Flock_Size"] = _list_obj[i].Current_Flock_Size;
                    _tbl.Rows[i]["Current_Flock_Size_Male"] = _list_obj[i].Current_Flock_Size_Male;
                    _tbl.Rows[i]["Current_Flock_Size_Female"] = _list_obj[i].Current_Flock_Size_Female;
                    _tbl.Rows[i]["Age_Days"] = _list_obj[i].Age_Days;
                    _tbl.Rows[i]["Age_Week"] = _list_obj[i].Age_Week;
                    _tbl.Rows[i]["Average_Weight"] = _list_obj[i].Average_Weight;
                    _tbl.Rows[i]["Average_Weight_Male"] = _list_obj[i].Average_Weight_Male;
                    _tbl.Rows[i]["Average_Weight_Female"] = _list_obj[i].Average_Weight_Female;
                    _tbl.Rows[i]["Mortality_Total"] = _list_obj[i].Mortality_Total;
                    _tbl.Rows[i]["Mortality_SevenDays"] = _list_obj[i].Mortality_SevenDays;
                    _tbl.Rows[i]["Mortality_Male"] = _list_obj[i].Mortality_Male;
                    _tbl.Rows[i]["Mortality_Female"] = _list_obj[i].Mortality_Female;
                    _tbl.Rows[i]["Egg_Collected"] = _list_obj[i].Egg_Collected;
                    _tbl.Rows[i]["Egg_Consumed"] = _list_obj[i].Egg_Consumed;
                    _tbl.Rows[i]["Egg_Sold"] = _list_obj[i].Egg_Sold;
                    _tbl.Rows[i]["Egg_Sales_Price"] = _list_obj[i].Egg_Sales_Price;
                    _tbl.Rows[i]["Chicken_Sales_Price"] = _list_obj[i].Chicken_Sales_Price;
                    _tbl.Rows[i]["Chicken_Sales_Price_Male"] = _list_obj[i].Chicken_Sales_Price_Male;
                    _tbl.Rows[i]["Chicken_Sales_Price_Female"] = _list_obj[i].Chicken_Sales_Price_Female;
                    _tbl.Rows[i]["Male_Consumed"] = _list_obj[i].Male_Consumed;
                    _tbl.Rows[i]["Female_Consumed"] = _list_obj[i].Female_Consumed;
                    _tbl.Rows[i]["Male_Gifted"] = _list_obj[i].Male_Gifted;
                    _tbl.Rows[i]["Female_Gifted"] = _list_obj[i].Female_Gifted;
                    _tbl.Rows[i]["Vaccine_Cost"] = _list_obj[i].Vaccine_Cost;
                    _tbl.Rows[i]["Additional_Feed_Cost"] = _list_obj[i].Additional_Feed_Cost;
                    _tbl.Rows[i]["Female_Chicken_Sold_This_Week"] = _list_obj[i].Female_Chk_Sold_Per_Week;
                    _tbl.Rows[i]["Female_Chicken_Sold_Total"] = _list_obj[i].Female_Chk_Sold_Total;
                    _tbl.Rows[i]["Male_Chicken_Sold_Total"] = _list_obj[i].Male_Chk_Sold_Total;
                    _tbl.Rows[i]["Average_Sales_Age"] = _list_obj[i].Avg_Sales_Age;
                    _tbl.Rows[i]["Household_Size_Big"] = _list_obj[i].Household_Size_Big;
                    _tbl.Rows[i]["Household_Size_Small"] = _list_obj[i].Household_Size_Small;
                    _tbl.Rows[i]["Male_Live"] = _list_obj[i].Male_Live;
                    _tbl.Rows[i]["Female_Live"] = _list_obj[i].Female_Live;
                }

                return new MyCommon_BLL().Get_XmlString_From_DataTable(_tbl);
            }

            /// <summary>
            /// Requires the location service to be on and an internet connection before anything
            /// else, then fetches the current location on a worker thread behind a progress dialog.
            /// </summary>
            private async void btn_location_Click(object sender, EventArgs e)
            {
                try
                {

                    if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                    {
                        new MyMessageForm().Information_Message(this, "Please turn on your location service.");
                        return;
                    }

                    if (!new MyCommon_BLL().isInternetAviable(this))
                    {
                        new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                        return;
                    }

                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

                    try
                    {
                        prodialog.Show();
                        new Thread(async () =>
                        {
                            try
                            {
                                LT_Location_BO rBO = new LT_Location_BO();

                                rBO = await new GoogleMap_Utility().Get_Current_Location();

                                

                                RunOnUiThread(() =>
                                    {
                                        try
                                        {


                                            if (rBO != null)
                                            {
                                                // A location with a null longitude is treated the
                                                // same as no location at all.
                                                if (rBO._longitude != null)
                                                {
                                                    // The location box combines the remark with both
                                                    // coordinates, while et_lat and et_lng take the raw
                                                    // strings used for distance and sending.
                                                    et_location.Text = rBO._remark + ", Latitude : " + rBO._latitude + ", Longitude : " + rBO._longitude;

                                                    et_lat.Text = rBO._latitude;
                                                    et_lng.Text = rBO._longitude;

                                                    try
                                                    {
                                                        // Distance is computed here only when a farmer is
                                                        // already picked; picking a farmer later computes it
                                                        // in OnActivityResult from these coordinates
                                                        // instead.
                                                        if (_clist.Count > 0)
                                                        {
                                                            et_distance.Text = new GoogleMap_Utility().distance(double.Parse(_clist[0]._lat, CultureInfo.InvariantCulture), double.Parse(_clist[0]._lng, CultureInfo.InvariantCulture), double.Parse(et_lat.Text.Trim(), CultureInfo.InvariantCulture), double.Parse(et_lng.Text.Trim(), CultureInfo.InvariantCulture), 'K').ToString();
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                    }

                                                }
                                                else
                                                {
                                                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                                    try
                                                    {
                                                        // Opens the system location settings so the user can
                                                        // change the location mode, with NewTask set on the
                                                        // intent.
                                                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                                        intent.SetFlags(ActivityFlags.NewTask);
                                                        this.StartActivity(intent);
                                                    }
                                                    catch (Exception ex)
                                                    {

                                                    }

                                                }


                                            }
                                            else
                                            {
                                                new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                                try
                                                {
                                                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                                    intent.SetFlags(ActivityFlags.NewTask);
                                                    this.StartActivity(intent);
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                            }


                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    });
                                // Dismiss is called on the worker path after success and again in
                                // the catch, so the dialog closes even when Get_Current_Location
                                // throws.
                                prodialog.Dismiss();
                            }
                            catch (Exception ex)
                            {
                                prodialog.Dismiss();
                            }

                        }).Start();
                    }
                    catch
                    {
                    }

                }
                catch (Exception ex)
                {

                }
            }

            /// <summary>
            /// Hides all four action buttons and clears the form; callers then show the buttons
            /// suited to the next state.
            /// </summary>
            void Invisible_All_Button()
            {

                btn_undo.Visibility = ViewStates.Gone;
                btn_delete.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
                btn_edit.Visibility = ViewStates.Gone;
                clear_form();
            }

            /// <summary>
            /// Puts the screen into new-entry state: form cleared, edit and send visible, delete
            /// and undo hidden. Invisible_All_Button already clears the form, so clear_form runs
            /// twice on this path.
            /// </summary>
            void Initialize_Button()
            {
                Invisible_All_Button();
                btn_edit.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
                clear_form();
            }
        }
    }
