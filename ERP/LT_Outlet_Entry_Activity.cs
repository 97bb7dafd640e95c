/*
 * Lets the signed-in user create, change or delete an outlet record: name, email, mobile, GPS
 * position, dc and price values for kienyeji, broiler and two sasso kinds, several coded choices
 * and a photo. OnCreate finds the views, attaches the click handlers and loads the spinner lists,
 * in that order. New, Edit, Undo and a finished save switch between button modes that clear or
 * fill the form. Edit opens a search screen, and its result (request 1) fills the form; the map
 * screen (request 2) returns coordinates. Saving builds an LT_Outlet_BO with option 1, 2 or 3,
 * sends it on a background thread and reports back on the UI thread.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using FFImageLoading.Views;
using Newtonsoft.Json;
using BO;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Android.Content;

namespace ERP
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled here, so Android does not
    /// recreate the activity on rotation. Typed text, the photo flag and the current mode therefore
    /// survive without passing through OnCreate again.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Outlet_Entry_Activity : Activity
    {
        TextView tv_out_id;
        EditText et_Outlet_name, et_Outlet_email, et_Outlet_mobile;
        EditText et_dc_kienyeji, et_dc_broiler, et_dc_sasso, et_dc_sasso_2, et_price_kienyeji, et_price_broiler, et_price_sasso, et_price_sasso_2;
        EditText et_gps_latitude, et_gps_longitude;
        Button btn_loc;
        Spinner spinner_Outlet_location, spinner_outlet_type, spinner_freezer, spinner_sasso, spinner_broiler, spinner_kienyeji;
        Button btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// These lists turn a spinner position into a stored code when saving, and a stored code
        /// back into a position when filling the form. Each list must be in the same order as the
        /// items shown in its spinner.
        /// </summary>
        List<Master_BO> list_cust_loc, list_outlet_type, list_freezer, list_source;
        /// <summary>
        /// Read from the local database in FindViews. Its _uid, _cc and _login_date feed the save
        /// request and the search screen.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Holds the outlet returned by the search screen. Populate_Outlet_Info copies it into the
        /// form.
        /// </summary>
        BO.LT_Outlet_BO _cbo = new BO.LT_Outlet_BO();
        String _ref_no = "";
        /// <summary>
        /// Set from the search result's "option" extra.
        /// </summary>
        int _option;
        /// <summary>
        /// Only TakePhoto sets this to true. Send refuses to continue while it is false, and Clear
        /// Photo, clear_form, New mode and Populate_Outlet_Info reset it.
        /// </summary>
        bool is_photo_found = false;
        ImageViewAsync img_view;
        Button btn_take_photo, btn_clear_photo;

        /// <summary>
        /// The three setup calls depend on their order. HandleEvents attaches handlers to fields
        /// that FindViews assigns, and Initial_View fills spinners that FindViews has located.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The action bar is hidden because the layout draws its own header, with a title and
            // the user image set in FindViews.
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Outlet_Entry_Layout);

            FindViews();
            HandleEvents();
            Initial_View();
        }

        /// <summary>
        /// The whole body runs inside one try. If any lookup throws, the remaining fields stay null
        /// and Initialize_Button is skipped without any message.
        /// </summary>
        private void FindViews()
        {
            try
            {
                // _me is loaded first because its values are used later when saving and when
                // opening the search screen.
                _me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.txt_header_title).Text = "OUTLET ENTRY";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_login_user));

                tv_out_id = FindViewById<TextView>(Resource.Id.tv_out_id);
                et_Outlet_name = FindViewById<EditText>(Resource.Id.et_Outlet_name);
                et_Outlet_email = FindViewById<EditText>(Resource.Id.et_Outlet_email);
                et_Outlet_mobile = FindViewById<EditText>(Resource.Id.et_Outlet_mobile);
                et_dc_kienyeji = FindViewById<EditText>(Resource.Id.et_dc_kienyeji);
                et_dc_broiler = FindViewById<EditText>(Resource.Id.et_dc_broiler);
                et_dc_sasso = FindViewById<EditText>(Resource.Id.et_dc_sasso);
                et_dc_sasso_2 = FindViewById<EditText>(Resource.Id.et_dc_sasso_2);
                et_price_kienyeji = FindViewById<EditText>(Resource.Id.et_price_kienyeji);
                et_price_broiler = FindViewById<EditText>(Resource.Id.et_price_broiler);
                et_price_sasso = FindViewById<EditText>(Resource.Id.et_price_sasso);
                et_price_sasso_2 = FindViewById<EditText>(Resource.Id.et_price_sasso_2);
                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_gps_latitude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_gps_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_loc);
                spinner_Outlet_location = FindViewById<Spinner>(Resource.Id.spinner_Outlet_Location);
                spinner_outlet_type = FindViewById<Spinner>(Resource.Id.spinner_outlet_type);
                spinner_freezer = FindViewById<Spinner>(Resource.Id.spinner_freezer);
                spinner_sasso = FindViewById<Spinner>(Resource.Id.spinner_sasso);
                spinner_broiler = FindViewById<Spinner>(Resource.Id.spinner_broiler);
                spinner_kienyeji = FindViewById<Spinner>(Resource.Id.spinner_kienyeji);
                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

                img_view = FindViewById<ImageViewAsync>(Resource.Id.photodata);
                btn_take_photo = FindViewById<Button>(Resource.Id.btn_take_photo);
                btn_clear_photo = FindViewById<Button>(Resource.Id.btn_clear_photo);

                // Runs only after every view is found, because clear_form writes to all the edit
                // boxes and the image view. This puts the screen in its start mode, with only New
                // and Edit showing.
                Initialize_Button();

                // The header layout takes the first focus, so that no edit box holds focus when
                // the screen opens.
                FindViewById<RelativeLayout>(Resource.Id.LR_Header).RequestFocus();
            }
            catch (Exception) { }
        }

        private void HandleEvents()
        {
            try
            {
                // Each button gets a single handler here. If any button field were null, the
                // exception would be swallowed and the later buttons would get no handler.
                btn_new.Click += Btn_new_Click;
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_undo.Click += Btn_Undo_Click;
                btn_loc.Click += Btn_Loc_Click;
                btn_take_photo.Click += btn_Take_Photo_Click;
                btn_clear_photo.Click += Btn_Clear_Photo_Click;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The location spinner is filled by LT_Load_Sales_Location and the freezer spinner by
        /// Load_YES_NO, not from the lists read just above. Saving and populating assume both sides
        /// produce the same order.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                list_cust_loc = new TempDatabase_Update().Get_SalesLocation_List();
                list_outlet_type = new TempDatabase_Update().Get_Outlet_Type_List();
                list_freezer = new TempDatabase_Update().Get_YES_NO_List();
                // One source list backs three spinners (sasso, broiler and kienyeji), so a single
                // code table serves all three.
                list_source = new TempDatabase_Update().Get_Source_Type_List();

                new LT_Load_Spinner().LT_Load_Sales_Location(this, spinner_Outlet_location);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_outlet_type, list_outlet_type);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_sasso, list_source);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_broiler, list_source);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_kienyeji, list_source);
                new LT_Load_Spinner().Load_YES_NO(this, spinner_freezer);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Entering New mode needs location service, because the new outlet's coordinates are
        /// fetched right away. When the service is off, only a message is shown and the form and
        /// mode stay as they were.
        /// </summary>
        private async void Btn_new_Click(Object sender, EventArgs e)
        {
            try
            {
                GoogleMap_Utility google_map = new GoogleMap_Utility();

                if (!google_map.Is_Location_Service_ON(this))
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }

                // Hides every button except Undo and Send and clears the form through
                // Invisible_All_Button. It also resets the photo flag and hides the image.
                Initialize_For_Button_New();

                // get location for first time to show in ui
                if (et_gps_latitude.Text.Trim() == "")
                {
                    // The form has just been cleared, so the latitude box is empty and this block
                    // fetches a fresh position. A progress dialog is shown while it waits.
                    MyCommon_BLL MyCommon = new MyCommon_BLL();
                    ProgressDialog prodialog = MyCommon.Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The fetch runs off the UI thread. Code after the await may resume on
                        // another thread, so every view change goes through RunOnUiThread.
                        new Thread(async () =>
                        {
                            try
                            {
                                BO.LT_Location_BO bo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                // Only the longitude is checked for null. A result with a latitude
                                // but a null longitude is treated the same as no location.
                                if (bo != null && bo._longitude != null)
                                {
                                    this.RunOnUiThread(() => { Load_GPS_Info(bo); });
                                }
                                else
                                {
                                    this.RunOnUiThread(() =>
                                    {
                                        MyMessageForm msg = new MyMessageForm();
                                        msg.Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        try
                                        {
                                            // Opens the device's location settings as a new task,
                                            // so the user can raise the accuracy mode. If the
                                            // settings screen can't be opened, the user is left
                                            // with the message alone.
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            StartActivity(intent);
                                        }
                                        catch (Exception) { }
                                    });
                                }
                            }
                            catch (Exception) { }
                            // This sits after the inner try/catch, so the dialog closes whether
                            // the fetch succeeded, found nothing or threw.
                            prodialog.Dismiss();
                        }).Start();
                    }
                    catch { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the map on the entered position, or on the current one when none is entered;
        /// request 2 brings the chosen "lat" and "lng" back.
        /// </summary>
        private async void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }
                // Only the latitude box decides between the two paths. For example, boxes holding
                // "-1.28" and "36.82" are passed through as they are, with no fetch. A filled
                // latitude with an empty longitude sends "" as lng.
                BO.LT_Location_BO lbo = et_gps_latitude.Text.Trim() == "" ? await new GoogleMap_Utility().Get_Latitude_Longitude() : new BO.LT_Location_BO { _latitude = et_gps_latitude.Text.Trim(), _longitude = et_gps_longitude.Text.Trim() };
                if (lbo == null)
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    return;
                }
                // The outlet name reaches the map screen inside an LT_User_BO, in its _nm field,
                // serialized to JSON under the "LT_User_BO" key.
                BO.LT_User_BO me = new BO.LT_User_BO();
                me._nm = et_Outlet_name.Text;
                Intent intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(me));
                intent.PutExtra("lat", lbo._latitude);
                intent.PutExtra("lng", lbo._longitude);
                StartActivityForResult(intent, 2);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the outlet search for the current user, with option 3. The same login date is used
        /// for both the from and to dates. The picked outlet comes back through OnActivityResult
        /// under request 1.
        /// </summary>
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                BO.LT_User_BO me = new BO.LT_User_BO();
                me._id = _me._uid;

                Intent intent = new Intent(this, typeof(LT_Outlet_Search_Activity));
                intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(me));
                intent.PutExtra("option", 3);
                intent.PutExtra("fr_date", _me._login_date);
                intent.PutExtra("to_date", _me._login_date);
                StartActivityForResult(intent, 1);
            }
            catch (Exception) { }
        }

        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            // Returns to the start mode: only New and Edit show, the form is cleared and the photo
            // flag is reset.
            Initialize_Button();
        }

        /// <summary>
        /// Request 1 loads a chosen outlet for editing, and request 2 takes coordinates from the
        /// map. A cancelled result, or any other request code, leaves the screen unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // Switches to edit mode before filling the form. Populate_Outlet_Info clears
                    // the form first and then writes _cbo's values, so the order of these calls
                    // decides what ends up on screen.
                    Initialize_For_Edit();
                    _option = data.GetIntExtra("option", 0);
                    // If data is null or the JSON is missing, the exception here is caught below
                    // and the form stays in its cleared edit mode.
                    _cbo = JsonConvert.DeserializeObject<BO.LT_Outlet_BO>(data.GetStringExtra("LT_Outlet_BO"));
                    Populate_Outlet_Info();
                }

                if (requestCode == 2 && resultCode == Result.Ok)
                {
                    // Only the two coordinate boxes are overwritten. Every other field keeps what
                    // the user already entered.
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each loop selects the first entry whose _Code equals the stored id. When nothing
        /// matches, the spinner keeps its earlier selection, because clear_form does not reset
        /// spinners. If a stored id is null, Equals throws and the outer catch skips the remaining
        /// spinners and the photo.
        /// </summary>
        private void Populate_Outlet_Info()
        {
            try
            {
                clear_form();

                tv_out_id.Text = _cbo._out_id;
                et_Outlet_name.Text = _cbo._out_nm;
                et_Outlet_email.Text = _cbo._email;
                et_Outlet_mobile.Text = _cbo._mob;
                et_gps_latitude.Text = _cbo._lat;
                et_gps_longitude.Text = _cbo._lng;

                et_dc_kienyeji.Text = _cbo._dc_ken;
                et_dc_sasso.Text = _cbo._dc_sas;
                et_dc_sasso_2.Text = _cbo._dc_sas_2;
                et_dc_broiler.Text = _cbo._dc_bro;

                et_price_kienyeji.Text = _cbo._pr_ken;
                et_price_broiler.Text = _cbo._pr_bro;
                et_price_sasso.Text = _cbo._pr_sas;
                et_price_sasso_2.Text = _cbo._pr_sas_2;

                // Example: if _cbo._lid equals list_cust_loc[2]._Code, position 2 is selected and
                // the loop stops there.
                for (int i = 0; i < list_cust_loc.Count; i++)
                {
                    if (_cbo._lid.Equals(list_cust_loc[i]._Code))
                    {
                        spinner_Outlet_location.SetSelection(i);
                        break;
                    }
                }

                for (int i = 0; i < list_outlet_type.Count; i++)
                {
                    if (_cbo._out_typeid.Equals(list_outlet_type[i]._Code))
                    {
                        spinner_outlet_type.SetSelection(i);
                        break;
                    }
                }

                for (int i = 0; i < list_freezer.Count; i++)
                {
                    if (_cbo._frez_id.Equals(list_freezer[i]._Code))
                    {
                        spinner_freezer.SetSelection(i);
                        break;
                    }
                }

                for (int i = 0; i < list_source.Count; i++)
                {
                    if (_cbo._source_sasso_id.Equals(list_source[i]._Code))
                    {
                        spinner_sasso.SetSelection(i);
                        break;
                    }
                }

                for (int i = 0; i < list_source.Count; i++)
                {
                    if (_cbo._source_broiler_id.Equals(list_source[i]._Code))
                    {
                        spinner_broiler.SetSelection(i);
                        break;
                    }
                }

                for (int i = 0; i < list_source.Count; i++)
                {
                    if (_cbo._source_kienyeji_id.Equals(list_source[i]._Code))
                    {
                        spinner_kienyeji.SetSelection(i);
                        break;
                    }
                }

                // The server image is only displayed, and is_photo_found stays false. To send
                // after editing, the user must take a new camera photo; only that photo is
                // uploaded.
                String outlet_img_url = new MyCommon_BLL().Get_Outlet_Image_URL(_cbo._out_id);
                img_view.Visibility = Android.Views.ViewStates.Gone;
                is_photo_found = false;
                if (new MyCommon_BLL().Is_URL_Exists(outlet_img_url))
                {
                    img_view.Visibility = Android.Views.ViewStates.Visible;
                    new ImageHelper().Set_Image_FromUrl_Async(outlet_img_url, img_view);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Spinners are not touched here, so they keep their last selection. Resetting
        /// is_photo_found makes Send ask for a new photo.
        /// </summary>
        private void clear_form()
        {
            try
            {
                tv_out_id.Text = "";
                et_Outlet_name.Text = "";
                et_Outlet_email.Text = "";
                et_Outlet_mobile.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";

                et_dc_kienyeji.Text = "";
                et_dc_sasso.Text = "";
                et_dc_sasso_2.Text = "";
                et_dc_broiler.Text = "";

                et_price_kienyeji.Text = "";
                et_price_broiler.Text = "";
                et_price_sasso.Text = "";
                et_price_sasso_2.Text = "";

                is_photo_found = false;
                img_view.Visibility = Android.Views.ViewStates.Gone;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Option 1 is insert, 2 is update and 3 is delete. The checks run in this order: name,
        /// then photo capture, then each spinner code. The first check that fails shows its message
        /// and returns before anything is sent.
        /// </summary>
        private async void Set_LT_Outlet_Ins_Upd_Del(int Option)
        {
            try
            {
                // Delete also goes through this check, so an outlet cannot be deleted while the
                // name box is empty.
                if (et_Outlet_name.Text.Trim() == "")
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please enter Outlet name.");
                    return;
                }
                BO.LT_Outlet_BO cbo = new BO.LT_Outlet_BO();

                cbo._out_id = tv_out_id.Text.Trim();
                // Appending "" turns _cc into a string, and a null value becomes "".
                cbo._cc = _me._cc + "";
                cbo._out_nm = et_Outlet_name.Text.Trim();
                cbo._email = et_Outlet_email.Text.Trim();
                cbo._mob = et_Outlet_mobile.Text.Trim();
                cbo._lat = et_gps_latitude.Text.Trim();
                cbo._lng = et_gps_longitude.Text.Trim();
                cbo._dc_ken = et_dc_kienyeji.Text.Trim();
                cbo._dc_bro = et_dc_broiler.Text.Trim();
                cbo._dc_sas = et_dc_sasso.Text.Trim();
                cbo._dc_sas_2 = et_dc_sasso_2.Text.Trim();

                cbo._pr_ken = et_price_kienyeji.Text.Trim();
                cbo._pr_bro = et_price_broiler.Text.Trim();
                cbo._pr_sas = et_price_sasso.Text.Trim();
                cbo._pr_sas_2 = et_price_sasso_2.Text.Trim();
                cbo._uid = _me._uid;
                // The option is sent as text; for example, a delete sends "3".
                cbo._op = Option + "";

                // photo
                if (is_photo_found)
                {
                    // The cast holds because TakePhoto put the image in place with SetImageBitmap.
                    // The bytes sent are the ones returned by ResizeImageAndroid for 300 and 450.
                    Android.Graphics.Bitmap bitmap = ((Android.Graphics.Drawables.BitmapDrawable)img_view.Drawable).Bitmap;
                    System.IO.MemoryStream myMemoryStream = new System.IO.MemoryStream();
                    bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, myMemoryStream);
                    var bitmapData = myMemoryStream.ToArray();
                    byte[] imageBytes = new MyCommon_BLL().ResizeImageAndroid(bitmap, 300, 450);
                    cbo._img_byte = imageBytes;
                }

                try
                {
                    // When nothing is selected, SelectedItemPosition is -1. The list indexer then
                    // throws, and the catch turns that into a prompt. A position past the end of
                    // the list ends the same way, and the other spinner reads below work the same.
                    cbo._lid = list_cust_loc[spinner_Outlet_location.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select Outlet location.");
                    return;
                }

                try
                {
                    cbo._out_typeid = list_outlet_type[spinner_outlet_type.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select Outlet type.");
                    return;
                }

                try
                {
                    cbo._source_sasso_id = list_source[spinner_sasso.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select sasso type.");
                    return;
                }

                try
                {
                    cbo._source_broiler_id = list_source[spinner_broiler.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select broiler type.");
                    return;
                }

                try
                {
                    cbo._source_kienyeji_id = list_source[spinner_kienyeji.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select Kienyji type.");
                    return;
                }

                try
                {
                    cbo._frez_id = list_freezer[spinner_freezer.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please select freezer.");
                    return;
                }

                // The request object is fully built on the UI thread before the worker starts. The
                // worker only captures cbo, and does not read any views.
                MyCommon_BLL MyCommon = new MyCommon_BLL();
                ProgressDialog prodialog = MyCommon.Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(async () =>
                    {
                        try
                        {
                            BO.Result_BO rbo = new BO.Result_BO();
                            rbo = await new LT_WebService_Access().Set_LT_Outlet_Ins_Upd_Del(cbo);

                            // After success the screen returns to the start mode with a cleared
                            // form. After a refusal the form is left as it is, so the user can
                            // correct it and send again.
                            if (rbo._Result)
                            {
                                this.RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                this.RunOnUiThread(() => { new MyMessageForm().Information_Message(this, rbo._Message); });
                            }
                        }
                        catch (Exception ex) { this.RunOnUiThread(() => { new MyMessageForm().Failure_Message(this, ex.Message); }); }
                        // Closes the "Sending..." dialog after either outcome, because it sits
                        // outside the try/catch.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Before the confirmation dialog opens, a latitude and a camera photo are both required.
        /// The longitude is not checked here.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                if (et_gps_latitude.Text.Trim() == "")
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please add GPS location for Outlet from GPS button.");
                    return;
                }

                if (is_photo_found == false)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please add outlet photo.");
                    return;
                }

                AlertDialog.Builder alerts = new AlertDialog.Builder(this);
                View view = base.LayoutInflater.Inflate(Resource.Layout.LT_Info_Message_Layout, null);

                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_header_title = view.FindViewById<TextView>(Resource.Id.txt_header_title);
                TextView tv_info_message = view.FindViewById<TextView>(Resource.Id.textViewMessage);

                tv_header_title.Text = "Info";
                tv_info_message.Text = "Do you want to save ?";

                alerts.SetView(view);
                AlertDialog ad = alerts.Create();
                ad.Show();

                btn_yes.Click += delegate
                {
                    // Disabling Yes before closing the dialog stops a quick second tap from
                    // starting another send from the same dialog.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // A new entry has an empty id label, so it is sent as 1. An outlet loaded from
                    // search shows its _out_id, so it is sent as 2. This test uses the text
                    // untrimmed, while the request itself trims the id.
                    Set_LT_Outlet_Ins_Upd_Del(tv_out_id.Text == "" ? 1 : 2); //InsUpd
                };

                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Delete needs an internet connection before asking for confirmation. The delete button
        /// only shows in edit mode, so tv_out_id holds the loaded outlet's id.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new MyCommon_BLL().isInternetAviable(this))
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }

                AlertDialog.Builder alerts = new AlertDialog.Builder(this);
                View view = base.LayoutInflater.Inflate(Resource.Layout.LT_Info_Message_Layout, null);

                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_header_title = view.FindViewById<TextView>(Resource.Id.txt_header_title);
                TextView tv_info_message = view.FindViewById<TextView>(Resource.Id.textViewMessage);

                tv_header_title.Text = "Delete Info";
                tv_info_message.Text = "Do you want to delete ?";

                alerts.SetView(view);
                AlertDialog ad = alerts.Create();
                ad.Show();

                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // Delete uses the same build and validation as save. The name and every
                    // spinner selection must be valid even for a delete, while the photo is added
                    // only when one was taken.
                    Set_LT_Outlet_Ins_Upd_Del(3);
                };

                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
        }

        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // When camera permission is missing, the request is made and this tap ends there;
                    // the next tap takes the photo once the user has answered.
                    if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                        return;
                    }
                }
                catch (Exception) { }
                // Reached only when camera permission is already granted, or when the permission
                // check itself threw.
                TakePhoto();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The old bitmap stays inside the view but is no longer read, because saving only reads
        /// the image while is_photo_found is true.
        /// </summary>
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                img_view.Visibility = Android.Views.ViewStates.Gone;
                is_photo_found = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// If the camera is cancelled, the file is null and nothing changes. Otherwise the saved
        /// file is read back and decoded into a bitmap for the image view. The photo flag becomes
        /// true only after the image is set, so an earlier failure keeps the previous state and
        /// shows its message.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Full,
                    CompressionQuality = 100,
                    Name = "my_meter.jpg",
                    Directory = "sample"
                });
                if (file == null)
                {
                    return;
                }
                byte[] imagenbyte = File.ReadAllBytes(file.Path);
                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imagenbyte, 0, imagenbyte.Length);

                try
                {
                    img_view.Visibility = Android.Views.ViewStates.Visible;
                    // Removing the old drawable and its drawing cache first means the view shows
                    // only the new bitmap. A failure in this block does not stop the bitmap from
                    // being set.
                    img_view.SetImageDrawable(null);
                    img_view.DestroyDrawingCache();
                }
                catch (Exception) { }
                img_view.SetImageBitmap(bitmap);
                is_photo_found = true;
            }
            catch (Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }
        }

        #region Screen control function

        /// <summary>
        /// Called through RunOnUiThread from the New flow, with a result whose longitude is not
        /// null.
        /// </summary>
        private void Load_GPS_Info(BO.LT_Location_BO bo)
        {
            et_gps_latitude.Text = bo._latitude;
            et_gps_longitude.Text = bo._longitude;
        }

        /// <summary>
        /// Every mode method begins here. That way the mode shows exactly the buttons it turns on,
        /// and starts from a cleared form.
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

        /// <summary>
        /// The start mode: only New and Edit show. clear_form runs again after the one inside
        /// Invisible_All_Button.
        /// </summary>
        private void Initialize_Button()
        {
            Invisible_All_Button();
            btn_new.Visibility = Android.Views.ViewStates.Visible;
            btn_edit.Visibility = Android.Views.ViewStates.Visible;
            clear_form();
        }

        /// <summary>
        /// New mode: only Undo and Send show. The photo flag and the image are reset in case
        /// clear_form stopped early.
        /// </summary>
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = Android.Views.ViewStates.Visible;
            btn_send.Visibility = Android.Views.ViewStates.Visible;

            is_photo_found = false;
            img_view.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Edit mode: Edit stays visible so another outlet can be picked, and Delete and Send act
        /// on the loaded one. This method does not clear the form itself beyond what
        /// Invisible_All_Button does.
        /// </summary>
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = Android.Views.ViewStates.Visible;
            btn_edit.Visibility = Android.Views.ViewStates.Visible;
            btn_delete.Visibility = Android.Views.ViewStates.Visible;
            btn_send.Visibility = Android.Views.ViewStates.Visible;
        }

        #endregion //Screen control function

    }
}
