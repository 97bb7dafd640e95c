/*
 * Covers the farmer visit flow: choosing a farmer through the farmer search, adding flocks whose
 * fields depend on the flock type, and saving the visit with position, distance and photo. It also
 * covers editing, deleting, the report and service failures. Start_Visit seeds one farmer and
 * picks her into the visit, and Flock adds a flock row or saves an opened one. Send_Visit joins
 * these into a full visit that several tests build on. Results are read from Store.FarmerVisits
 * and Store.Images and from each screen's text.
 */
using System.Linq;
using BO;
using Xunit;

namespace ERP.Tests
{
    public class FarmerVisitTests : AppTest
    {
        /// <summary>Opens the visit screen and adds the seeded farmer through the farmer search.</summary>
        string Start_Visit()
        {
            // Seeds a single farmer, so the search's row 0 is her, and item 0 adds her to the
            // visit.
            Store.Farmers.Add(new LT_Farmer_BO { _cc = "1", _fid = "1", _fnm = "Jane Wambui", _fad = "Limuru Road", _fmo = "0711000111", _lat = "-1.3", _lng = "36.8" });
            Open("cv_farmer", "cv_visit_entry");
            Do("tap btn_add");
            Do("tap btnView");
            return Do("item lv_Farmer 0");
        }

        /// <summary>Adds (or, from an opened row, saves) a flock of that type and breed with "field value" pairs.</summary>
        static string Flock(int type, int breed, params string[] fields)
        {
            // A negative type skips opening a new flock, so the fields go into the row already
            // opened from the list and btn_order saves it back.
            if (type >= 0) { Do("tap btn_add_flock"); Do("pick spinner_flock_type " + type); Do("pick spinner_breed_type " + breed); }
            foreach (var f in fields) Do("type " + f);
            return Do("tap btn_order");
        }

        /// <summary>A visit with a dual-purpose flock (Kuroiler) and a brooder flock, purpose 2, feed type 3, photo.</summary>
        string Send_Visit()
        {
            Start_Visit();
            Do("tap btn_location");
            // Flock index 2 with breed 1 is the dual-purpose Kuroiler, saved as type 3 and breed
            // 6; index 4 with breed 0 is the brooder, saved as type 5 and breed 9.
            Flock(2, 1, "et_female_chk_sold_week 4", "et_female_chk_sold_total 9", "et_male_chk_sold_total 7");
            Flock(4, 0, "et_avg_sales_age 42", "et_age_days 20");
            // Purpose index 1 is saved as purpose id 2 and feed index 2 as feed type 3.
            Do("pick spinner_visit_purpose 1");
            Do("pick spinner_feed_type 2");
            Do("type et_feed_back Birds healthy");
            NextPhoto();
            Do("tap btn_take_photo");
            Do("tap btn_send");
            return Do("tap btn_yes");
        }

        [Fact]
        public void Visit_with_farmer_two_flocks_and_photo_is_saved_with_the_four_sales_figures()
        {
            Assert.Contains("Visit saved successfully", Send_Visit());
            var v = Store.FarmerVisits.Single();
            Assert.Equal(("1", "2", "3", "Birds healthy", "demo"), (v._cid, v._purpose_id, v._feed_type, v._fedback, v._eby));
            // The distance is in km from the visit position (-1.2921, 36.8219) to the farmer at
            // (-1.3, 36.8): about 0.88 km north-south and 2.44 km east-west, giving 2.588.
            Assert.Equal(("-1.2921", "-1.3", "2.588"), (v._vlat, v._lat, v._dist.Substring(0, 5)));
            // Flock rows keep the order in which they were added, written here as flock type id /
            // breed unique id.
            Assert.Equal(new[] { "3/6", "5/9" }, v._list_inside_bo.Select(r => r.Flock_Type_ID + "/" + r.Breed_Unique_ID));
            var dual = v._list_inside_bo[0];
            Assert.Equal(("4", "9", "7"), (dual.Female_Chicken_Sold_This_Week, dual.Female_Chicken_Sold_Total, dual.Male_Chicken_Sold_Total));
            Assert.Equal("42", v._list_inside_bo[1].Average_Sales_Age);
            // The photo is stored under the visit's key, farmer_visit/1 for this first visit.
            Assert.True(Store.Images.ContainsKey("farmer_visit/1"));
        }

