/*
 * Shows one service record passed in as JSON and lets the user move it to its next status through
 * the web service. OnCreate deserializes the record before FindViews, because FindViews uses the
 * record's op (the list screen's option) to choose the title, which remark boxes are shown or
 * editable, and which buttons appear. Both buttons open the same confirm dialog and differ only in
 * the option value they set. Set_Service_Ins_Upd_Del combines that value with op to pick the
 * status codes and the remark to send. On success the screen returns Result.Ok, which makes the
 * list screen reload.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using Java.Net;
using Android.Content;
using Android.Gms.Ads;
using static Android.Views.ViewGroup;
using Android.Content.Res;
using Android.Provider;
using FFImageLoading;
using Android.Graphics;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using Android.Gms.Location;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]

    public class SR_Service_Request_Dtl_Activity : Activity
    {
        // Variable Declaration
        TextView tv_info, tv_ref_no, tv_req_time, tv_status, tv_company, tv_request_by, tv_designation, tv_req_contact_no, tv_product_name, tv_prd_sn, tv_sale_refid, tv_sale_date, tv_install_date, tv_warrenty_prd, tv_warrenty_last_date, tv_warrenty_available, tv_req_desc, tv_sr_by, tv_processing_time, tv_processing_delay, tv_completed_time, tv_completed_delay;
        /// <summary>
        /// The processing box takes the remark for a new request; the completed box carries the
        /// completed-or-hold remark in later modes; the hold box only shows a stored hold remark.
        /// </summary>
        EditText et_remark_processing, et_remark_hold, et_remark_completed;
        TextView tv_lb_hold, tv_lb_completed;
        AdView adViews1;
        Button btn_send,btn_delete;
        LT_Service_BO _sr_bo = new LT_Service_BO();
        /// <summary>
        /// Set to "0" by the send button and "1" by the hold button when their dialog opens;
        /// Set_Service_Ins_Upd_Del reads it to tell send from hold for processing records.
        /// </summary>
        string option = "0";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            // The layout must be set before FindViews looks up views, and the record must be read
            // from the "LT_Service_BO" extra before FindViews, which branches on its op.
            SetContentView(Resource.Layout.SR_Service_Request_Dtl_Layout);
            // Create your application here
            //get other value
            this._sr_bo = JsonConvert.DeserializeObject<LT_Service_BO>(this.Intent.GetStringExtra("LT_Service_BO"));

            //find view
            this.FindViews();

            // handle
            this.HandleEvents();

            //  initial
            this.Initial_View();
        }
        #region FindView
        void FindViews()
        {
            // Field Find
            this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE REQUEST DETAILS";
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.iv_logo));
            tv_ref_no = FindViewById<TextView>(Resource.Id.ref_no);
            tv_req_time = FindViewById<TextView>(Resource.Id.request_time);
            tv_status = FindViewById<TextView>(Resource.Id.status);
            tv_company = FindViewById<TextView>(Resource.Id.company);
            tv_request_by = FindViewById<TextView>(Resource.Id.request_by);
            tv_designation = FindViewById<TextView>(Resource.Id.designation);
            tv_req_contact_no = FindViewById<TextView>(Resource.Id.contact_no);
            tv_product_name = FindViewById<TextView>(Resource.Id.product_name);
            tv_prd_sn = FindViewById<TextView>(Resource.Id.product_sn);
            tv_sale_refid = FindViewById<TextView>(Resource.Id.sales_ref_id);
            tv_sale_date = FindViewById<TextView>(Resource.Id.sales_date);
            tv_install_date = FindViewById<TextView>(Resource.Id.install_date);
            tv_warrenty_prd = FindViewById<TextView>(Resource.Id.warrenty_period);
            tv_warrenty_last_date = FindViewById<TextView>(Resource.Id.warrenty_last_date);
            tv_warrenty_available = FindViewById<TextView>(Resource.Id.warrenty_available);
            tv_req_desc = FindViewById<TextView>(Resource.Id.request_des);
            tv_sr_by = FindViewById<TextView>(Resource.Id.sr_by);
            tv_processing_time = FindViewById<TextView>(Resource.Id.process_time);
            tv_processing_delay = FindViewById<TextView>(Resource.Id.process_delay);
            tv_completed_time = FindViewById<TextView>(Resource.Id.completed_time);
            tv_completed_delay = FindViewById<TextView>(Resource.Id.completed_delay);
            et_remark_processing = FindViewById<EditText>(Resource.Id.et_processing_rem);
            et_remark_hold = FindViewById<EditText>(Resource.Id.et_hold_rem);
            et_remark_completed = FindViewById<EditText>(Resource.Id.et_completed_rem);
            tv_lb_hold = FindViewById<TextView>(Resource.Id.tv_lb_hold);
            // Hold and completed remarks start hidden and each mode branch below reveals only the
            // ones it uses, so a request record shows just the processing remark.
            tv_lb_hold.Visibility = ViewStates.Gone;
            et_remark_hold.Visibility = ViewStates.Gone;
            tv_lb_completed = FindViewById<TextView>(Resource.Id.tv_lb_completed);
            tv_lb_completed.Visibility = ViewStates.Gone;
            et_remark_completed.Visibility = ViewStates.Gone;
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            // Send is made visible in every mode; the delete button is only set visible in the
            // processing branch.
            btn_send.Visibility = ViewStates.Visible;
            //button show status
            if (this._sr_bo.op == MyEnum.Service.processing.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE PROCESSING DETAILS";
                // Processing mode: the original processing remark becomes read-only and the
                // completed box takes the new remark, used for either completing or holding.
                et_remark_processing.Enabled = false;
                tv_lb_completed.Text = "Completed / Hold Remark";
                tv_lb_hold.Visibility = ViewStates.Gone;
                et_remark_hold.Visibility = ViewStates.Gone;
                tv_lb_completed.Visibility = ViewStates.Visible;
                et_remark_completed.Visibility = ViewStates.Visible;
                
                btn_delete.Visibility = ViewStates.Visible;

                FindViewById<LinearLayout>(Resource.Id.linear_delay).Visibility = ViewStates.Visible;
            }
            else if (this._sr_bo.op == MyEnum.Service.completed.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE COMPLETED DETAILS";
                // Completed mode is view only: the remark boxes are disabled and the button row is
                // hidden, so nothing can be sent from this screen.
                et_remark_processing.Enabled = false;
                tv_lb_completed.Text = "Completed Remark";
                tv_lb_hold.Visibility = ViewStates.Gone;
                et_remark_hold.Visibility = ViewStates.Gone;

                tv_lb_completed.Visibility = ViewStates.Visible;
                et_remark_completed.Visibility = ViewStates.Visible;
                et_remark_completed.Enabled = false;
                FindViewById<RelativeLayout>(Resource.Id.rel_btn).Visibility = ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.linear_delay2).Visibility = ViewStates.Visible;
            }
            else if (this._sr_bo.op == MyEnum.Service.hold.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE HOLD DETAILS";
                // Hold mode shows the stored hold remark read-only and lets the user enter a
                // completed remark, which Send submits as a completion.
                et_remark_processing.Enabled = false;
                tv_lb_hold.Visibility = ViewStates.Visible;
                tv_lb_hold.Text = "Hold Remark";
                et_remark_hold.Visibility = ViewStates.Visible;
                et_remark_hold.Enabled = false;
                tv_lb_completed.Text = "Completed Remark";
                tv_lb_completed.Visibility = ViewStates.Visible;
                et_remark_completed.Visibility = ViewStates.Visible;
                et_remark_completed.Enabled = true;
            }


            // Every mode except request shows the delay panel; the processing branch already did,
            // so this adds it for completed and hold.
            if (this._sr_bo.op != MyEnum.Service.request.ToString())
            {
                FindViewById<LinearLayout>(Resource.Id.linear_delay).Visibility = ViewStates.Visible;
            }
            // focus
            this.FindViewById<RelativeLayout>(Resource.Id.relative_focus).RequestFocus();

        }
        #endregion

        #region HandleEvents

        void HandleEvents()
        {

            this.btn_send.Click += Btn_send_Click;
            // The delete button runs the hold flow, which sets option to "1" before confirming.
            this.btn_delete.Click += Btn_Hold_Click;

        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder msg = new AlertDialog.Builder(this);
                View v = LayoutInflater.Inflate(Resource.Layout.MyCustomerDialog, null);
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_con_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_con_no);
                TextView tv_title = v.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_con = v.FindViewById<TextView>(Resource.Id.tv_con_content);
                tv_title.Text = "Send Info";
                tv_con.Text = "Do you want to send?";
                msg.SetView(v);
                var ad = msg.Create();
                ad.Show();
                // Marks this as a send (option "0"); Set_Service_Ins_Upd_Del reads the value only
                // after Yes is tapped.
                this.option = "0";

                btn_yes.Click += (a, c) =>
                {
                    // Yes is disabled before the dialog is dismissed so a second tap cannot send
                    // the update twice.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    Set_Service_Ins_Upd_Del();
                };
                btn_no.Click += (a, c) =>
                {
                    ad.Dismiss();
                };

            }
            catch (Exception ex) { }


        }
        private void Btn_Hold_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder msg = new AlertDialog.Builder(this);
                View v = LayoutInflater.Inflate(Resource.Layout.MyCustomerDialog, null);
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_con_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_con_no);
                TextView tv_title = v.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_con = v.FindViewById<TextView>(Resource.Id.tv_con_content);
                tv_title.Text = "Send Info";
                tv_con.Text = "Do you want to hold service ?";
                msg.SetView(v);
                var ad = msg.Create();
                ad.Show();
                // Marks this as a hold (option "1") for Set_Service_Ins_Upd_Del.
                this.option = "1";
                btn_yes.Click += (a, c) =>
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    Set_Service_Ins_Upd_Del();
                };
                btn_no.Click += (a, c) =>
                {
                    ad.Dismiss();
                };

            }
            catch (Exception ex) { }


        }
        #endregion

        #region Save
        private async void Set_Service_Ins_Upd_Del()
        {
            try
            {
                // Connectivity is checked first; when offline, nothing is sent and the screen
                // stays open.
                if (!new MyCommon_BLL().isInternetAviable(this))
                {
                    new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                    return;
                }

                LT_Service_BO sbo = new LT_Service_BO();
                sbo.rno = _sr_bo.rno;
                sbo.uid = MyStatic_Class._User_ID.ToString();
                // The remark defaults to the processing box; the branches below switch to the
                // completed box in every mode except request.
                sbo.rem = et_remark_processing.Text.Trim();
                // Codes sent (op/op1): request 1/10, processing send 2/11, processing hold 3/12,
                // hold 2/11. Completing a held service sends the same codes as completing a
                // processing one, and a completed record matches no branch.
                if (_sr_bo.op == MyEnum.Service.request.ToString()) // request
                {
                    sbo.op = "1";
                    sbo.op1 = "10";
                    sbo.rem = et_remark_processing.Text.Trim();
                }
                else if (_sr_bo.op == MyEnum.Service.processing.ToString() && option == "0") // processing
                {
                    sbo.op = "2";
                    sbo.op1 = "11";
                    sbo.rem = et_remark_completed.Text.Trim();
                }
                else if (_sr_bo.op == MyEnum.Service.processing.ToString() && option == "1") // processing
                {
                    sbo.op = "3";
                    sbo.op1 = "12";
                    sbo.rem = et_remark_completed.Text.Trim();
                }
                else if (_sr_bo.op == MyEnum.Service.hold.ToString()) // hold
                {
                    sbo.op = "2";
                    sbo.op1 = "11";
                    sbo.rem = et_remark_completed.Text.Trim();
                }
                Result_BO RES = new Result_BO();
                // The await resumes on the UI thread's context, so the message and Finish below
                // run on the UI thread.
                RES = await new LT_WebService_Access().Set_SR_Service_Status_Update(sbo);
                if (RES._Result)
                {
                    new MyMessageForm().Succesfull_Message(this, "Successfully Done.");
                    Intent _sr_act = new Intent(this, typeof(SR_Service_Request_Activity)); // service request activity 

                    // Result.Ok is what the list screen's OnActivityResult checks before
                    // reloading; the intent passed with it carries no extras.
                    SetResult(Result.Ok, _sr_act);
                    Finish();
                    return;

                }
                else
                    new MyMessageForm().Information_Message(this, RES._Message);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the web call, is shown as a failure message
                // and the screen stays open.
                new MyMessageForm().Failure_Message(this, ex.Message);
            }

        }

        #endregion
        #region Initial
        void Initial_View()
        {
            // Each label is a fixed caption plus the record's value; a null value shows the
            // caption alone.
            tv_ref_no.Text =  "Ref. No : " + _sr_bo.rno;
            tv_req_time.Text =  "Request Time : " + _sr_bo.r_time;
            tv_status.Text =  "Status : " + _sr_bo.s_status;
            tv_company.Text =  "Company : " + _sr_bo.r_cname;
            tv_request_by.Text =  "Request By : " + _sr_bo.r_by;
            tv_designation.Text =  "Designation : " + _sr_bo.r_desig;
            tv_req_contact_no.Text =  "Contact No : " + _sr_bo.r_mob;
            tv_product_name.Text =  "Product Name : " + _sr_bo.p_nm;
            tv_prd_sn.Text =  "Product Serial No. : " + _sr_bo.p_si;
            tv_sale_refid.Text =  "Sales Ref. No. : " + _sr_bo.sale_rn;
            tv_sale_date.Text =  "Sales Date : " + _sr_bo.sale_dt;
            tv_install_date.Text =  "Install Date : " + _sr_bo.p_in_dt;
            tv_warrenty_prd.Text =  "Warrenty Period (month) : " + _sr_bo.p_wr_prd;
            tv_warrenty_last_date.Text =  "Warrenty Last Date : " + _sr_bo.p_wr_dt;
            tv_warrenty_available.Text =  "Warrenty Status : " + _sr_bo.p_wr_st;
            tv_req_desc.Text =  "Problem Description : " + _sr_bo.r_desc;
            tv_sr_by.Text =  "Service Provide By : " + _sr_bo.s_by;
            tv_processing_time.Text =  "Processing Time : " + _sr_bo.s_time;
            tv_processing_delay.Text =  "Delay : " + _sr_bo.s_pro_delay;
            tv_completed_time.Text =  "Completed Time : " + _sr_bo.s_com_time;
            tv_completed_delay.Text =  "Delay : " + _sr_bo.s_com_delay;
            // The remark boxes are filled whether or not FindViews made them visible, and the
            // completed box starts with the stored completed remark, which is what Send submits if
            // the user leaves it unchanged.
            et_remark_processing.Text = _sr_bo.s_pro_desc;
            et_remark_completed.Text = _sr_bo.s_com_desc;
            et_remark_hold.Text = _sr_bo.s_hold_desc;
        }
        #endregion
    }
}
