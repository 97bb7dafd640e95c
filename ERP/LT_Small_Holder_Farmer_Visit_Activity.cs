/*
 * Runs a small-holder-farmer visit survey screen: it collects poultry counts, egg and chicken
 * figures, feed type, GPS position, distance to the farmer and an optional photo, then sends them
 * to a web service. OnCreate binds views, wires the buttons and loads the feed-type spinner. A
 * farmer is picked through a search screen (request code 1) and an existing visit through a visit
 * search (request code 3). Both results return through OnActivityResult, which fills _clist and
 * the form. Send and Delete each confirm in a dialog and then call
 * Set_LT_Customer_Visit_Ins_Upd_Del, which validates, builds an LT_SHF_Visit_BO and posts it.
 * Initialize_Button resets the screen to its starting state after loading and after a successful
 * post.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using BO;
using System.Collections.Generic;
using FFImageLoading.Views;
using Plugin.CurrentActivity;
using System.Linq;
using System.Globalization;
using Android.Util;
using System.Threading;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.IO;
using Android.Content;
using System.IO;
using Newtonsoft.Json;
using Plugin.Media;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using static Android.Provider.MediaStore;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Small_Holder_Farmer_Visit_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the signed-in user's row from the local database. It supplies
        /// _uid and _cc for every post and _login_date for the visit search.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
 
      

        /// <summary>
        /// Rebuilt each time _clist is replaced, because the adapter is constructed over one
        /// specific list instance.
        /// </summary>
        LT_Adapter_Listview_Customer_Short adapter_listview;
        /// <summary>
        /// Feed types from the temporary database. The spinner is filled by a separate loader, and
        /// both Populate_Visit_Info and the send path index this list by spinner position, so they
        /// rely on the two having the same order.
        /// </summary>
        List<Master_BO> _list_feed_type = new List<Master_BO>();
        /// <summary>
        /// Holds the selected farmer as a one-element list. Only index 0 is read, for _cid and for
        /// the coordinates used in distance. An empty list blocks sending.
        /// </summary>
        List<LT_Customer_View_BO> _clist = new List<LT_Customer_View_BO>();

        EditText et_house_size, et_layer, et_broiler, et_lat, et_lng, et_location, et_distance, et_sasso, et_kienyeji
            , et_egg_coll_day, et_egg_con_week,et_egg_sales_week,et_egg_price,et_chk_con_week, et_chk_sales_week,et_chk_price, et_other;
        Spinner spinner_feed_type;


        TextView tv_ref_no;
        Button btn_add, btn_loc, btn_edit, btn_send, btn_delete, btn_undo;
        ListView lv_customer;
        /// <summary>
        /// _option holds the "option" intent extra read in Initial_View; 10 means a visit was
        /// passed in for display.
        /// </summary>
        int Option = 0; int _option = 0;
        string _ref_no = "", _breedid = "";

        /// <summary>
        /// True only while img_view shows a photo taken on this screen. Images loaded from the
        /// server leave it false, so they are not re-sent unless a new photo is taken.
        /// </summary>
        bool is_photo_found = false;
        ImageViewAsync img_view;
        Button btn_take_photo, btn_clear_photo;
        protected override void OnCreate(Bundle bundle)
        {
            // FindViews must run before HandleEvents and Initial_View, because both use the view
            // fields that FindViews assigns.
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.lt_customer_visit_shf_entry_layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {

            // Read before any handler can run, since sending and the visit search both depend on
            // this user record.
            _me = new DataBase().LT_User_Own_Info_Select();

            TextView tv_login_user_info = FindViewById<TextView>(Resource.Id.tv_login_user_info);
            tv_login_user_info.Text = "SHF Visit Survey";
           new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.mainHeader_ImageView6));
            
            et_lat = FindViewById<EditText>(Resource.Id.et_lat);
            et_lng = FindViewById<EditText>(Resource.Id.et_lng);
            et_location = FindViewById<EditText>(Resource.Id.et_location);
            et_distance = FindViewById<EditText>(Resource.Id.et_distance);

            et_house_size = FindViewById<EditText>(Resource.Id.et_house_size);
            et_broiler = FindViewById<EditText>(Resource.Id.et_broiler);
            et_layer = FindViewById<EditText>(Resource.Id.et_layer);
            et_sasso = FindViewById<EditText>(Resource.Id.et_sasso);
            et_kienyeji = FindViewById<EditText>(Resource.Id.et_kienyeji);
            et_egg_coll_day = FindViewById<EditText>(Resource.Id.et_egg_coll_day);
            et_egg_con_week = FindViewById<EditText>(Resource.Id.et_egg_con_week);
            et_egg_sales_week = FindViewById<EditText>(Resource.Id.et_egg_sales_week);
            et_egg_price = FindViewById<EditText>(Resource.Id.et_egg_price);

            et_chk_con_week = FindViewById<EditText>(Resource.Id.et_chk_con_week);
            et_chk_sales_week = FindViewById<EditText>(Resource.Id.et_chk_sales_week);
            et_chk_price = FindViewById<EditText>(Resource.Id.et_chk_price);


            et_other = FindViewById<EditText>(Resource.Id.et_other);

            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);
            lv_customer = FindViewById<ListView>(Resource.Id.lv_customer);
            spinner_feed_type = FindViewById<Spinner>(Resource.Id.spinner_feed_type);

            btn_add = FindViewById<Button>(Resource.Id.btn_add);
            btn_loc = FindViewById<Button>(Resource.Id.btn_loc);
            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

            img_view = FindViewById<ImageViewAsync>(Resource.Id.imageView1);
            btn_take_photo = FindViewById<Button>(Resource.Id.btn_take_photo);
            btn_clear_photo = FindViewById<Button>(Resource.Id.btn_clear_photo);

            // Called only after every field and button reference above is assigned, because it
            // toggles button visibility and clears every field. It leaves Edit and Send visible as
            // the starting state.
            Initialize_Button();

            // Gives the root layout the initial focus rather than the first text field.
            FindViewById<RelativeLayout>(Resource.Id.RelativeLayout01).RequestFocus();
        }
        /// <summary>
        /// Each handler depends on fields already assigned in FindViews, so this must follow it.
        /// </summary>
        private void HandleEvents()
        {

            btn_edit.Click += Btn_edit_Click;
            btn_send.Click += Btn_send_Click;
            btn_delete.Click += Btn_Delete_Click;
            btn_undo.Click += Btn_Undo_Click;
            btn_add.Click += Btn_add_Click;
            btn_loc.Click +=btn_location_Click;
            btn_take_photo.Click += btn_Take_Photo_Click;
            btn_clear_photo.Click += Btn_Clear_Photo_Click;


        }

        void Initial_View()
        {
            try
            {
                // The spinner is loaded separately on the next line; position i in the spinner is
                // treated as _list_feed_type[i] everywhere in this class.
                _list_feed_type =   new TempDatabase_Update().Get_Customer_FeedType_List() ;
                new LT_Load_Spinner().LT_Load_Customer_Feed_Type(this, spinner_feed_type);



                // Option 10 means the caller passed a serialized visit in "LT_Visit_BO". Any other
                // value, including the default 0, leaves the cleared form from Initialize_Button.
                _option = Intent.GetIntExtra("option", 0);
                if (_option == 10)
                {
                    BO.LT_SHF_Visit_BO _cbo = new BO.LT_SHF_Visit_BO();
                    _cbo = JsonConvert.DeserializeObject<BO.LT_SHF_Visit_BO>(Intent.GetStringExtra("LT_Visit_BO"));

                    // All four action buttons are hidden, so a passed-in visit can be viewed but
                    // not sent, edited, deleted or undone from here.
                    btn_edit.Visibility = ViewStates.Gone;
                    btn_send.Visibility = ViewStates.Gone;
                    btn_delete.Visibility = ViewStates.Gone;
                    btn_undo.Visibility = ViewStates.Gone;

                    Populate_Visit_Info(_cbo);

                    



                }
              

            }       
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Opens the farmer search with request code 1. The chosen farmer comes back in
        /// OnActivityResult under "LT_Customer_BO". The "option" extra is passed as a string here,
        /// while Btn_edit_Click passes an int.
        /// </summary>
        void Btn_add_Click(object sender, EventArgs e)
        {
            try
            {
           
                Intent i = new Intent(this, typeof(LT_Customer_Search_View_Activity));
             
                i.PutExtra("option", "1");
                this.StartActivityForResult(i, 1);
                
            }
            catch { }
        }

        /// <summary>
        /// Asks for confirmation before posting. The option is chosen from whether a reference
        /// number is shown.
        /// </summary>
        void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {

                Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.custom_termination_confirmation_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_header = view.FindViewById<TextView>(Resource.Id.tv_login_user_info);
                TextView tv_confirm = view.FindViewById<TextView>(Resource.Id.remarks);

                tv_header.Text = "Send Info";
                tv_confirm.Text = "Do you want to send visit ?";





                dialog.SetView(view);
                Android.App.AlertDialog ad = dialog.Create();
                ad.Show();

                // The yes button disables itself before dismissing, so a second tap cannot start a
                // second post. Example: after a visit is loaded through Edit, tv_ref_no holds its
                // reference, so the option becomes 2. After clear_form, tv_ref_no is "", so the
                // option stays 1.
                btn_yes.Click += (object a, EventArgs c) =>
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    
                    int ins_upd_del_option = 1;
                    if(tv_ref_no.Text.Trim() != "")
                    {
                        ins_upd_del_option = 2;
                    }
                    Set_LT_Customer_Visit_Ins_Upd_Del(ins_upd_del_option);
                };

                btn_no.Click += (object a, EventArgs c) =>
                {
                    ad.Dismiss();
                };


            }
            catch (Exception es)
            {

            }
        }
        /// <summary>
        /// Confirms and then posts with option 3. The Delete button is visible only after a visit
        /// has been loaded through request code 3, so a reference is normally present.
        /// </summary>
        void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {

                Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.custom_termination_confirmation_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_header = view.FindViewById<TextView>(Resource.Id.tv_login_user_info);
                TextView tv_confirm = view.FindViewById<TextView>(Resource.Id.remarks);

                tv_header.Text = "Delete Info";
                tv_confirm.Text = "Do you want to delete visit ?";





                dialog.SetView(view);
                Android.App.AlertDialog ad = dialog.Create();
                ad.Show();

                btn_yes.Click += (object a, EventArgs c) =>
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();

                    // Set_LT_Customer_Visit_Ins_Upd_Del still requires a farmer in _clist. It
                    // skips the GPS check here because tv_ref_no is not empty.
                    Set_LT_Customer_Visit_Ins_Upd_Del(3);
                };

                btn_no.Click += (object a, EventArgs c) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception es)
            {
            }
        }
        /// <summary>
        /// Opens the visit search with request code 3. Only the user id is set on the serialized
        /// LT_User_BO. From and to dates are both the login date, which limits the search to that
        /// one day.
        /// </summary>
        void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                BO.LT_User_BO _userbo = new BO.LT_User_BO();
                _userbo._id = _me._uid;
                Intent i = new Intent(this, typeof(LT_Customer_Visit_SHF_Search_Activity));
                i.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_userbo));
                i.PutExtra("option",3);
                i.PutExtra("fr_date",_me._login_date);
                i.PutExtra("to_date", _me._login_date);
                this.StartActivityForResult(i, 3);
            }
            catch (Exception es)
            {

            }
        }
        /// <summary>
        /// Discards everything on the form and returns to the starting button state.
        /// </summary>
        void Btn_Undo_Click(object sender, EventArgs e)
        {
            Initialize_Button();
        }
               
        /// <summary>
        /// Only the house size field is used to decide whether the user is mid-entry. If it is
        /// empty, the screen closes without asking.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (et_house_size.Text.Trim().Length > 0)
                {
                    Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                    
        

                    View view = LayoutInflater.Inflate(Resource.Layout.custom_termination_confirmation_dialog, null);
                    Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                    Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                    TextView tv_header = view.FindViewById<TextView>(Resource.Id.tv_login_user_info);
                    TextView tv_confirm = view.FindViewById<TextView>(Resource.Id.remarks);

                    tv_header.Text = "Back Info";
                    tv_confirm.Text = "Your are in transaction mode. Do you want to back ?";


                    dialog.SetView(view);
                    Android.App.AlertDialog ad = dialog.Create();
                    ad.Show();

                    btn_yes.Click += (object a, EventArgs c) =>
                    {
                        ad.Dismiss();
                        // Calls the base implementation directly, because calling OnBackPressed
                        // again would show this dialog a second time.
                        base.OnBackPressed();

                    };

                    btn_no.Click += (object a, EventArgs c) =>
                    {
                        ad.Dismiss();


                    };

                }
                else
                {
                    base.OnBackPressed();
                }

            }
            catch(Exception es)
            {
                // Any failure while building the dialog falls back to a plain back navigation, so
                // the user is never stuck on the screen.
                base.OnBackPressed();
            }
        }
        /// <summary>
        /// Handles results from the farmer search (1) and the visit search (3). Results that are
        /// not Ok, or that have other request codes, change nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    BO.LT_Customer_View_BO _cbo = JsonConvert.DeserializeObject<LT_Customer_View_BO>(data.GetStringExtra("LT_Customer_BO"));

                    // A new list is created rather than cleared, so at most one farmer is ever
                    // held and the adapter below is rebuilt over it.
                    _clist = new List<LT_Customer_View_BO>();


                    _clist.Add(_cbo);
                    if(_clist!=null)
                    {
                        adapter_listview = new LT_Adapter_Listview_Customer_Short(this, Resource.Layout.lt_customer_listview, _clist,2);

                        try
                        {
                            // Distance runs from the farmer's coordinates to the current GPS
                            // fields with unit 'K'. If any of the four values is empty or
                            // unparsable, the parse throws and the distance keeps its old value.
                            // Example: a farmer picked before GPS is pressed leaves et_lat as "",
                            // so the distance stays "0.0" until btn_location_Click recomputes it.
                            et_distance.Text = new GoogleMap_Utility().distance(double.Parse(_cbo._lat, CultureInfo.InvariantCulture)
                                                                        , double.Parse(_cbo._lng, CultureInfo.InvariantCulture)
                                                                        , double.Parse(et_lat.Text.Trim(), CultureInfo.InvariantCulture), double.Parse(et_lng.Text.Trim(), CultureInfo.InvariantCulture), 'K').ToString();
                        }
                        catch (Exception es)
                        {
                            
                        }

                    }

                    lv_customer.Adapter = adapter_listview;
                    lv_customer.NestedScrollingEnabled = true;
                    
                   
                }
                else if (requestCode == 3 && resultCode == Result.Ok)
                {
                    // Clears the form and resets the buttons first, so no field from a previous
                    // entry survives into the loaded visit. Edit and Send stay visible; Undo and
                    // Delete are added below.
                    Initialize_Button();

                    BO.LT_SHF_Visit_BO _cbo = JsonConvert.DeserializeObject<BO.LT_SHF_Visit_BO>(data.GetStringExtra("LT_Visit_BO"));

                    btn_undo.Visibility = ViewStates.Visible;

                    btn_delete.Visibility = ViewStates.Visible;

                    Populate_Visit_Info(_cbo);
                }

            }
            catch (Exception e)
            {
            }
        }


        /// <summary>
        /// Requests the camera permission if it is not yet granted, then calls TakePhoto in the
        /// same click without waiting for the permission answer.
        /// </summary>
        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
            
                try
                {
                    if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) !=Android.Content.PM.Permission.Granted)
                    {
                        
                      

                        ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, 1);
                    }
                }
                catch (Exception es)
                {
                
                }

                TakePhoto();


            }
            catch (Exception eq) { }
        }

        /// <summary>
        /// Only hides the image and drops the flag. The drawable stays in img_view, but sending
        /// ignores it because is_photo_found is false.
        /// </summary>
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;
            }
            catch (Exception es) { }
        }

        /// <summary>
        /// Async void, so exceptions cannot reach the caller and are swallowed here. A cancelled
        /// capture returns null and leaves the current image and flag unchanged.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                var photo = CrossMedia.Current;
                // Every capture uses the same directory and file name. The photo is kept at full
                // size and quality 100; shrinking happens only at send time.
                var mediaStorageOptions = new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    Directory = "sample",
                    Name = "my_bill.jpg",
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                    CompressionQuality = 100
                };

                var photoFile = await photo.TakePhotoAsync(mediaStorageOptions);

                if (photoFile == null)
                    return;

                //Convert file into Byte Array

                byte[] imageArray = System.IO.File.ReadAllBytes(photoFile.Path);

                //convert Array into Bitmap
                Bitmap _bitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);

                try
                {
                    img_view.Visibility = ViewStates.Visible;

                    // Drops the previous drawable before the new bitmap is set.
                    img_view.SetImageDrawable(null);
                    img_view.DestroyDrawingCache();

                }
                catch (Exception e) { }

                img_view.SetImageBitmap(_bitmap);
                // Set last, so the flag is true only when decoding and display both succeeded.
                is_photo_found = true;
            }
            catch (Exception e) { }
            
        }


        /// <summary>
        /// Copies a stored visit into the form and rebuilds the single-farmer list from the visit's
        /// own farmer fields, so a later send or distance recompute uses the same _cid and
        /// coordinates.
        /// </summary>
        private void Populate_Visit_Info(BO.LT_SHF_Visit_BO _cbo)
        {

            try
            {

                tv_ref_no.Text = _cbo._ref;
                et_location.Text =  _cbo._add;
                et_house_size.Text = _cbo._house_size;
                et_broiler.Text = _cbo._broiler;
                et_layer.Text = _cbo._layer;
                et_lat.Text = _cbo._lat;
                et_lng.Text = _cbo._lng;
                et_distance.Text = _cbo._dist;
                et_sasso.Text = _cbo._sasso;
                et_kienyeji.Text = _cbo._kienyeji;

                et_egg_coll_day.Text = _cbo._egg_coll_day;
                et_egg_con_week.Text = _cbo._egg_con_week;
                et_egg_sales_week.Text = _cbo._egg_sales_week;
                et_egg_price.Text = _cbo._egg_price;

                et_chk_con_week.Text = _cbo._chk_con_week;
                et_chk_sales_week.Text = _cbo._chk_sales_week;
                et_chk_price.Text = _cbo._chk_price;

                et_other.Text = _cbo._other;
                et_location.Text = _cbo._add;


              
                // Linear search by code. If no code matches, the spinner keeps its current
                // selection. If _ftid is null, the Equals call throws and the farmer list below is
                // not rebuilt, because the whole block shares one catch.
                for (int i = 0; i < _list_feed_type.Count; i++)
                {
                    if (_cbo._ftid.Equals(_list_feed_type[i]._Code))
                    {
                        spinner_feed_type.SetSelection(i);
                        break;
                    }
                }
              
              

                // Builds a farmer entry from the visit so that the validation in
                // Set_LT_Customer_Visit_Ins_Upd_Del sees one farmer even though none was picked
                // through the search.
                _clist = new List<LT_Customer_View_BO>();
                LT_Customer_View_BO _farmer = new LT_Customer_View_BO();
                _farmer._cid = _cbo._cid;
                 _farmer._cnm = _cbo._cnm;
                _farmer._cad = _cbo._cad;
                _farmer._lnm = _cbo._lnm;
                _farmer._lat = _cbo._lat;
                _farmer._lng = _cbo._lng;
                _clist.Add(_farmer);

                if (_clist != null)
                {
                    adapter_listview = new LT_Adapter_Listview_Customer_Short(this, Resource.Layout.lt_customer_listview, _clist, 2);

                }

                lv_customer.Adapter = adapter_listview;
                lv_customer.NestedScrollingEnabled = true;
            }
            catch (Exception e)
            {
                
            }
            // Kept in its own try so that a failed image lookup does not undo the fields filled
            // above.
            try
            {
                string img_url = new MyCommon_BLL().Get_Customer_SHF_Visit_Image_URL(_cbo._ref);


                // Hidden and unflagged first. The image is shown only when the URL is found to
                // exist, and even then the flag stays false, so the server copy is not uploaded
                // again.
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;

                if (new MyCommon_BLL().Is_URL_Exists(img_url))
                {
                    img_view.Visibility = ViewStates.Visible;
                    new ImageHelper().Set_Image_FromUrl_Async(img_url, img_view);
                }
            }
            catch (Exception es) { }


        }

        /// <summary>
        /// Resets every input to the state expected by a new entry. Afterwards Send fails
        /// validation until a farmer is added.
        /// </summary>
        private void clear_form()
        {
            try
            {

                et_location.Text = "";
                et_house_size.Text = "";
                et_broiler.Text = "";
                et_layer.Text = "";
                et_lat.Text = "";
                et_lng.Text = "";
                tv_ref_no.Text = "";
                // Distance resets to "0.0" rather than "", unlike the other fields.
                et_distance.Text = "0.0";
                et_sasso.Text = "";
                et_kienyeji.Text = "";

                et_egg_coll_day.Text = "";
                et_egg_con_week.Text = "";
                et_egg_sales_week.Text = "";
                et_egg_price.Text = "";

                et_chk_con_week.Text = "";
                et_chk_sales_week.Text = "";
                et_chk_price.Text = "";

                et_other.Text = "";

                is_photo_found = false;
                img_view.Visibility = ViewStates.Gone;







                lv_customer.Adapter = null;
                et_house_size.Enabled = true;

                // Swaps in an empty list and an adapter over it, so the farmer row disappears and
                // _clist.Count is 0 for validation.
                _clist = new List<LT_Customer_View_BO>();



                adapter_listview = new LT_Adapter_Listview_Customer_Short(this, Resource.Layout.lt_customer_listview, _clist, 2);
                lv_customer.Adapter = adapter_listview;

            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Validates, builds the visit object and posts it. Option is sent as _op: 1 from Send with
        /// no reference, 2 from Send with a reference, 3 from Delete. On success the form is reset;
        /// on a failed result it is kept so the user can retry.
        /// </summary>
        private async void  Set_LT_Customer_Visit_Ins_Upd_Del(int Option)
        {
            try
            {



                // The farmer check comes first, so a missing farmer is reported even when GPS is
                // also missing.
                if (_clist.Count == 0)
                {
                     new MyMessageForm().Information_Message(this, "Please add small holder farmer for visit.");
                    return;
                }
               // GPS is required only for records without a reference number. Updates and deletes
               // of a loaded visit pass even if the location field is empty.
               if(et_location.Text.Trim().Length ==0 && tv_ref_no.Text == "")
                {
                    new MyMessageForm().Information_Message(this, "Please add GPS location by clicking GPS button.");
                    return;
                }
               
                

                       BO.LT_SHF_Visit_BO _cbo = new BO.LT_SHF_Visit_BO();
                        // Empty for a new record. The option chosen by the caller tells the
                        // service which case applies.
                        _cbo._ref = tv_ref_no.Text.Trim();
                        _cbo._cid = _clist[0]._cid;
                        _cbo._uid = _me._uid;
                        _cbo._cc = _me._cc.ToString();
                        _cbo._op = Option.ToString();

                        _cbo._lat = et_lat.Text.Trim();
                        _cbo._lng = et_lng.Text.Trim();
                        _cbo._add = et_location.Text.Trim();
                        _cbo._dist = et_distance.Text.Trim();
                        _cbo._house_size = et_house_size.Text.Trim();
                        _cbo._layer = et_layer.Text.Trim();
                        _cbo._broiler = et_broiler.Text.Trim();
                        _cbo._sasso = et_sasso.Text.Trim();
                        _cbo._kienyeji = et_kienyeji.Text.Trim();
                        _cbo._egg_coll_day = et_egg_coll_day.Text.Trim();
                        _cbo._egg_con_week = et_egg_con_week.Text.Trim();
                        _cbo._egg_sales_week = et_egg_sales_week.Text.Trim();
                        _cbo._egg_price = et_egg_price.Text.Trim();
                        _cbo._chk_con_week = et_chk_con_week.Text.Trim();
                        _cbo._chk_sales_week = et_chk_sales_week.Text.Trim();
                        _cbo._chk_price = et_chk_price.Text.Trim();
                        _cbo._other = et_other.Text.Trim();
                try
                {
                    // SelectedItemPosition is -1 when nothing is selected, and indexing the list
                    // with it throws, which is reported as a missing feed type. A position past
                    // the end of the list is reported the same way.
                    _cbo._ftid = _list_feed_type[spinner_feed_type.SelectedItemPosition]._Code;
                }
                catch(Exception ee)
                {
                    new MyMessageForm().Information_Message(this, "Please select feed type.");
                    return;
                }


                // Only a photo taken on this screen is attached.
                if (is_photo_found)
                {
                    Bitmap _bitmap = ((BitmapDrawable)this.img_view.Drawable).Bitmap;
                    MemoryStream stream = new MemoryStream();
                    _bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);

                    // Only the resized bytes from ResizeImageAndroid, called with 300 and 450, go
                    // into _img_byte.
                    _cbo._img_byte = new MyCommon_BLL().ResizeImageAndroid(_bitmap, 300, 450);
                }

                BO.Result_BO _result_bo = new BO.Result_BO();
                _result_bo = await new LT_WebService_Access().Set_LT_Customer_Visit_SHF_Ins_Upd_Del(_cbo);

                // On success the form is cleared through Initialize_Button. On failure the service
                // message is shown and the entered data stays in place.
                if(_result_bo._Result)
                {
                    new MyMessageForm().Succesfull_Message(this,_result_bo._Message);
                    Initialize_Button();
                }
                else
                {
                    new MyMessageForm().Information_Message(this, _result_bo._Message);
                }


            }
            catch (Exception e)
            {
                // Exceptions, including network failures from the web service call, are shown to
                // the user with the exception text.
                new MyMessageForm().Failure_Message(this, e.Message);
            }
        }

        /// <summary>
        /// Location service and internet are checked in that order, each with its own message,
        /// before any lookup starts. The lookup runs on a new thread, and all view changes go
        /// through RunOnUiThread.
        /// </summary>
        private async void btn_location_Click(object sender, EventArgs e)
        {
            try
            {
                bool _is_gps_on = new GoogleMap_Utility().Is_Location_Service_ON(this);

                if (!_is_gps_on)
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service.");
                    return;
                }

                bool _is_internet = new MyCommon_BLL().isInternetAviable(this);

                if (!_is_internet)
                {
                    new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }
                try
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

                    try
                    {
                        prodialog.Show();
                        new Thread(new ThreadStart(async () =>
                        {
                            try
                            {
                                LT_Location_BO _bo = new LT_Location_BO();
                                _bo = await new GoogleMap_Utility().Get_Current_Location();

                                RunOnUiThread(() =>
                                {
                                    try
                                    {

                                        // A longitude of "0" is treated the same as no result.
                                        // Example: latitude "1.23" and longitude "4.56" give a
                                        // location text of the remark followed by ", Latitude :
                                        // 1.23, Longitude : 4.56".
                                        if (_bo != null && _bo._longitude != "0")
                                        {
                                            et_location.Text = _bo._remark + ", Latitude : " + _bo._latitude + ", Longitude : " + _bo._longitude;
                                            et_lat.Text = _bo._latitude;
                                            et_lng.Text = _bo._longitude;

                                            try
                                            {

                                                // Distance is recomputed only when a farmer is
                                                // already selected. Otherwise it is computed later,
                                                // when a farmer is picked in OnActivityResult.
                                                if (_clist.Count > 0)
                                                {
                                                    et_distance.Text = new GoogleMap_Utility().distance(double.Parse(_clist[0]._lat, CultureInfo.InvariantCulture)
                                                                                            , double.Parse(_clist[0]._lng, CultureInfo.InvariantCulture)
                                                                                            , double.Parse(et_lat.Text.Trim(), CultureInfo.InvariantCulture), double.Parse(et_lng.Text.Trim(), CultureInfo.InvariantCulture), 'K').ToString();
                                                }
                                            }
                                            catch (Exception es)
                                            {
                                                
                                            }
                                        }
                                        else
                                        {
                                            new MyMessageForm().Information_Message(this, "No Location Found. Please try again.");
                                        }


                                    }
                                    catch (Exception es) { }

                                });
                                // Dismissed once the UI update has been handed to RunOnUiThread,
                                // and also in the catch below, so the dialog does not stay open
                                // after a failed lookup.
                                prodialog.Dismiss();
                            }
                            catch (Exception es) { prodialog.Dismiss(); }
                        })).Start();
                    }
                    catch
                    {

                    }

                }
                catch (Exception es) { }

            }
            catch (Exception es)
            {

            }


        }
        /// <summary>
        /// Hides the four action buttons and also clears the form, so every caller of this method
        /// starts from an empty form.
        /// </summary>
        private void Invisible_All_Button()
        {
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;

            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;


            clear_form();

        }

        /// <summary>
        /// Starting state: Edit and Send visible, Undo and Delete hidden, form empty. clear_form
        /// runs once inside Invisible_All_Button and once more here.
        /// </summary>
        private void Initialize_Button()
        {
            Invisible_All_Button();

            btn_edit.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;


            clear_form();


        }
        /// <summary>
        /// Shows Undo and Send on an empty form with house size enabled.
        /// </summary>
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();

            btn_undo.Visibility = ViewStates.Visible;

            btn_send.Visibility = ViewStates.Visible;

            et_house_size.Enabled = true;




            clear_form();


        }

        /// <summary>
        /// Shows Undo, Edit, Delete and Send. Because Invisible_All_Button clears the form first,
        /// any fields must be filled after this call.
        /// </summary>
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();

            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;

            btn_delete.Visibility = ViewStates.Visible;

            btn_send.Visibility = ViewStates.Visible;

        }
    }
}