        [Fact]
        public void Visit_needs_a_farmer_then_a_flock_and_the_distance_follows_the_farmer_picked_after_gps()
        {
            Open("cv_farmer", "cv_visit_entry");
            Do("tap btn_location");
            Do("tap btn_send");
            // The check for a farmer runs after the yes confirmation, and it comes first.
            Assert.Contains("Please add Farmer for visit.", Do("tap btn_yes"));
            Do("tap button1");
            Do("tap btn_add");
            // Leaving the search without a pick adds no farmer; the farmer seeded afterwards is
            // then found by the second search.
            Do("back");
            Store.Farmers.Add(new LT_Farmer_BO { _cc = "1", _fid = "1", _fnm = "Jane Wambui", _lat = "-1.2921", _lng = "36.9219" });
            Do("tap btn_add");
            Do("tap btnView");
            // The farmer is at the visit's latitude and 0.1 degrees further east, about 11.1 km,
            // so the distance is worked out when the farmer is picked, from the position taken
            // earlier.
            Assert.Contains("#tv_distance EditText \"11.1", Do("item lv_Farmer 0"));
            Do("tap btn_send");
            // With a farmer but no flock, the next check fails, and nothing is saved.
            Assert.Contains("Please add flock.", Do("tap btn_yes"));
            Assert.Empty(Store.FarmerVisits);
        }

        [Fact]
        public void Visit_is_edited_through_the_search_keeping_its_position_then_deleted()
        {
            Send_Visit();
            Do("tap button1");
            // Moves the phone before editing; the update keeps the visit's saved latitude -1.2921,
            // as asserted below.
            Do("gps -1.5 37.0");
            Do("tap btn_edit");
            Assert.Contains("Total Visit : 0", Do("query sv_customer nobody"));
            // The lower-case "wambui" finds Jane Wambui, so the match ignores case.
            Assert.Contains("Total Visit : 1", Do("query sv_customer wambui"));
            string form = Do("item lv_visit 0");
            Assert.Contains("#spinner_visit_purpose Spinner \"Disease Complaint\"", form);
            Assert.Contains("#eT_lat EditText \"-1.2921\"", form);
            Assert.Contains("Address : Limuru Road", form);
            // A flock row shows type, breed, the visit date and the dual row's three sales
            // figures.
            Assert.Contains("[0] Dual Purpose | Kuroiler | " + Store.FarmerVisits[0]._vdt + " | 4 | 9 | 7", form);
            Assert.Contains("[1] Brooder | Broiler Chicks | ", form);
            Assert.Contains("#imageview ImageViewAsync [image", form);

            // Opening row 0 restores its breed; Flock(-1, ...) changes one figure and saves the
            // row back, leaving 2 rows.
            Assert.Contains("#spinner_breed_type Spinner \"Kuroiler\"", Do("item list_view_category 0"));
            Assert.Contains("Total : 2]", Flock(-1, 0, "et_female_chk_sold_week 5"));
            Do("tap btn_send");
            Assert.Contains("Visit 1 updated successfully.", Do("tap btn_yes"));
            var v = Store.FarmerVisits.Single();
            // Purpose stays 2, as loaded into the form.
            Assert.Equal(("5", "-1.2921", "2"), (v._list_inside_bo.Single(r => r.Flock_Type_ID == "3").Female_Chicken_Sold_This_Week, v._vlat, v._purpose_id));

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            Do("tap btn_delete");
            Do("tap btn_yes");
            Assert.Empty(Store.FarmerVisits);
        }

        [Fact]
        public void Visit_report_lists_the_visits_with_a_read_only_detail_and_a_map_of_farmer_and_visit()
        {
            Send_Visit();
            Do("tap button1");
            Do("back");
            Do("tap cv_visit_report");
            Assert.Contains("Farmer : Jane Wambui", Do("tap btn_edit"));
            // img_detail opens the visit without a send button, and img_map pins both the farmer
            // and the visit position.
            string detail = Do("tap lv_visit 0 img_detail");
            Assert.Contains("#et_feed_back EditText \"Birds healthy\"", detail);
            Assert.DoesNotContain("#btn_send", detail);
            Do("back");
            string map = Do("tap lv_visit 0 img_map");
            Assert.Contains("marker \"Jane Wambui\" (-1.3, 36.8)", map);
            Assert.Contains("marker \"Visit\" (-1.2921, 36.8219)", map);
        }

