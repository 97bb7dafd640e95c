/*
 * An Android screen for entering, editing and deleting a meeting record and sending it to a web
 * service. The record holds a ward, male and female attendance, a GPS position, a sales location
 * and a photo. OnCreate binds the views, wires the click handlers and loads the location spinner.
 * The buttons then switch the screen between three button sets: idle (New, Edit), new entry (Undo,
 * Send) and editing (Undo, Edit, Delete, Send). Edit opens a search screen with request code 1 and
 * the GPS button opens a map screen with request code 2, and OnActivityResult fills the form from
 * whichever one returns. GPS lookups and the web call run on background threads and post their
 * results back with RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using FFImageLoading;
using Plugin.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ERP
{
    /// <summary>
    /// Declaring Orientation and ScreenSize here makes Android keep this activity instead of
    /// recreating it on rotation, so typed fields, the shown photo and _ref_no survive turning the
    /// device.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Meeting_Entry_Activity : Activity
    {
        /// <summary>
        /// Current user's record, read from the local database in FindViews; its _uid, _cc and
        /// _login_date feed both the send request and the search launched by Edit.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        private EditText et_ward, et_attendance, et_attendance_female,
            et_gps_latitude, et_gps_longitude;
        private Button btn_loc;
        private Spinner spinner_customer_location;
        
        private Button btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// Spinner positions are used as indexes into this list, both when sending and when
        /// selecting a loaded record's location, so it must hold the locations in the same order
        /// the spinner shows them.
        /// </summary>
        private List<BO.Master_BO> list_cust_loc;

        /// <summary>
        /// Record handed back by the search screen, read only by Populate_Meeting_Info.
        /// </summary>
        private BO.LT_Meeting_BO _mbo = new BO.LT_Meeting_BO();
        /// <summary>
        /// Blank for a new entry and set from a loaded record; Btn_send_Click uses it to choose
        /// insert (1) or update (2), and clear_form sets it back to blank.
        /// </summary>
        private string _ref_no = "";

        private int _option = 0;
    
        /// <summary>
        /// Set true when a photo is taken or a server photo exists, and false when the photo is
        /// cleared; sending needs it together with a bitmap actually in img_view.
        /// </summary>
        private bool is_photo_found = false;
        private FFImageLoading.Views.ImageViewAsync img_view;
        private Button btn_take_photo, btn_clear_photo;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Meeting_Entry_Layout);
            // FindViews must run before HandleEvents, because the handlers attach to the button
            // fields it assigns; Initial_View then fills the spinner.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            try
            {
                // User info is loaded first, since other actions on this screen read _me.
                _me = new DataBase().LT_User_Own_Info_Select();
                TextView txt_title_top = FindViewById<TextView>(Resource.Id.txtv_title_top);
                txt_title_top.Text = "MEETING ENTRY";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.txtv_login_people_image));

                et_ward = FindViewById<EditText>(Resource.Id.et_ward);
                et_attendance = FindViewById<EditText>(Resource.Id.et_attendance);
                et_attendance_female = FindViewById<EditText>(Resource.Id.et_attendance_fe);
                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_gps_latitude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_gps_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_loc);
                spinner_customer_location = FindViewById<Spinner>(Resource.Id.spinner_sales_location);
                img_view = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.txtv_image_main);
                btn_take_photo = FindViewById<Button>(Resource.Id.btn_takePhoto);
                btn_clear_photo = FindViewById<Button>(Resource.Id.btn_bck);
            
                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_del);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
                // Puts the screen in its idle state, with New and Edit showing and the form
                // cleared.
                Initialize_Button();

                // Moves the starting focus to the root layout rather than the first EditText.
                FindViewById<RelativeLayout>(Resource.Id.rl_root).RequestFocus();
            }
            catch (Exception ex) { }
        }
        private void HandleEvents()
        {
            try
            {
                btn_new.Click += Btn_new_Click;
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_undo.Click += Btn_Undo_Click;
                btn_loc.Click += Btn_Loc_Click;

                btn_take_photo.Click += btn_Take_Photo_Click;
                btn_clear_photo.Click += Btn_Clear_Photo_Click;
            }
            catch (Exception ex) { }
        }

        private void Initial_View()
        {
            try
            {
                // The list and the spinner are filled by separate calls, and both must give the
                // same order for the index lookups to match.
                list_cust_loc = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Sales_Location(this, spinner_customer_location);
            }
            catch (Exception ex) { }
        }

        #region picture related
        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    //ask permission if android 6
                    if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                    {
                        // The request is asynchronous, so this tap ends here; the next tap takes the
                        // photo once the user has answered.
                        ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, 1);
                        return;
                    }
                }
                catch (Exception exp) { }
                // Reached when camera permission is already granted, or when the permission check
                // itself throws.
                TakePhoto();
            }
            catch (Exception ex) { }
        }
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the view is hidden and the flag reset; the old bitmap stays in img_view,
                // but sending ignores it because is_photo_found is now false.
                img_view.Visibility = Android.Views.ViewStates.Gone;
                is_photo_found = false;
            }
            catch (Exception ex) { }
        }
        private async void TakePhoto()
        {
            try
            {
                // Plugin.Media must be initialized before TakePhotoAsync is called.
                await CrossMedia.Current.Initialize();
                // Takes the photo at full size and quality 100; it is only shrunk later, when the
                // entry is sent.
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions()
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                    CompressionQuality = 100,
                    Name = "my_bill.jpg",
                    Directory = "sample"
                });

                // A null file means the camera returned no photo, for example after a cancel, so
                // the earlier photo state is left as it was.
                if (file == null)
                {
                    return;
                }

                // The saved file is read back and decoded into an in-memory bitmap for display.
                byte[] imageArray = System.IO.File.ReadAllBytes(file.Path);
                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);

                try
                {
                    // The view is made visible and its old drawable dropped before the new bitmap
                    // is set.
                    img_view.Visibility = Android.Views.ViewStates.Visible;
                    img_view.SetImageDrawable(null);
                    img_view.DestroyDrawingCache();
                }
                catch (Exception ex) { }

                img_view.SetImageBitmap(bitmap);
                // The flag is set only after the bitmap is in the view, so a failed decode leaves
                // it unchanged.
                is_photo_found = true;
            }
            catch (Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }
        }
        #endregion

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the GPS value is checked before confirming; the remaining field checks
                // happen in Set_LT_Meeting_Ins_Upd_Del after Yes is pressed.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please add GPS location for customer from GPS button.");
                    return;
                }

                Android.App.AlertDialog.Builder mbuilder = new Android.App.AlertDialog.Builder(this);
                // Reuses a shared yes/no dialog layout and fills in its title and message text.
                View mview = LayoutInflater.Inflate(Resource.Layout.LT_Complain_YesNo_Dialog, null);
                Button btn_yes = mview.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = mview.FindViewById<Button>(Resource.Id.btn_no);
                TextView txtv_title = mview.FindViewById<TextView>(Resource.Id.txtv_title);
                TextView txtv_message = mview.FindViewById<TextView>(Resource.Id.txtv_message);
                txtv_title.Text = "Info";
                txtv_message.Text = "Do you want to save ?";
                mbuilder.SetView(mview);
                var ad = mbuilder.Create();
                ad.Show();

                // Each tap on Send builds a fresh dialog with its own handlers.
                btn_yes.Click += delegate
                {
                    // Disabling Yes stops a second tap on the same dialog from starting a second
                    // send.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // Example: after New, _ref_no is "" so option 1 (insert) is sent; after a
                    // record is loaded from search, it holds that record's ref no and option 2
                    // (update) is sent.
                    Set_LT_Meeting_Ins_Upd_Del(_ref_no == "" ? 1 : 2); // ref no != blank means update entry
                };
                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex) { }
        }
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {                               
                Android.App.AlertDialog.Builder mbuilder = new Android.App.AlertDialog.Builder(this);
                View mview = LayoutInflater.Inflate(Resource.Layout.LT_Complain_YesNo_Dialog, null);
                Button btn_yes = mview.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = mview.FindViewById<Button>(Resource.Id.btn_no);
                TextView txtv_title = mview.FindViewById<TextView>(Resource.Id.txtv_title);
                TextView txtv_message = mview.FindViewById<TextView>(Resource.Id.txtv_message);
                txtv_title.Text = "Delete Info";
                txtv_message.Text = "Do you want to delete ?";
                mbuilder.SetView(mview);
                var ad = mbuilder.Create();
                ad.Show();

                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // A delete still goes through every field and location check in
                    // Set_LT_Meeting_Ins_Upd_Del, but not the photo check.
                    Set_LT_Meeting_Ins_Upd_Del(3); // delete option
                };
                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex) { }
        }
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Only the user id is filled in the user object passed to the search screen.
                    BO.LT_User_BO mbo = new BO.LT_User_BO();
                    mbo._id = _me._uid;

                    Intent intent = new Intent(this, typeof(LT_Meeting_Search_Activity));
                    intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(mbo));
                    // The search covers a single day, because the from and to dates are both the
                    // user's login date.
                    intent.PutExtra("option", 3); // edit option
                    intent.PutExtra("fr_date", _me._login_date);
                    intent.PutExtra("to_date", _me._login_date);
                    // Request code 1 makes OnActivityResult load the chosen meeting into the form
                    // and switch to the editing buttons.
                    StartActivityForResult(intent, 1);
                }
                catch (Exception ex) { }
            }
            catch (Exception ex) { }
        }

        private void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                // With location services off, no lookup or map is attempted.
                if (new GoogleMap_Utility().Is_Location_Service_ON(this) == false)
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }

                // With no latitude yet, the current position is fetched first so the map can open
                // on it; otherwise the map opens straight at the stored coordinates.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The lookup is awaited on a separate thread so the UI stays responsive,
                        // and every view change is posted back through RunOnUiThread.
                        new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                        {
                            try
                            {
                                BO.LT_Location_BO lbo = new BO.LT_Location_BO();
    
                                lbo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                RunOnUiThread(() =>
                                {
                                    // A result counts as found when the object and its longitude
                                    // are both non-null.
                                    if (lbo != null && lbo._longitude != null)
                                    {
                                        BO.LT_User_BO mbo = new BO.LT_User_BO();
                                        mbo._nm = et_ward.Text;
                                        Intent intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                                        intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(mbo));
                                        // The blank test runs again inside the callback, so typed
                                        // or stored coordinates take precedence over the fetched
                                        // fix.
                                        intent.PutExtra("lat", et_gps_latitude.Text.Trim() == "" ? lbo._latitude : et_gps_latitude.Text.Trim());
                                        intent.PutExtra("lng", et_gps_longitude.Text.Trim() == "" ? lbo._longitude : et_gps_longitude.Text.Trim());
                                        // Request code 2 makes OnActivityResult copy the latitude
                                        // and longitude chosen on the map back into the form.
                                        StartActivityForResult(intent, 2);
                                    }
                                    else
                                    {
                                        // On failure the user gets a message and is sent to the
                                        // system location settings; NewTask is set on that intent.
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        try
                                        {
                                            Intent intentp = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intentp.SetFlags(ActivityFlags.NewTask);
                                            StartActivity(intentp);
                                        }
                                        catch (Exception ex) { }
                                    }
                                });
                            }
                            catch (Exception ex) { }
                            // The progress dialog is dismissed after the UI post has been queued,
                            // whether or not the lookup threw.
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { prodialog.Dismiss(); }
                }
                else
                {
                    // The ward text is passed as the name in the user object handed to the map
                    // screen.
                    BO.LT_User_BO mbo = new BO.LT_User_BO();
                    mbo._nm = et_ward.Text;
                    Intent intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                    intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(mbo));
                    intent.PutExtra("lat", et_gps_latitude.Text.Trim());
                    intent.PutExtra("lng", et_gps_longitude.Text.Trim());
                    StartActivityForResult(intent, 2);
                }
            }
            catch (Exception ex) { }
        }
        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            // Returns to the idle buttons and clears the form, discarding any entry that has not
            // been sent.
            Initialize_Button();
        }
        private async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                if (new GoogleMap_Utility().Is_Location_Service_ON(this) == false)
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }

                // Switching to the new-entry buttons also clears the form through
                // Invisible_All_Button, so the latitude is normally blank here and a fresh fix is
                // fetched.
                Initialize_For_Button_New();
                if (et_gps_latitude.Text.Trim() == "")
                {
                    Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                        {
                            try
                            {
                                BO.LT_Location_BO lbo = new BO.LT_Location_BO();
        
                                // The same lookup as the GPS button, but a found position goes
                                // straight into the form without opening the map.
                                lbo = await new GoogleMap_Utility().Get_Latitude_Longitude();

                                RunOnUiThread(() =>
                                {
                                    if (lbo != null && lbo._longitude != null)
                                    {
                                        Load_GPS_Info(lbo);
                                    }
                                    else
                                    {
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        try
                                        {
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            StartActivity(intent);
                                        }
                                        catch (Exception ex) { }
                                    }
                                });
                            }
                            catch (Exception ex) { }
                            // Dismissed after the UI post, as in Btn_Loc_Click.
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { prodialog.Dismiss(); }
                }
            }
            catch (Exception ex) { }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Initialize_For_Edit must run before the record is populated, because it clears
                // the form, and a clear after populating would wipe the loaded values.
                if (requestCode == 1 && resultCode == Result.Ok) // returning from search activity
                {
                    Initialize_For_Edit();
                    _option = data.GetIntExtra("option", 0);
                    // The chosen meeting arrives as JSON under the LT_Meeting_BO extra.
                    _mbo = Newtonsoft.Json.JsonConvert.DeserializeObject<BO.LT_Meeting_BO>(data.GetStringExtra("LT_Meeting_BO"));
                    Populate_Meeting_Info();
                }
                // Results that are not OK, such as a cancelled search or map, leave the form
                // untouched.
                if (requestCode == 2 && resultCode == Result.Ok) // returning from map activity
                {
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                }
            }
            catch (Exception ex) { }
        }
        private void Populate_Meeting_Info()
        {
            try
            {
                // The form is cleared first, which also resets _ref_no; the assignment that
                // follows switches the next Send to update.
                clear_form();

                _ref_no = _mbo._ref_no;

                et_ward.Text = _mbo._ward;
                et_attendance.Text = _mbo._att;
                et_attendance_female.Text = _mbo._att_female;
                et_gps_latitude.Text = _mbo._lat;
                et_gps_longitude.Text = _mbo._lng;

                // The loop searches linearly for the location whose _Code equals the record's
                // _lid; if none matches, the spinner keeps its current selection.
                for (int c = 0; c < list_cust_loc.Count; c++)
                {
                    if (_mbo._lid.Equals(list_cust_loc[c]._Code))
                    {
                        spinner_customer_location.SetSelection(c);
                        break;
                    }
                }

                // The server photo URL is built from the ref no, and the image is shown only if
                // that URL exists.
                string url = new MyCommon_BLL().Get_Meeting_Image_URL(_mbo._ref_no);
                img_view.Visibility = Android.Views.ViewStates.Gone;
                is_photo_found = false;
                if(new MyCommon_BLL().Is_URL_Exists(url))
                {
                    // The flag is set before the asynchronous load finishes, so until the image
                    // arrives the send-time drawable check decides whether a photo is present.
                    is_photo_found = true;
                    img_view.Visibility = Android.Views.ViewStates.Visible;
                    new ImageHelper().Set_Image_FromUrl_Async(url, img_view);
                }
            }
            catch (Exception ex)
            { }
        }
        private void clear_form()
        {
            try
            {
                // The spinner selection is not reset here, so the previous location stays
                // selected.
                _ref_no = "";
                et_ward.Text = "";
                et_attendance.Text="";
                et_attendance_female.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";
                is_photo_found = false;
                img_view.Visibility = Android.Views.ViewStates.Gone;
            }
            catch (Exception ex) { }
        }

        private async void Set_LT_Meeting_Ins_Upd_Del(int Option)
        {
            try
            {
                // Checks run in this order: ward, male attendance, female attendance, latitude;
                // the first blank one shows a message and nothing is sent. Example: ward "12" with
                // male attendance blank stops at "Please enter male attendant."
                if (et_ward.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter ward.");
                    return;
                }
                if (et_attendance.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter male attendant.");
                    return;
                }
                if (et_attendance_female.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter female attendant.");
                    return;
                }
                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please take GPS location.");
                    return;
                }
                BO.LT_Meeting_BO cbo = new BO.LT_Meeting_BO();                
                // Blank on insert and the loaded record's ref no on update or delete.
                cbo._ref_no = _ref_no;
                cbo._cc = _me._cc.ToString();
                
                cbo._ward = et_ward.Text.Trim();
                cbo._att = et_attendance.Text.Trim();
                cbo._att_female = et_attendance_female.Text.Trim();
                cbo._lat = et_gps_latitude.Text.Trim();
                cbo._lng = et_gps_longitude.Text.Trim();
                cbo._uid = _me._uid;
                // The option is sent as text: "1" for insert, "2" for update, "3" for delete.
                cbo._op = Option.ToString();
                try
                {
                    // With nothing selected the position is -1, and that or any position outside
                    // the list throws; the catch turns either case into the location message.
                    cbo._lid = list_cust_loc[spinner_customer_location.SelectedItemPosition]._Code;
                }
                catch (Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select customer location.");
                    return;
                }
                // A photo is mandatory for insert and update; a delete goes without one.
                if(is_photo_found && img_view.Drawable is Android.Graphics.Drawables.BitmapDrawable)
                {
                    // A server photo still loading has no BitmapDrawable yet and counts as none.
                    Android.Graphics.Bitmap bm = ((Android.Graphics.Drawables.BitmapDrawable)img_view.Drawable).Bitmap;
                    // The bitmap is passed to ResizeImageAndroid with 300 and 450, and the
                    // returned bytes are sent as the image.
                    byte[] imageBytes = new MyCommon_BLL().ResizeImageAndroid(bm, 300f, 450f);
                    cbo._img_byte = imageBytes;
                }
                else if (Option != 3)
                {
                    new MyMessageForm().Information_Message(this, "Please take photo.");
                    return;
                }
                // The request object is fully built on the UI thread before the worker thread
                // starts, so the background code reads no views.
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                    {
                        try
                        {
                            BO.Result_BO rbo = new BO.Result_BO();
                            rbo = await new LT_WebService_Access().Set_LT_Meeting_Ins_Upd_Del(cbo);

                            // On success the screen returns to idle, which clears the form and
                            // _ref_no; on failure the form is kept so the user can correct it and
                            // send again.
                            if (rbo._Result == true)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception ex) { RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message)); }
                        // The dialog is dismissed after either outcome, including an exception.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch { }
        }
        private void Load_GPS_Info(BO.LT_Location_BO bo)
        {
            // The coordinates are copied as the strings the location object holds.
            et_gps_latitude.Text = bo._latitude;
            et_gps_longitude.Text = bo._longitude;
        }

        /// <summary>
        /// Every state change goes through here, so changing button sets also clears the form.
        /// </summary>
        private void Invisible_All_Button()
        {
            btn_new.Visibility = Android.Views.ViewStates.Gone;
            btn_undo.Visibility = Android.Views.ViewStates.Gone;
            btn_delete.Visibility = Android.Views.ViewStates.Gone;
            btn_send.Visibility = Android.Views.ViewStates.Gone;
            btn_edit.Visibility = Android.Views.ViewStates.Gone;
            clear_form();
        }
        private void Initialize_Button()
        {
            Invisible_All_Button();
            // Idle state: New and Edit are visible; Undo, Send and Delete are hidden.
            btn_new.Visibility = Android.Views.ViewStates.Visible;
            btn_edit.Visibility = Android.Views.ViewStates.Visible;
            clear_form();
        }
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            // New-entry state: only Undo and Send are visible, with no Edit or Delete.
            btn_undo.Visibility = Android.Views.ViewStates.Visible;
            btn_send.Visibility = Android.Views.ViewStates.Visible;
        }
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            // Editing state: Edit stays visible so another record can be searched, and Delete
            // appears alongside Undo and Send.
            btn_undo.Visibility = Android.Views.ViewStates.Visible;
            btn_edit.Visibility = Android.Views.ViewStates.Visible;
            btn_delete.Visibility = Android.Views.ViewStates.Visible;
            btn_send.Visibility = Android.Views.ViewStates.Visible;
        }
    }
}
