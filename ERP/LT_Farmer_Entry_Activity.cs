/*
 * Runs a single form for creating, editing and deleting a farmer record, with GPS coordinates
 * taken from the device or picked on a map screen. OnCreate binds the views, wires the button
 * handlers and fills the region, gender and training spinners from local lists. The button panel
 * switches between an idle state (New, Edit), a new state (Undo, Send) and an edit state (Undo,
 * Edit, Delete, Send), and every switch clears the form. Edit opens a search screen whose result
 * (request 1) fills the form, and the map screen (request 2) returns coordinates. Send and Delete
 * confirm in a dialog and then post the form on a background thread through
 * Set_LT_farmer_Ins_Upd_Del, with every UI update sent back through RunOnUiThread.
 */
using System;
using BO;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using Android.Views;
using Android.Graphics.Drawables;
using System.Threading;
using Android.Webkit;
using Java.IO;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using static Java.Text.Normalizer;
using File = Java.IO.File;
using Android.Net;
using System.Collections.Generic;
using FFImageLoading;
using FFImageLoading.Views;
using Android.Animation;
using Newtonsoft.Json;
namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class LT_Farmer_Entry_Activity : Activity
    {
        /// <summary>
        /// Holds the user record read from the local database in FindViews; its _cc and _uid are
        /// copied into every farmer object that is sent.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Shows the id of the farmer being edited. An empty value marks a new record, which makes
        /// Send pass option 1 instead of 2.
        /// </summary>
        TextView tv_fid;
        EditText et_farmer_name,et_farmer_address,et_farmer_email,
            et_farmer_mobile,et_occupation,et_gps_latitude,et_gps_longitude;
        Button btn_loc;
        Spinner spinner_region, spinner_gender,spinner_training;
        Button btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// Code lists behind the three spinners. A spinner's selected position is used as an index
        /// into its list, both when reading a selection and when restoring one.
        /// </summary>
        List<Master_BO> _list_region, _list_gender,_list_training;
        /// <summary>
        /// Farmer returned by the search screen, used only to fill the form. Sending builds a fresh
        /// object from the fields instead.
        /// </summary>
        LT_Farmer_BO _cbo = new LT_Farmer_BO();
        int Option;
        DatePickerFragment dialog;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Farmer_Entry_Layout);
            // Order matters: HandleEvents and Initial_View use the views that FindViews binds, and
            // FindViews also sets the starting idle button set.
            FindViews(); HandleEvents(); Initial_View();
        }
        private void FindViews()
        {
            try
            {
                // Loaded once here; later sends read the user's _cc and _uid from this object.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_title).Text = "Farmer Entry";

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.home_screen_company_image));

                tv_fid = FindViewById<TextView>(Resource.Id.et_order_no);
                et_farmer_name = FindViewById<EditText>(Resource.Id.et_farmer_name);
                et_farmer_address = FindViewById<EditText>(Resource.Id.et_farmer_address);
                et_farmer_email = FindViewById<EditText>(Resource.Id.et_farmer_email);
                et_farmer_mobile = FindViewById<EditText>(Resource.Id.et_farmer_mobile);
                et_occupation = FindViewById<EditText>(Resource.Id.et_price);
                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_gps_latitude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_gps_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_loc);
                spinner_region = FindViewById<Spinner>(Resource.Id.spinner_order_security_code);
                spinner_gender = FindViewById<Spinner>(Resource.Id.spinner_farmer_gender);
                spinner_training = FindViewById<Spinner>(Resource.Id.spinner_order_type_list);

                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
                // Starts in the idle state, with only New and Edit visible and an empty form.
                Initialize_Button();

                // Gives focus to the form layout rather than to the first input field.
                FindViewById<RelativeLayout>(Resource.Id.formLayout).RequestFocus();
            }
            catch (Exception)
            {

            }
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
            }
            catch (Exception)
            {

            }
        }
        private void Initial_View()
        {
            try
            {
                // The region spinner is filled by its own loader, while _list_region comes from a
                // separate call. Both must give the same items in the same order, or a spinner
                // position picks the wrong code.
                _list_region = new TempDatabase_Update().Get_SalesLocation_List();
                _list_gender = new TempDatabase_Update().Get_Gender_List();
                _list_training = new TempDatabase_Update().Get_Training_List();

                new LT_Load_Spinner().LT_Load_Sales_Location(this, spinner_region);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_gender,_list_gender);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_training,_list_training);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Confirms and then saves the form. With an empty tv_fid the option is 1, otherwise it is
        /// 2; a farmer loaded through Edit therefore sends 2.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked before the dialog is shown, so the dialog always has its buttons wired.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please add GPS location for farmer from GPS button.");
                    return;
                }
                View dialogView = LayoutInflater.Inflate(Resource.Layout.LT_Yes_No_Layout, null);
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                Button btn_yes = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = dialogView.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_doing = dialogView.FindViewById<TextView>(Resource.Id.tv_doing);
                tv_title.Text = "Info";
                tv_doing.Text = "Do you want to save ?";
                dialog.SetView(dialogView);
                var ad = dialog.Create(); ad.Show();
                btn_yes.Click += ((s, ev) =>
                {
                    // Disabling Yes first stops a second tap from starting another send before the
                    // dialog closes.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    Set_LT_farmer_Ins_Upd_Del(tv_fid.Text == "" ? 1 : 2);

                });
                btn_no.Click += ((s, ev) =>
                {

                    ad.Dismiss();
                });
                
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Confirms and then sends option 3 with the current form, so the name and spinner checks
        /// in Set_LT_farmer_Ins_Upd_Del still apply. Delete is visible only in the edit state.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                View dialogView = LayoutInflater.Inflate(Resource.Layout.LT_Yes_No_Layout, null);
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                Button btn_yes = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = dialogView.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_doing = dialogView.FindViewById<TextView>(Resource.Id.tv_doing);
                tv_title.Text = "Delete Info";
                tv_doing.Text = "Do you want to delete ?";
                dialog.SetView(dialogView);
                var ad = dialog.Create(); ad.Show();

                btn_yes.Click += ((s, ev) =>
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // The delete goes through the same background send and success handling as a
                    // save.
                    Set_LT_farmer_Ins_Upd_Del(3);
                });
                btn_no.Click += ((s, ev) =>
                {

                    ad.Dismiss();
                });
              
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Opens the search screen with option 1 under request code 1. OnActivityResult then loads
        /// the chosen farmer and switches to the edit state.
        /// </summary>
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                Intent i = new Intent(this, typeof(LT_Farmer_Search_Activity));
                i.PutExtra("option", 1);
                StartActivityForResult(i, 1);
            }
            catch (Exception)
            {

            }
        }
        
        /// <summary>
        /// Opens the map screen under request code 2 so the user can place the farmer. The chosen
        /// coordinates come back through OnActivityResult.
        /// </summary>
        private void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }
                // With no latitude yet, the device position is fetched first to centre the map.
                // Otherwise the coordinates already in the fields are passed directly.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The fetch runs off the UI thread behind a progress dialog. After the
                        // await the delegate is not on the UI thread, so views are touched only
                        // inside RunOnUiThread.
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                LT_Location_BO lbo = new LT_Location_BO();
                                lbo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                this.RunOnUiThread(() =>
                                {
                                    // Only the longitude is tested. A result with a non-null
                                    // longitude counts as a usable fix.
                                    if (lbo != null && lbo._longitude != null)
                                    {
                                        LT_User_BO _users_bo = new LT_User_BO();
                                        _users_bo._nm = et_farmer_name.Text;
                                        Intent i = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                                        i.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_users_bo));
                                        // Text present in a field by now takes precedence. While a
                                        // field is still empty, the fetched value is passed
                                        // instead.
                                        i.PutExtra("lat", et_gps_latitude.Text.Trim() == "" ? lbo._latitude : et_gps_latitude.Text.Trim());
                                        i.PutExtra("lng", et_gps_longitude.Text.Trim() == "" ? lbo._longitude : et_gps_longitude.Text.Trim());
                                        StartActivityForResult(i, 2);
                                    }
                                    else
                                    {
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        try
                                        {
                                            // Opens the system location settings screen. A failure
                                            // to start it is swallowed, so only the message
                                            // remains.
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            StartActivity(intent);
                                           
                                        }
                                        catch (Exception)
                                        {

                                        }
                                      
                                    }
                                });
                            }
                            catch (Exception)
                            {
                               
                            }
                            finally
                            {
                                
                                // Runs in finally so the progress dialog closes even when the
                                // fetch throws.
                                prodialog.Dismiss();
                            }
                        })).Start();
                    }
                    catch
                    {

                    }

                }
                else
                {
                    LT_User_BO _users_bo = new LT_User_BO();
                    _users_bo._nm = et_farmer_name.Text;
                    Intent i = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                    i.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_users_bo));
                    i.PutExtra("lat", et_gps_latitude.Text.Trim());
                    i.PutExtra("lng", et_gps_longitude.Text.Trim());
                    StartActivityForResult(i, 2);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns to the idle state and drops all typed input, because Initialize_Button clears
        /// the form.
        /// </summary>
        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            Initialize_Button();
        }

        private async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service For GPS Latitude and Longitude.");
                    return;
                }
                // Switching to the new state clears the form through Invisible_All_Button, so the
                // latitude check below finds it empty and a fresh GPS fetch starts.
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
                                LT_Location_BO lbo = new LT_Location_BO();
                                lbo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                this.RunOnUiThread(() =>
                                {
                                    if (lbo != null && lbo._longitude != null)
                                    {
                                        // Fills only the two coordinate fields; this path does not
                                        // open the map screen.
                                        Load_GPS_Info(lbo);
                                    }
                                    else
                                    {
                                        // With no usable fix the user is told so and sent to the
                                        // location settings, and the coordinate fields stay empty.
                                        new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                        try
                                        {
                                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                            intent.SetFlags(ActivityFlags.NewTask);
                                            StartActivity(intent);

                                        }
                                        catch (Exception)
                                        {

                                        }

                                    }
                                });
                            }
                            catch (Exception)
                            {

                            }
                            finally
                            {
                                prodialog.Dismiss();
                            }
                        })).Start();
                    }
                    catch
                    {

                    }

                }
            }
            catch (Exception)
            {

            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Request 1 is the search screen started by Edit. Request 2 is the map screen
                // started by the GPS button.
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // The edit state is set before the form is filled because setting it clears
                    // the form; done afterwards, it would wipe the loaded farmer.
                    Initialize_For_Edit();
                    // The search screen returns the farmer as JSON under the LT_Farmer_BO extra.
                    _cbo = JsonConvert.DeserializeObject<LT_Farmer_BO>(data.GetStringExtra("LT_Farmer_BO"));
                    Populate_farmer_Info();
                }
                if (requestCode == 2 && resultCode == Result.Ok)
                {
                    // Replaces both coordinate fields with the lat and lng strings returned by the
                    // map screen.
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                }
            }
            catch (Exception)
            {

            }
        }

        private void Populate_farmer_Info()
        {
            try
            {
                // Starts from an empty form so that fields missing from the loaded farmer do not
                // keep old text.
                clear_form();
                tv_fid.Text = _cbo._fid;
                et_farmer_name.Text = _cbo._fnm;
                et_farmer_address.Text = _cbo._fad;
                et_farmer_email.Text = _cbo._fem;
                et_farmer_mobile.Text = _cbo._fmo;
                et_gps_latitude.Text = _cbo._lat;
                et_gps_longitude.Text = _cbo._lng;
                et_occupation.Text = _cbo._occup;
                // Selects the spinner row whose code equals the farmer's code. For example, if
                // _lid equals _list_region[3]._Code, row 3 is selected. With no match the spinner
                // keeps its current row.
                for (int i = 0; i < _list_region.Count; i++)
                {
                    // A null code here makes Equals throw. The outer catch then ends the method,
                    // and the later spinners keep their rows.
                    if (_cbo._lid.Equals(_list_region[i]._Code))
                    {
                        spinner_region.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < _list_gender.Count; i++)
                {
                    if (_cbo._gen_id.Equals(_list_gender[i]._Code))
                    {
                        spinner_gender.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < _list_training.Count; i++)
                {
                    if (_cbo._train_id.Equals(_list_training[i]._Code))
                    {
                        spinner_training.SetSelection(i);
                        break;
                    }
                }
                
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clears only the text fields; the spinner selections stay as they are.
        /// </summary>
        private void clear_form()
        {
            try
            {
                tv_fid.Text = "";
                et_farmer_name.Text = "";
                et_farmer_address.Text = "";
                et_farmer_email.Text = "";
                et_farmer_mobile.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";
                et_occupation.Text = "";
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Validates the form, builds a farmer object from the fields and posts it to the web
        /// service. Option travels as text in _op, so 2 becomes "2".
        /// </summary>
        private async void Set_LT_farmer_Ins_Upd_Del(int Option)
        {
            try
            {
                // A farmer name is the only required text field; the other fields may be sent
                // empty.
                if (et_farmer_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter farmer name.");
                    return;
                }
                LT_Farmer_BO cbo = new LT_Farmer_BO();
                cbo._fid = tv_fid.Text.Trim();
                // Concatenating with "" turns the user value into a string, and a null becomes an
                // empty string.
                cbo._cc = _me._cc+"";
                cbo._fnm = et_farmer_name.Text.Trim();
                cbo._fad = et_farmer_address.Text.Trim();
                cbo._fem = et_farmer_email.Text.Trim();
                cbo._fmo = et_farmer_mobile.Text.Trim();
                cbo._lat = et_gps_latitude.Text.Trim();
                cbo._lng = et_gps_longitude.Text.Trim();
                cbo._occup = et_occupation.Text.Trim();
                cbo._uid = _me._uid;
                cbo._op = Option + "";

                try
                {
                    // An unselected spinner reports position -1, and indexing the list with it
                    // throws. The catch turns that into the prompt to select; a position past the
                    // end of the list is handled the same way.
                    cbo._lid = _list_region[spinner_region.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    new MyMessageForm().Information_Message(this, "Please select farmer location.");
                    return;
                }
                try
                {
                    cbo._gen_id = _list_gender[spinner_gender.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    new MyMessageForm().Information_Message(this, "Please select gender.");
                    return;
                }
                try
                {
                    cbo._train_id = _list_training[spinner_training.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {
                    new MyMessageForm().Information_Message(this, "Please select training.");
                    return;
                }
                // The dialog is shown on the UI thread before the background thread starts, and it
                // is dismissed in the finally block below.
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            Result_BO rbo = new Result_BO();
                            // Awaited off the UI thread, so each outcome is shown through
                            // RunOnUiThread.
                            rbo = await new LT_WebService_Access().Set_Farmer_Info(cbo);
                            if (rbo._Result)
                            {
                                this.RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    // On success the screen goes back to the idle state and the
                                    // form is cleared for the next entry.
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                this.RunOnUiThread(() =>
                                {
                                    // A result with _Result false shows the service's message, and
                                    // the form keeps its input so the user can retry.
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception from the call shows its message as a failure, and the
                            // form keeps its input.
                            this.RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                        }
                        finally
                        {
                            
                            prodialog.Dismiss();
                        }

                    })).Start();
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
        /// Copies a fetched location into the two coordinate fields.
        /// </summary>
        private void Load_GPS_Info(LT_Location_BO bo)
        {
            et_gps_latitude.Text = bo._latitude;
            et_gps_longitude.Text = bo._longitude;
        }
      

        /// <summary>
        /// Hides all five buttons and clears the form. Each state method below starts here and then
        /// shows its own buttons.
        /// </summary>
        private void Invisible_All_Button()
        {
            btn_new.Visibility = ViewStates.Gone;
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;

            clear_form();
        }

        /// <summary>
        /// Idle state: only New and Edit are shown.
        /// </summary>
        private void Initialize_Button()
        {
            Invisible_All_Button();
            btn_new.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            clear_form();
        }

        /// <summary>
        /// New-entry state: Undo and Send are shown. Because tv_fid is empty after the clear, Send
        /// saves with option 1.
        /// </summary>
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// Edit state: Undo, Edit, Delete and Send are shown. Edit stays available so that another
        /// farmer can be picked.
        /// </summary>
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }


        /// <summary>
        /// Asks before leaving. Yes runs the normal back behaviour, and if building the dialog
        /// fails, the activity goes back at once.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                View dialogView = LayoutInflater.Inflate(Resource.Layout.LT_Yes_No_Layout, null);
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                Button btn_yes = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = dialogView.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_doing = dialogView.FindViewById<TextView>(Resource.Id.tv_doing);
                tv_title.Text = "Back Info";
                tv_doing.Text = "Do you want to back ?";
                dialog.SetView(dialogView);
                var ad = dialog.Create(); ad.Show();

                btn_yes.Click += ((s, ev) =>
                {
                    ad.Dismiss();
                    base.OnBackPressed();
                });
                btn_no.Click += ((s, ev) =>
                {

                    ad.Dismiss();
                });

            }
            catch (Exception)
            {
                base.OnBackPressed();
            }
        }
    }
}
