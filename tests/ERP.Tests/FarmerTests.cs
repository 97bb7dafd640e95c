/*
 * Exercises the farmer screens end to end: registering a farmer, refusing incomplete input,
 * editing and deleting through the search list, moving the farmer on the map, paging and querying
 * the list, showing server failures and null answers, and the farmer report. Tests act only
 * through Do commands. They read results back from Store's collections and from the text Do
 * returns. Fill_New_Farmer fills every field of a new farmer from the cv_farmer_entry card, and
 * Send taps send and then confirms with btn_yes.
 */
using System.Linq;
using BO;
using Xunit;

namespace ERP.Tests
{
    public class FarmerTests : AppTest
    {
        /// <summary>
        /// The et_price field takes the occupation, which the save stores in _occup, as the first
        /// test checks.
        /// </summary>
        static void Fill_New_Farmer(string name)
        {
            Open("cv_farmer", "cv_farmer_entry");
            Do("tap btn_new");
            Do("type et_farmer_name " + name);
            Do("type et_farmer_address Limuru Road");
            Do("type et_farmer_mobile 0711000111");
            Do("type et_price Teacher");
            Do("pick spinner_order_security_code 2");
            Do("pick spinner_farmer_gender 1");
            Do("pick spinner_order_type_list 1");
        }

        /// <summary>
        /// Returns the text after the yes tap, where the save message or a validation error
        /// appears.
        /// </summary>
        static string Send()
        {
            Do("tap btn_send");
            return Do("tap btn_yes");
        }

        /// <summary>Farmers 1..count in location 1, named "Farmer n".</summary>
        void Seed_Farmers(int count)
        {
            for (int n = 1; n <= count; n++)
            {
                // Every seeded farmer shares location 1 and one position, and the mobile is the
                // prefix plus n, so farmer 12 gets 0700000012, which the browse test searches for.
                Store.Farmers.Add(new LT_Farmer_BO { _cc = "1", _fid = n.ToString(), _fnm = "Farmer " + n, _fmo = "07000000" + n, _lid = "1", _lat = "-1.3", _lng = "36.8" });
            }
        }

        [Fact]
        public void New_farmer_is_registered_with_position_and_lookups()
        {
            Fill_New_Farmer("Jane Wambui");
            Assert.Contains("Farmer saved successfully", Send());
            var f = Store.Farmers.Single();
            // Neither location 3 nor latitude -1.2921 is typed by Fill_New_Farmer; the screen
            // fills them from its picks and its starting position.
            Assert.Equal(("Jane Wambui", "Teacher", "3", "-1.2921", "demo"), (f._fnm, f._occup, f._lid, f._lat, f._eby));
            // Gender index 1 and training index 1 store the _Code of entry 1 in the matching
            // lookup list, so the spinner order follows Store.Lists.
            Assert.Equal(Store.Lists["Gender"][1]._Code, f._gen_id);
            Assert.Equal(Store.Lists["Training"][1]._Code, f._train_id);
        }

        [Fact]
        public void Empty_name_is_refused_and_no_position_is_asked_for_before_the_dialog()
        {
            Fill_New_Farmer("");
            Assert.Contains("Please enter farmer name.", Send());
            // button1 closes the error dialog, then the latitude is blanked so the next send fails
            // on position; that check runs before the confirmation, so no btn_yes is on the
            // screen.
            Do("tap button1");
            Do("type et_gps_latitude  ");
            string screen = Do("tap btn_send");
            Assert.Contains("Please add GPS location for farmer from GPS button.", screen);
            Assert.DoesNotContain("#btn_yes", screen);
            Assert.Empty(Store.Farmers);
        }

        [Fact]
        public void Farmer_is_edited_through_the_search_then_deleted()
        {
            Fill_New_Farmer("Jane Wambui");
            Send();
            // button1 closes the success dialog; btn_edit opens the search, btnView loads it, and
            // item 0 opens the farmer in the entry form for editing.
            Do("tap button1");
            Do("tap btn_edit");
            Assert.Contains("Total Farmer : 1", Do("tap btnView"));
            Assert.Contains("#et_farmer_name EditText \"Jane Wambui\"", Do("item lv_Farmer 0"));
            Do("type et_farmer_mobile 0722000222");
            Assert.Contains("successfully", Send());
            Assert.Equal("0722000222", Store.Farmers.Single()._fmo);

            Do("tap button1");
            Do("tap btn_edit");
            Do("tap btnView");
            Do("item lv_Farmer 0");
            Do("tap btn_delete");
            Do("tap btn_yes");
            Assert.Empty(Store.Farmers);
        }

