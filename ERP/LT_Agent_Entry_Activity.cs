/*
 * Drives a form for creating, editing and deleting an agent record with contact details, GPS
 * coordinates, three list choices and a photo, and sends it to a web service. OnCreate binds the
 * views, wires the buttons and loads the lists. Small helpers then switch the button set between
 * an idle state, a new-entry state and an edit state, and each switch wipes the form. Edit fetches
 * a record through a search screen, and the GPS button gets coordinates back from a map screen,
 * both through OnActivityResult. Send and Delete confirm in a dialog, then
 * Set_LT_Agent_Ins_Upd_Del validates the form, builds the record and posts it on a background
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Runtime.Serialization.Json;
using AndroidX.Core.Content;


using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using BO;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Graphics.Pdf;
using Plugin.Media;
using FFImageLoading.Views;
using Plugin.Media.Abstractions;
using AndroidX.Core.App;

namespace ERP
{
    /// <summary>
    /// Because orientation and screen-size changes are declared as handled, rotating the device
    /// does not recreate the activity. The form contents, _ref_no, is_photo_found and the shown
    /// photo therefore survive a rotation instead of being reset by OnCreate.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Agent_Entry_Activity : Activity
    {
        #region "Variable Declaration"
        /// <summary>
        /// Free-text inputs of the record; clear_form empties every one of them and
        /// Populate_Agent_Info refills them from _mbo. The two GPS boxes hold the coordinates as
        /// the strings that the location lookup or the map screen returned.
        /// </summary>
        EditText et_shop_name, et_agent_name
                , et_contact1, et_contact2
                , et_source, et_email
                , et_gps_latitude, et_gps_longitude;

        /// <summary>
        /// Opens the map screen with request code 2, first fetching the current position when no
        /// latitude is filled in.
        /// </summary>
        Button
                 btn_loc;
        /// <summary>
        /// The selected position of each spinner is mapped to a code by indexing list_cust_loc,
        /// list_type or list_product_type.
        /// </summary>
        Spinner spinner_customer_location
                , spinner_type, spinner_product;

        /// <summary>
        /// Which of these are visible marks the screen state: New and Edit when idle, Undo and Send
        /// for a new entry, and Undo, Edit, Delete and Send while editing.
        /// </summary>
        Button btn_new, btn_edit, btn_send
                , btn_delete, btn_undo;


        /// <summary>
        /// Master lists whose order must match the spinner items. When saving, a spinner's
        /// SelectedItemPosition is used as an index into these lists; when loading, a list index is
        /// passed to SetSelection.
        /// </summary>
        List<Master_BO> list_cust_loc;
        List<Master_BO> list_type;
        List<Master_BO> list_product_type;

        /// <summary>
        /// Logged-in user read from the local database and replaced in FindViews; its _uid and _cc
        /// go into every saved record, and its _login_date bounds the agent search.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Record returned by the agent search; only Populate_Agent_Info reads it.
        /// </summary>
        LT_Agent_BO _mbo = new LT_Agent_BO();

        /// <summary>
        /// Key of the record being edited. An empty string means the form holds a new record, so
        /// Send chooses option 1; any other value makes it choose option 2.
        /// </summary>
        string _ref_no = "";
        int _option;
        /// <summary>
        /// Set when img_view holds a taken photo or when a server photo URL was found; saving reads
        /// the photo only while this is true.
        /// </summary>
        bool is_photo_found;

        /// <summary>
        /// Hidden until a photo is taken, or found for a loaded record; Clear Photo and clear_form
        /// only hide it and leave the old image inside.
        /// </summary>
        ImageViewAsync img_view;
        /// <summary>
        /// Take Photo asks for camera permission first; Clear Photo hides the current image.
        /// </summary>
        Button btn_take_photo, btn_clear_photo;
        #endregion


        /// <summary>
        /// Order matters: FindViews fills the fields that HandleEvents and Initial_View use, so
        /// running either of them first would touch null views.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Agent_Entry_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        #region "Layout Design"
        void FindViews()
        {
            try
            {
                // The user record is read before the views so that later steps such as the search
                // and the save can use _uid, _cc and _login_date.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.toolbar_title).Text = "AGENT ENTRY";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.logo));
                et_shop_name = FindViewById<EditText>(Resource.Id.et_shop_name);
                et_agent_name = FindViewById<EditText>(Resource.Id.et_agent_name);
                et_contact1 = FindViewById<EditText>(Resource.Id.et_contact1);
                et_contact2 = FindViewById<EditText>(Resource.Id.et_contact2);
                et_email = FindViewById<EditText>(Resource.Id.et_email);
                et_source = FindViewById<EditText>(Resource.Id.et_source);


                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_gps_latitude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_gps_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_loc);

                spinner_customer_location = FindViewById<Spinner>(Resource.Id.spinner_customer_location);
                spinner_type = FindViewById<Spinner>(Resource.Id.spinner_type);
                spinner_product = FindViewById<Spinner>(Resource.Id.spinner_product);
                

                img_view = FindViewById<ImageViewAsync>(Resource.Id.img_photo);
                btn_take_photo = FindViewById<Button>(Resource.Id.btn_take_photo);
                btn_clear_photo = FindViewById<Button>(Resource.Id.btn_clear_photo);



                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

                // Runs last because it touches every button, and clear_form touches every input
                // and img_view; it leaves the screen idle with New and Edit shown.
                Initialize_Button();
                FindViewById<RelativeLayout>(Resource.Id.relative).RequestFocus();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Each handler is attached once here; calling this method again would attach them twice
        /// and run every click twice.
        /// </summary>
        void HandleEvents()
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
            catch (Exception ex)
            {
            }
        }

        void Initial_View()
        {
            try
            {
                // Each list comes from the temporary local database. If one lookup throws, the
                // lists after it stay null, and the matching step of the save then reports the
                // selection as missing.
                list_cust_loc = new TempDatabase_Update().Get_SalesLocation_List();
                list_type = new TempDatabase_Update().Get_Agent_Type_List();
                list_product_type = new TempDatabase_Update().Get_Agent_Product_Type_List();

                // The customer-location spinner is filled by its own loader rather than from
                // list_cust_loc. Saving and loading pick the right code only if that loader lists
                // the same locations in the same order as Get_SalesLocation_List.
                new LT_Load_Spinner().LT_Load_Sales_Location(this, spinner_customer_location);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_type, list_type);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_product, list_product_type);
            }
            catch (Exception ex)
            {
            }
        }

        void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Check Camera permission"
                try
                {
                    // If permission is missing, the request is made and this tap ends there; the
                    // next tap takes the photo once the user has answered. The request code 1 is not
                    // handled in a permission callback here.
                    if (ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, Android.Manifest.Permission.Camera) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                        return;
                    }
                }
                catch (Exception ex)
                {
                }
                #endregion


                // TakePhoto is async void, so this handler returns as soon as the capture starts;
                // TakePhoto reports its own errors.
                TakePhoto();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The image is only hidden. With is_photo_found false the save ignores it, so an insert or
        /// update asks for a new photo while a delete still goes through.
        /// </summary>
        void Btn_Clear_Photo_Click(object sender, EventArgs e)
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
        /// Send needs a latitude before it asks for confirmation; the save repeats that check along
        /// with the others.
        /// </summary>
        void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked before the dialog is shown, so the dialog always has its buttons wired.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please add GPS location for customer from GPS button.");
                    return;
                }
                #region "Alert Dialog"
                var builder = new Android.App.AlertDialog.Builder(this);
                // The yes/no layout is inflated anew on each tap, so every dialog gets its own
                // buttons and handlers.
                var dialogView = LayoutInflater.Inflate(Resource.Layout.LT_Common_YesNo_Layout, null);
                var btn_yes = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                var btn_no = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                var tv_tag = dialogView.FindViewById<TextView>(Resource.Id.toolbar_title);
                var tv_msg = dialogView.FindViewById<TextView>(Resource.Id.txt_dialog);
                tv_tag.Text = "Info";
                tv_msg.Text = "Do you want to save ?";


                builder.SetView(dialogView);
                var ad = builder.Create();
                ad.Show();
                #endregion

                // Disabling the yes button before dismissing keeps a fast double tap from starting
                // two saves. An empty _ref_no means the form was not loaded from a search, so
                // option 1 is used; a loaded record gives option 2.
                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    if (_ref_no == "")
                        Set_LT_Agent_Ins_Upd_Del(1);
                    else
                        Set_LT_Agent_Ins_Upd_Del(2);
                };

                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Delete is shown only in the edit state, after a record has been loaded. Option 3 passes
        /// through the same validation as a save, so the name, contact, GPS and list fields must
        /// still be filled; only the photo is optional.
        /// </summary>
        void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Alert Dialog"
                var builder = new Android.App.AlertDialog.Builder(this);
                var dialogView = LayoutInflater.Inflate(Resource.Layout.LT_Common_YesNo_Layout, null);
                var btn_yes = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                var btn_no = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                var tv_tag = dialogView.FindViewById<TextView>(Resource.Id.toolbar_title);
                var tv_msg = dialogView.FindViewById<TextView>(Resource.Id.txt_dialog);
                tv_tag.Text = "Delete Info";
                tv_msg.Text = "Do you want to delete ?";


                builder.SetView(dialogView);
                var ad = builder.Create();
                ad.Show();
                #endregion


                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    Set_LT_Agent_Ins_Upd_Del(3);
                };

                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the agent search with request code 1. It passes the user id in an LT_User_BO,
        /// option 3, and the login date as both fr_date and to_date; the chosen record comes back
        /// through OnActivityResult.
        /// </summary>
        void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Agent Search"
                try
                {
                    LT_User_BO bo = new LT_User_BO();
                    bo._id = _me._uid;
                    Intent intent = new Intent(this, typeof(LT_Agent_Search_Activity));
                    intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(bo));
                    intent.PutExtra("option", 3);
                    intent.PutExtra("fr_date", _me._login_date);
                    intent.PutExtra("to_date", _me._login_date);
                    StartActivityForResult(intent, 1);
                }
                catch (Exception ex) { }
                #endregion
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Needs the location service on. With an empty latitude box it fetches the current
        /// position and opens the map there; otherwise it opens the map at the coordinates already
        /// in the form. Either way, the map returns its pick through request code 2.
        /// </summary>
        void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }

                if (et_gps_latitude.Text.Trim()=="")
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The thread delegate is async, so the thread ends at the first await and
                        // the rest continues off the UI thread; that is why every view access goes
                        // through RunOnUiThread.
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                LT_Location_BO bo = new LT_Location_BO();
                                bo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                RunOnUiThread(delegate
                                {
                                    // A null result or a null longitude counts as no fix. The user
                                    // is then told, and the system location settings screen is
                                    // opened with NewTask set on the intent.
                                    if (bo != null && bo._longitude != null)
                                    {
                                        LT_User_BO cbo = new LT_User_BO();
                                        cbo._nm = et_shop_name.Text;
                                        Intent intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                                        intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(cbo));
                                        // The box was empty when this branch was chosen, so the
                                        // fetched values are used unless a latitude was typed
                                        // while the lookup ran.
                                        intent.PutExtra("lat", et_gps_latitude.Text.Trim()== "" ? bo._latitude:et_gps_latitude.Text.Trim());
                                        intent.PutExtra("lng", et_gps_longitude.Text.Trim() == "" ? bo._longitude : et_gps_longitude.Text.Trim());
                                        StartActivityForResult(intent, 2);
                                    }
                                    else
                                    {
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        #region "Location Service Setting"
                                        try
                                        {
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            this.StartActivity(intent);
                                        }
                                        catch (Exception zx) { }
                                        #endregion
                                    }
                                });
                            }
                            catch { }
                            // Called from this thread, RunOnUiThread only queues its delegate, so
                            // the progress dialog may close before the map screen or the message
                            // appears.
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { }
                }
               else
                {
                    LT_User_BO bo = new LT_User_BO();
                    bo._nm = et_shop_name.Text;
                    Intent intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                    intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(bo));
                    intent.PutExtra("lat", et_gps_latitude.Text.Trim());
                    intent.PutExtra("lng", et_gps_longitude.Text.Trim());
                    StartActivityForResult(intent, 2);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns to the idle state; the form is cleared and _ref_no reset, so an unsaved entry or
        /// a loaded record is dropped.
        /// </summary>
        void Btn_Undo_Click(object sender, EventArgs e)
        {
            Initialize_Button();
        }

        /// <summary>
        /// Needs the location service on. Initialize_For_Button_New clears the form through
        /// Invisible_All_Button, so the latitude box is empty afterwards and a fresh position is
        /// fetched for the new record.
        /// </summary>
        async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }

                Initialize_For_Button_New();
                
                if (et_gps_latitude.Text.Trim() == "")
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                LT_Location_BO bo = new LT_Location_BO();
                                bo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                RunOnUiThread(delegate
                                {
                                    // Same no-fix rule as the GPS button: a null result or
                                    // longitude shows the message and opens the location settings.
                                    if (bo != null && bo._longitude != null)
                                    {
                                        Load_GPS_Info(bo);                                       
                                    }
                                    else
                                    {
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        #region "Location Service Setting"
                                        try
                                        {
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            this.StartActivity(intent);
                                        }
                                        catch (Exception zx) { }
                                        #endregion
                                    }
                                });
                            }
                            catch (Exception ax)
                            {
                            }
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { }
                }               
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Request code 1 comes from the agent search and code 2 from the map screen; a result
        /// other than Ok changes nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // Initialize_For_Edit clears the form, so it must run before
                    // Populate_Agent_Info; the other way round would wipe the record just loaded.
                    Initialize_For_Edit();
                    _option = data.GetIntExtra("option", 0);
                    _mbo = JsonConvert.DeserializeObject<LT_Agent_BO>(data.GetStringExtra("LT_Agent_BO"));
                    Populate_Agent_Info();
                }

                if (requestCode == 2 && resultCode == Result.Ok)
                {
                    // The map returns its point as strings in the lat and lng extras, which
                    // overwrite any coordinates already in the form.
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Captures a full-size photo through the media plugin and shows it. A null file leaves the
        /// view and is_photo_found unchanged; otherwise the saved file is read back and decoded
        /// into a Bitmap. Errors are shown as a failure message.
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

                if (file == null)
                    return;
                byte[] imageAsBytes = System.IO.File.ReadAllBytes(file.Path);
                Bitmap newPhoto = BitmapFactory.DecodeByteArray(imageAsBytes, 0, imageAsBytes.Length);

                try
                {
                    // The previous drawable is dropped before the new bitmap is set; a failure
                    // here is ignored, so the new photo is still shown.
                    img_view.Visibility = ViewStates.Visible;
                    img_view.SetImageDrawable(null);
                    img_view.DestroyDrawingCache();
                }
                catch (Exception ex1)
                {
                }

                img_view.SetImageBitmap(newPhoto);
                is_photo_found = true;
            }
            catch (Exception ex)
            {
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
        }

        /// <summary>
        /// Fills the form from _mbo after clearing it. Each spinner is set to the first list entry
        /// whose _Code equals the stored id; with no match, or with a null id, the spinner keeps
        /// its current item.
        /// </summary>
        void Populate_Agent_Info()
        {
            try
            {
                clear_form();

                _ref_no = _mbo._ref_no;
                et_shop_name.Text = _mbo._shop_name;
                et_agent_name.Text = _mbo._agent_name;
                et_contact1.Text = _mbo._contact1;
                et_contact2.Text = _mbo._contact2;
                et_gps_latitude.Text = _mbo._lat;
                et_gps_longitude.Text = _mbo._lng;
                et_email.Text = _mbo._email;
                et_source.Text = _mbo._product_source;

                #region "Set Customer Location"
                try
                {
                    for (int i = 0; i < list_cust_loc.Count; i++)
                    {
                        if (_mbo._lid.Equals(list_cust_loc[i]._Code))
                        {
                            spinner_customer_location.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                #endregion


                #region "Set Customer Location"
                try
                {
                    for (int i = 0; i < list_cust_loc.Count; i++)
                    {
                        if (_mbo._lid.Equals(list_cust_loc[i]._Code))
                        {
                            spinner_customer_location.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                #endregion


                #region "Agent Type"
                try
                {
                    for (int i = 0; i < list_type.Count; i++)
                    {
                        if (_mbo._agent_type_id.Equals(list_type[i]._Code))
                        {
                            spinner_type.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                #endregion


                #region "Product Type"
                try
                {
                    for (int i = 0; i < list_product_type.Count; i++)
                    {
                        if (_mbo._agent_product_type_id.Equals(list_product_type[i]._Code))
                        {
                            spinner_product.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                #endregion


                #region "Load Photo"
                // The view starts hidden with no photo. It is shown and loaded asynchronously only
                // if the URL built from _ref_no exists, and is_photo_found is set at once rather
                // than when loading ends.
                string url = new MyCommon_BLL().Get_Agent_Image_URL(_mbo._ref_no);
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;
                if (new MyCommon_BLL().Is_URL_Exists(url))
                {
                    is_photo_found = true;
                    img_view.Visibility = ViewStates.Visible;
                    new ImageHelper().Set_Image_FromUrl_Async(url, img_view);
                }
                #endregion
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resets _ref_no, every text box and the photo state; spinner selections are left as they
        /// were.
        /// </summary>
        void clear_form()
        {
            try
            {
                _ref_no = "";
                et_shop_name.Text = "";
                et_agent_name.Text = "";
                et_contact1.Text = "";
                et_contact2.Text = "";
                et_email.Text = "";
                et_source.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";
                is_photo_found = false;
                img_view.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Validates the form, builds an LT_Agent_BO tagged with Option (1 insert, 2 update, 3
        /// delete) and posts it. Checks run in this order: shop name, agent name, contact 1,
        /// contact 2 and latitude, then the three lists and the photo. The first failure shows its
        /// message and stops. Email and source may be empty, and longitude is not checked
        /// separately.
        /// </summary>
        async void Set_LT_Agent_Ins_Upd_Del(int Option)
        {
            try
            {
                #region "Validation"
                if (et_shop_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter shop name.");
                    return;
                }

                if (et_agent_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter agent name.");
                    return;
                }

                if (et_contact1.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter contact number 1.");
                    return;
                }

                if (et_contact2.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter contact number 2.");
                    return;
                }

                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please take GPS location.");
                    return;
                }
                #endregion


                LT_Agent_BO cbo = new LT_Agent_BO();
                cbo._ref_no = _ref_no;
                // Concatenating with an empty string turns the value into a string; a null becomes
                // an empty string.
                cbo._cc = _me._cc + "";
                cbo._shop_name = et_shop_name.Text.Trim();
                cbo._agent_name = et_agent_name.Text.Trim();
                cbo._contact1 = et_contact1.Text.Trim();
                cbo._contact2 = et_contact2.Text.Trim();
                cbo._lat = et_gps_latitude.Text.Trim();
                cbo._lng = et_gps_longitude.Text.Trim();
                cbo._uid = _me._uid;
                cbo._email = et_email.Text.Trim();
                cbo._product_source = et_source.Text.Trim();
                // The option travels as text, so 2 becomes "2".
                cbo._op = Option + "";



                #region "Location id"
                // With no item selected, SelectedItemPosition is -1. Indexing with -1, past the
                // end, or into a null list throws, and the catch turns that into the prompt to
                // pick a value. Example: an empty location list gives position -1 and the message
                // asking to select a customer location.
                try
                {
                    cbo._lid = list_cust_loc[spinner_customer_location.SelectedItemPosition]._Code;
                }
                catch (Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select customer location.");
                    return;
                }
                #endregion

                #region "Agent Type"
                try
                {
                    cbo._agent_type_id = list_type[spinner_type.SelectedItemPosition]._Code;
                }
                catch (Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select agent type.");
                    return;
                }
                #endregion


                #region "Product source"
                try
                {
                    cbo._agent_product_type_id = list_product_type[spinner_product.SelectedItemPosition]._Code;
                }
                catch (Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select product type.");
                    return;
                }
                #endregion


                #region "Get Photo"
                // A photo is mandatory for insert and update; a delete goes without one.
                if (is_photo_found && img_view.Drawable is Android.Graphics.Drawables.BitmapDrawable)
                {
                    // A server photo still loading has no BitmapDrawable yet and counts as none.
                    Bitmap image = ((Android.Graphics.Drawables.BitmapDrawable)img_view.Drawable).Bitmap;
                    MemoryStream memory = new MemoryStream();
                    image.Compress(Bitmap.CompressFormat.Jpeg, 100, memory);
                    memory.ToArray();

                    //-----compressed
                    byte[] imageBytes = new MyCommon_BLL().ResizeImageAndroid(image, 300, 450);

                    cbo._img_byte = imageBytes;
                }
                else if (Option != 3)
                {
                    new MyMessageForm().Information_Message(this, "Please take photo.");
                    return;
                }
                #endregion


                #region "After Send"
                // The request runs off the UI thread behind a progress dialog. On success, the
                // message is shown and the screen returns to idle, which clears the form. On a
                // failed result, the form stays filled so it can be corrected and sent again.
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            Result_BO rbo = new Result_BO();
                            rbo = await new LT_WebService_Access().Set_LT_Agent_Ins_Upd_Del(cbo);
                            if (rbo._Result)
                            {
                                RunOnUiThread(delegate
                                {
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                RunOnUiThread(delegate
                                {
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception ax)
                        {
                            RunOnUiThread(delegate { new MyMessageForm().Failure_Message(this, ax.Message); });
                        }
                        // Dismiss is reached even when the service call throws, because that
                        // exception is caught above.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
                #endregion
            }
            catch
            {
            }
        }
        #endregion


        #region "GPS and Google Map"
        /// <summary>
        /// Copies the fetched coordinates into the GPS boxes; it is called from RunOnUiThread
        /// because it touches views.
        /// </summary>
        void Load_GPS_Info(LT_Location_BO bo)
        {                        
            et_gps_latitude.Text = bo._latitude;
            et_gps_longitude.Text = bo._longitude;           
        }  

        #endregion


        #region "Button"
        /// <summary>
        /// Every state helper starts here, so any state change also clears the form.
        /// </summary>
        void Invisible_All_Button()
        {
            btn_new.Visibility = ViewStates.Gone;
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;
            clear_form();
        }

        /// <summary>
        /// Idle state: only New and Edit are shown. clear_form runs again here on top of the clear
        /// in Invisible_All_Button.
        /// </summary>
        void Initialize_Button()
        {
            Invisible_All_Button();
            btn_new.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            clear_form();
        }

        /// <summary>
        /// New-entry state: only Undo and Send are shown, and the form is already cleared.
        /// </summary>
        void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Edit state: Undo, Delete and Send, plus Edit so that another record can be picked.
        /// </summary>
        void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
        #endregion
    }
}
