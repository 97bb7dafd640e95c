/*
 * Runs the small holder farmer visit screen through scripted taps, typing and picks, then checks
 * the visit records and images that reach the test store. Fill_New_Visit builds a complete unsent
 * form, and Send_New_Visit confirms it and closes the result dialog, so the search, edit, map and
 * date tests start from exactly one stored visit. Failures come from pointing the static service
 * URL at a closed local port.
 */
using System.Linq;
using BO;
using Xunit;

namespace ERP.Tests
{
    public class SmallHolderVisitTests : AppTest
    {
        /// <summary>A registered farmer, a fresh visit screen, the farmer added, GPS taken and the form filled.</summary>
        string Fill_New_Visit()
        {
            // The farmer carries its own coordinates and entry user, which the tests later compare
            // against the visit's GPS fields, the saved _eby and the map marker.
            Store.Farmers.Add(new LT_Farmer_BO { _fid = "1", _fnm = "Amina Otieno", _fad = "Kisumu", _lat = "-1.3", _lng = "36.82", _eby = "demo" });
            SignIn();
            Do("start LT_Small_Holder_Farmer_Visit_Activity");
            Do("tap btn_add");
            Do("item lv_customer 0");
            Do("tap btn_loc");
            Do("type et_house_size 12");
            Do("type et_layer 40");
            Do("type et_egg_coll_day 30");
            Do("pick spinner_feed_type 3");
            // NextPhoto is called before the photo tap so the camera step has a picture to return.
            NextPhoto();
            // Returns the screen dump taken after the photo, so callers can check the filled form
            // before anything is sent.
            return Do("tap btn_take_photo");
        }

        void Send_New_Visit()
        {
            Fill_New_Visit();
            Do("tap btn_send");
            // btn_yes confirms the send and button1 closes the result dialog, leaving the visit
            // screen ready for the next step.
            Do("tap btn_yes");
            Do("tap button1");
        }

        [Fact]
        public void New_visit_is_saved_with_the_farmer_the_distance_and_the_photo()
        {
            string form = Fill_New_Visit();
            Assert.Contains("[0] 1 - Amina Otieno | Address : Kisumu", form);
            // The distance field is filled in by the GPS tap; only its leading digits are checked.
            Assert.Contains("#et_distance EditText \"0.9", form);
            Do("tap btn_send");
            Assert.Contains("Visit saved successfully", Do("tap btn_yes"));
            var v = Store.ShfVisits.Single();
            // Picking position 3 of the feed spinner stores id "4" and the name "Layer Mash", so
            // the saved row keeps both the id and the name.
            Assert.Equal(("1", "12", "40", "30", "4", "Layer Mash", "demo"), (v._cid, v._house_size, v._layer, v._egg_coll_day, v._ftid, v._ftnm, v._eby));
            // The farmer latitude (-1.3) and the visit latitude (-1.2921) differ, showing the
            // visit keeps its own GPS reading apart from the farmer's stored location.
            Assert.Equal(("-1.3", "-1.2921"), (v._lat, v._vlat));
            // The photo is stored under a key built from the visit's _ref.
            Assert.True(Store.Images.ContainsKey("shf_visit/" + v._ref));
        }

        [Fact]
        public void Send_needs_a_farmer_then_a_gps_location()
        {
            Store.Farmers.Add(new LT_Farmer_BO { _fid = "1", _fnm = "Amina Otieno" });
            SignIn();
            Do("start LT_Small_Holder_Farmer_Visit_Activity");
            Do("tap btn_send");
            // With no farmer added, the farmer check fails first; the GPS message only appears
            // once a farmer is chosen.
            Assert.Contains("Please add small holder farmer for visit.", Do("tap btn_yes"));
            Do("tap button1");
            Do("tap btn_add");
            Do("item lv_customer 0");
            Do("tap btn_send");
            Assert.Contains("Please add GPS location by clicking GPS button.", Do("tap btn_yes"));
            Assert.Empty(Store.ShfVisits);
        }

        [Fact]
        public void Visit_is_edited_through_the_search_keeping_its_position_then_deleted()
        {
            Send_New_Visit();
            Assert.Contains("Total Visit : 1", Do("tap btn_edit"));
            // A search text matching no farmer empties the list, and the lowercase "amina" then
            // finds the row again.
            Assert.Contains("Total Visit : 0", Do("query sv_customer Kisii"));
            Do("query sv_customer amina");
            string form = Do("item lv_visit 0");
            Assert.Contains("#et_house_size EditText \"12\"", form);
            Do("type et_house_size 15");
            Do("tap btn_send");
            Assert.Contains("updated successfully", Do("tap btn_yes"));
            // After the update the visit latitude is unchanged, which is the "keeping its
            // position" in the test name.
            Assert.Equal(("15", "-1.2921"), (Store.ShfVisits.Single()._house_size, Store.ShfVisits.Single()._vlat));

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            Do("tap btn_delete");
            Do("tap btn_yes");
            Assert.Empty(Store.ShfVisits);
        }

        [Fact]
        public void Search_rows_open_the_visit_read_only_and_the_map_of_farmer_and_visit()
        {
            Send_New_Visit();
            Do("tap btn_edit");
            string detail = Do("tap lv_visit 0 img_detail");
            Assert.Contains("#et_house_size EditText \"12\"", detail);
            Assert.DoesNotContain("#btn_send", detail);
            // Leaving the read-only detail asks for confirmation, answered with btn_yes before the
            // map row is tapped.
            Do("back");
            Do("tap btn_yes");
            string map = Do("tap lv_visit 0 img_map");
            Assert.Contains("marker \"Amina Otieno\" (-1.3, 36.82)", map);
            Assert.Contains("marker \"Visit\" (-1.2921, 36.8219)", map);
        }

        [Fact]
        public void A_send_the_server_cannot_take_shows_the_failure()
        {
            Fill_New_Visit();
            // Port 1 on the loopback address refuses the connection, so the send fails without a
            // real server.
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Do("tap btn_send");
            Assert.Contains("-- dialog: Failure --", Do("tap btn_yes"));
        }

        [Fact]
        public void Search_reads_the_visit_date_range()
        {
            Send_New_Visit();
            Do("tap btn_edit");
            Do("tap tv_fr_date");
            Do("date 2000-01-01");
            Do("tap tv_to_date");
            Do("date 2000-01-31");
            // The visit is dated today, so a January 2000 range finds nothing once the search is
            // run again.
            Assert.Contains("Total Visit : 0", Do("tap btn_edit"));
        }
    }
}