        [Fact]
        public void Gps_button_moves_the_farmer_on_the_map()
        {
            Fill_New_Farmer("Jane Wambui");
            // The map marker is titled with the typed name; a map tap moves it, and btn_save
            // writes the tapped latitude back into the form.
            Assert.Contains("marker \"Jane Wambui\"", Do("tap btn_loc"));
            Do("maptap map_container -1.1 36.6");
            Assert.Contains("#et_gps_latitude EditText \"-1.1\"", Do("tap btn_save"));
        }

        [Fact]
        public void Browse_pages_filters_and_opens_the_detail_with_its_pin()
        {
            Seed_Farmers(30);
            Open("cv_farmer", "cv_farmer_view");
            string list = Do("tap btnView");
            Assert.Contains("Total Farmer : 30", list);
            // With 30 farmers, the list first shows 25 rows; scrolling brings in the other 5.
            Assert.Contains("#lv_Farmer ListView (25 rows)", list);
            Assert.Contains("#lv_Farmer ListView (30 rows)", Do("scroll lv_Farmer 15"));

            // Querying the mobile number narrows the list to Farmer 12, whose detail screen pins
            // the seeded position.
            string found = Do("query svFarmer 0700000012");
            Assert.Contains("Total Farmer : 1", found);
            Assert.Contains("Farmer 12", found);
            string detail = Do("item lv_Farmer 0");
            Assert.Contains("== LT_Farmer_Detail_Activity ==", detail);
            Assert.Contains("marker \"Farmer 12\" (-1.3, 36.8)", detail);
        }

        [Fact]
        public void View_after_a_search_pages_the_list_it_loaded()
        {
            Seed_Farmers(30);
            Open("cv_farmer", "cv_farmer_view");
            Do("tap btnView");
            // The query "farmer 1" matches Farmer 1 and Farmers 10 to 19, hence 11. btnView then
            // reloads all 30 and pages from the start, so Farmer 2 is among the first 25 rows
            // again.
            Assert.Contains("Total Farmer : 11", Do("query svFarmer farmer 1"));
            string list = Do("tap btnView");
            Assert.Contains("Total Farmer : 30", list);
            Assert.Contains("#lv_Farmer ListView (25 rows)", list);
            Assert.Contains("Farmer 2 |", list);
        }

        [Fact]
        public void A_failed_save_or_load_is_reported()
        {
            Fill_New_Farmer("Jane Wambui");
            // A closed local port makes every service call fail, so the save shows the Failure
            // dialog; after back and btn_yes leave the entry screen, the view list's load fails
            // the same way.
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("-- dialog: Failure --", Send());
            Do("tap button1");
            Do("back");
            Do("tap btn_yes");
            Do("tap cv_farmer_view");
            Assert.Contains("-- dialog: Failure --", Do("tap btnView"));
        }

        [Fact]
        public void A_null_farmer_list_shows_no_record_and_the_search_still_works()
        {
            Seed_Farmers(3);
            Open("cv_farmer", "cv_farmer_view");
            Do("tap btnView");
            // While Null_Service is in scope, the reload gets a null list, showing zero farmers
            // and No Record Found, and the search over that empty list still runs.
            using var none = Null_Service();
            string list = Do("tap btnView");
            Assert.Contains("Total Farmer : 0", list);
            Assert.Contains("No Record Found.", list);
            Assert.Contains("Total Farmer : 0", Do("query svFarmer farmer"));
        }

        [Fact]
        public void Farmer_report_holds_the_farmers_of_the_location_and_gender()
        {
            Fill_New_Farmer("Jane Wambui");
            Send();
            Do("back");
            Do("back");
            Do("tap btn_yes");
            Do("tap cv_farmer_report");
            // The new farmer is saved with _lid 3, so the report for location index 3 holds her
            // and the one for location index 1 does not.
            Do("pick spinner_location 3");
            Do("pick spinner_tpec 2");
            Do("tap btn_attendance_report");
            Assert.Contains("Jane Wambui", LastReport());
            Do("pick spinner_location 1");
            Do("tap btn_attendance_report");
            Assert.DoesNotContain("Jane Wambui", LastReport());
        }
    }
}
