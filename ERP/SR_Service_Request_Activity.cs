/*
 * Shows the service records for one status, chosen by the option extra (request, processing,
 * completed or hold), and opens the detail screen for a tapped record. The option sets both the
 * title in FindViews and the op code that Populate_ListView sends to Get_Service_Info. It is also
 * copied into each tapped record so the detail screen knows its mode. When the detail screen
 * finishes with Result.Ok for request code 1, the list is fetched again.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using FFImageLoading;
using Android.Graphics;
using Android.Util;
using Android.Content;
using Android.Gms.Ads;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SR_Service_Request_Activity : Activity
    {
        // Variable Declare
        LT_Travelling_BO _tbo = new LT_Travelling_BO();
        Adapter_Listview_Service_Request adapter_listview;
        List<LT_Service_BO> _service_list = new List<LT_Service_BO>();
        TextView tv_info;
        ListView lv_service;
        AdView adViews1;
        /// <summary>
        /// Replaced in OnCreate by the intent extra and compared against MyEnum.Service names; a
        /// missing extra makes it null, so no branch matches and the title stays SERVICE REQUEST.
        /// </summary>
        string option = "0";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            // Create your application here
            SetContentView(Resource.Layout.SR_Service_Request_Layout);

            option = this.Intent.GetStringExtra(MyEnum.Service.option.ToString());


             //find view
            this.FindViews();

            // handle
            this.HandleEvents();

            // initial Views
            this.Initial_View();
        }

        #region FindView
        void FindViews()
        {
            this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE REQUEST";
            if (option == MyEnum.Service.processing.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE PROCESSING";
            }
            else if (option == MyEnum.Service.completed.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE COMPLETED";
            }
            else if (option == MyEnum.Service.hold.ToString())
            {
                this.FindViewById<TextView>(Resource.Id.tv_title).Text = "SERVICE HOLD";
            }
            
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.iv_logo));
            this.tv_info = this.FindViewById<TextView>(Resource.Id.tv_second_left);
            this.lv_service = this.FindViewById<ListView>(Resource.Id.lv_service);

            // focus
            this.FindViewById<RelativeLayout>(Resource.Id.relative_focus).RequestFocus();
        }


        #endregion

        #region HandleEvent

        void HandleEvents()
        {
            this.lv_service.ItemClick += Lv_service_ItemClick;
        }


        #endregion

        #region Initial
        void Initial_View()
        {
            try
            {
                this.Populate_ListView();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region Lv Service Item Click

        private void Lv_service_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tapped position indexes _service_list, the same list handed to the adapter, so
            // rows and records line up.
            LT_Service_BO sbo = _service_list[e.Position];
            // Setting op to this screen's option is what selects the detail screen's mode: its
            // title, which remarks are editable, and which status update it sends.
            sbo.op = option;
            Intent serv_dtl = new Intent(this, typeof(SR_Service_Request_Dtl_Activity));
            serv_dtl.PutExtra("LT_Service_BO", JsonConvert.SerializeObject(sbo));
            // Request code 1 is the one OnActivityResult checks before refreshing.
            StartActivityForResult(serv_dtl, 1);
        }
        #endregion

        #region Activity Result

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                // Only a finished action (Result.Ok) triggers a reload; leaving the detail screen
                // any other way keeps the current list.
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    Populate_ListView();
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        private async void Populate_ListView()
        {
            try
            {
                LT_Service_BO bo = new LT_Service_BO();
                bo.uid = MyStatic_Class._User_ID.ToString();
                bo.s_by = MyStatic_Class._User_EmpID;
                // Maps the option to the query op: request 3, processing 4, completed 5, hold 6.
                // Any other option leaves op unset.
                if (option == MyEnum.Service.request.ToString())
                {
                    bo.op = "3";
                }
                else if (option == MyEnum.Service.processing.ToString())
                {
                    bo.op = "4";
                }
                else if(option == MyEnum.Service.completed.ToString())
                {
                    bo.op = "5";
                }
                else if (option == MyEnum.Service.hold.ToString())
                {
                    bo.op = "6";
                }
                // A null reply is replaced by an empty list, so the adapter and count code below
                // get a list in every case.
                _service_list = await new LT_WebService_Access().Get_Service_Info(bo) ?? new List<LT_Service_BO>();

                if (_service_list != null)
                {
                    // set adapter
                    adapter_listview = new Adapter_Listview_Service_Request(this, Resource.Layout.SR_Service_Row, _service_list ,option);
                    lv_service.Adapter = adapter_listview;
                    if (_service_list.Count == 0)
                    {
                        tv_info.Text = "No Service Pending.";
                    }
                    else
                    {
                        // ListView.Count comes from the adapter just set, so it reflects the rows
                        // that adapter supplies.
                        tv_info.Text = "Total Service(s) : " + lv_service.Count.ToString();
                    }

                }
                else
                {
                    tv_info.Text = "No Service Pending.";
                }
                this.lv_service.NestedScrollingEnabled = true;
            }
            catch (Exception ex) // Error
            {
                // Populate_ListView is async void, so errors after the await reach only this catch
                // and not the callers' catch blocks.
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
        }
    }
}