        [Fact]
        public void Each_farmer_sub_menu_card_opens_its_screen()
        {
            SignIn();
            Do("tap cv_farmer");
            // Each card's screen name heads the text Do returns, and back returns to the farmer
            // sub-menu before the next card.
            foreach (var (card, screen) in new[] { ("cv_farmer_view", "LT_Farmer_Search_Activity"), ("cv_visit_entry", "LT_Farmer_Visit_Activity"),
                ("cv_visit_report", "LT_Attendance_Report_Activity"), ("cv_farmer_report", "LT_Farmer_Report_Activity"), ("cv_farmer_entry", "LT_Farmer_Entry_Activity") })
            {
                Assert.Contains("== " + screen + " ==", Do("tap " + card));
                Do("back");
            }
        }

        [Fact]
        public void Flock_screen_shows_the_fields_and_breeds_of_its_type()
        {
            Start_Visit();
            Do("tap btn_add_flock");
            // Broiler, index 0, shows age days and two broiler breeds; Layer, index 1, shows egg
            // collection, hides the other flock fields and loads two layer breeds.
            string broiler = Do("pick spinner_flock_type 0");
            Assert.Contains("#et_age_days", broiler);
            Assert.Contains("#spinner_breed_type Spinner \"Cobb 500\" (2 items)", broiler);
            string layer = Do("pick spinner_flock_type 1");
            Assert.Contains("#et_egg_coll_week", layer);
            Assert.Contains("#spinner_breed_type Spinner \"Lohmann Brown\" (2 items)", layer);
            foreach (var hidden in new[] { "#et_age_days", "#et_avg_weight ", "#et_mortality_total", "#et_female_chk_sold_week" })
                Assert.DoesNotContain(hidden, layer);
        }

        [Fact]
        public void A_flock_replaces_the_row_of_the_same_type_and_breed_and_cancel_removes_it()
        {
            Start_Visit();
            Flock(0, 0, "et_age_days 21");
            // Same type and breed as the first flock, so the row is replaced: still one row, now
            // showing 25.
            Assert.Contains("Total : 1]", Flock(0, 0, "et_age_days 25"));
            string two = Flock(0, 1, "et_age_days 30");
            Assert.Contains("[0] Broiler | Cobb 500 | ", two);
            Assert.Contains("| 25", two);
            Assert.Contains("[1] Broiler | Ross 308 | ", two);
            // Opening row 1 and cancelling removes it.
            Do("item list_view_category 1");
            Assert.Contains("Total : 1]", Do("tap btn_cancel"));

            Flock(0, 1, "et_age_days 30");
            // Changing row 0 to breed 1 replaces it in place: still one row, now Ross 308.
            Do("item list_view_category 0");
            Do("pick spinner_breed_type 1");
            string edited = Do("tap btn_order");
            Assert.Contains("Total : 1]", edited);
            Assert.Contains("[0] Broiler | Ross 308 | ", edited);
            // The list is now Ross 308 then Cobb 500. Opening row 0 and picking Cobb 500 before
            // cancelling removes the opened Ross row, not the one matching the picks, so Cobb
            // moves to index 0.
            Flock(0, 0, "et_age_days 40");
            Do("item list_view_category 0");
            Do("pick spinner_breed_type 0");
            Assert.Contains("[0] Broiler | Cobb 500 | ", Do("tap btn_cancel"));
        }

        [Fact]
        public void A_visit_that_cannot_be_sent_or_loaded_says_so()
        {
            // Keeps the working URL to restore later; the closed local port makes every call fail.
            string url = MyStatic_Class._Service_URL, closed = "http://127.0.0.1:1/";
            Start_Visit();
            Do("tap btn_location");
            Flock(0, 0);
            MyStatic_Class._Service_URL = closed;
            Do("tap btn_send");
            Assert.Contains("-- dialog: Failure --", Do("tap btn_yes"));
            Do("tap button1");
            MyStatic_Class._Service_URL = url;
            // Once the URL is restored, the same visit sends without being refilled.
            Do("tap btn_send");
            Assert.Contains("saved successfully", Do("tap btn_yes"));
            Do("tap button1");
            Do("tap btn_edit");
            MyStatic_Class._Service_URL = closed;
            // Opening a row from the search also calls the service, so it fails on the closed
            // port.
            Assert.Contains("-- dialog: Failure --", Do("item lv_visit 0"));
        }
    }
}
