/*
 * Tests the outlet screens. It covers saving an outlet with broiler figures, location, freezer and
 * source lookups and a photo, the checks before sending and a failed send. It also covers editing
 * and deleting through the search, with a network check on delete, moving the position on the map
 * and the outlet report. Fill_New_Outlet fills every field and takes a photo, and Send taps send
 * and confirms with btn_yes.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class OutletTests : AppTest
    {
        static void Fill_New_Outlet(string name)
        {
            Open("cv_outlet", "cv_outlet_entry");
            Do("tap btn_new");
            Do("type et_Outlet_name " + name);
            Do("type et_Outlet_mobile 0722000001");
            Do("type et_dc_broiler 3");
            Do("type et_price_broiler 450");
            // Location index 2 is saved as location 3; freezer index 1 and broiler index 1 store
            // entry 1 of the YES_NO and Source_Type lists.
            Do("pick spinner_Outlet_Location 2");
            Do("pick spinner_outlet_type 1");
            Do("pick spinner_freezer 1");
            Do("pick spinner_broiler 1");
            NextPhoto();
            Do("tap btn_take_photo");
        }

        static string Send()
        {
            Do("tap btn_send");
            return Do("tap btn_yes");
        }

        [Fact]
        public void New_outlet_is_saved_with_its_freezer_sources_and_photo()
        {
            Fill_New_Outlet("Hill Butchery");
            Assert.Contains("Outlet saved successfully", Send());
            var o = Store.Outlets.Single();
            Assert.Equal(("Hill Butchery", "3", "450", "3"), (o._out_nm, o._dc_bro, o._pr_bro, o._lid));
            Assert.Equal(Store.Lists["YES_NO"][1]._Code, o._frez_id);
            Assert.Equal(Store.Lists["Source_Type"][1]._Code, o._source_broiler_id);
            // The photo is keyed by the new outlet's id.
            Assert.True(Store.Images.ContainsKey("outlet/" + o._out_id));
        }

        [Fact]
        public void Empty_name_is_refused_and_send_checks_position_and_photo_before_the_dialog()
        {
            Fill_New_Outlet("");
            Assert.Contains("Please enter Outlet name.", Send());
            Do("tap button1");
            // Clearing the photo makes the next send fail on it; that check runs before the
            // confirmation, so btn_yes is not shown.
            Do("tap btn_clear_photo");
            string screen = Do("tap btn_send");
            Assert.Contains("Please add outlet photo.", screen);
            Assert.DoesNotContain("#btn_yes", screen);
            Assert.Empty(Store.Outlets);
        }

        [Fact]
        public void A_failed_send_is_shown()
        {
            Fill_New_Outlet("Hill Butchery");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("-- dialog: Failure --", Send());
        }

        [Fact]
        public void Outlet_is_edited_through_the_search_then_deleted_when_online()
        {
            Fill_New_Outlet("Hill Butchery");
            Send();
            Do("tap button1");
            Assert.Contains("Total Outlet : 1", Do("tap btn_edit"));
            // The search row opens the outlet with its freezer spinner showing the name of entry 1
            // in YES_NO.
            string form = Do("item lv_visit 0");
            Assert.Contains("#et_Outlet_name EditText \"Hill Butchery\"", form);
            Assert.Contains("#spinner_freezer Spinner \"" + Store.Lists["YES_NO"][1]._Name + "\"", form);
            Do("type et_price_broiler 500");
            NextPhoto();
            Do("tap btn_take_photo");
            Assert.Contains("successfully", Send());
            Assert.Equal("500", Store.Outlets.Single()._pr_bro);

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            // With the network off, delete stops at the connection message before any
            // confirmation; button1 closes it, and once the network is back on the delete goes
            // through.
            Do("net off");
            Assert.Contains("Please check your internet connection", Do("tap btn_delete"));
            Do("tap button1");
            Do("net on");
            Do("tap btn_delete");
            Do("tap btn_yes");
            Assert.Empty(Store.Outlets);
        }

        [Fact]
        public void Gps_button_moves_the_outlet_on_the_map()
        {
            Fill_New_Outlet("Hill Butchery");
            Assert.Contains("marker \"Hill Butchery\"", Do("tap btn_loc"));
            Do("maptap map_container 0.1 34.7");
            // Saving writes the tapped longitude 34.7 back into the form.
            Assert.Contains("#et_gps_longitude EditText \"34.7\"", Do("tap btn_save"));
        }

        [Fact]
        public void Outlet_report_lists_the_outlets()
        {
            Fill_New_Outlet("Hill Butchery");
            Send();
            Do("back");
            Do("back");
            // Two backs return to the outlet sub-menu, which holds the report card.
            Do("tap cv_outlet_report");
            Do("tap btn_report");
            Assert.Contains("Hill Butchery", LastReport());
        }
    }
}
