/*
 * Covers the tower screens: the dashboard of counts by status, and the tower list whose option
 * picks the title and status shown. Counts pulls four count labels out of a screen dump, and List
 * names the list view that the scroll and item commands use. The tests check paging, search, the
 * district selector, the detail map and the list shown after a detail screen returns.
 */
using System.Linq;
using Android;
using BO;
using Xunit;

namespace ERP.Tests
{
    public class TowerTests : AppTest
    {
        const string List = "lt_user_info_ListView_user";

        /// <summary>
        /// For each label it finds the first dump line holding "#tv_&lt;name&gt; " and takes the
        /// text between the first pair of quotes, joining the four values in the order pending,
        /// pending team leader, pending admin, done.
        /// </summary>
        static string Counts(string screen) => string.Join(",", new[] { "survey_pending", "pending_tl", "pending_admin", "survey_done" }
            .Select(c => screen.Split('\n').First(l => l.Contains("#tv_" + c + " ")).Split('"')[1]));

        [Fact]
        public void Dashboard_counts_by_status_for_all_and_one_district_and_a_card_opens_its_list()
        {
            SignIn();
            Assert.Equal("3,2,1,2", Counts(Do("start LT_Dashboard_Activity")));
            Do("pick spinner_district 3");
            // After picking district 3 the reload gives 1,1,0,0, so the admin card has nothing and
            // shows a dialog that button1 closes.
            Assert.Equal("1,1,0,0", Counts(Do("tap btn_view")));
            Assert.Contains("No record found.", Do("tap cv_pending_admin"));
            Do("tap button1");
            string list = Do("tap cv_pending_tl");
            Assert.Contains("\"Pending BTS for Team Leader\"", list);
            Assert.Contains("[0] Tower ID : BTS-0007 | District : Kisumu | Thana : Kisumu Central | Type : Rooftop | Status : Pending Team Leader", list);
            Assert.Contains("(1 rows)", list);
            // With a district already chosen the opened list has no district selector.
            Assert.DoesNotContain("lt_bts_info_Spinner_district", list);
        }

        [Fact]
        public void A_failed_dashboard_reload_is_shown()
        {
            SignIn();
            Do("start LT_Dashboard_Activity");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("Connection refused", Do("tap btn_view"));
        }

        [Fact]
        public void Tower_list_searches_by_id_pages_by_25_and_a_reload_pages_the_list_it_loaded()
        {
            // Adds towers BTS-0010 to BTS-0039 in Nairobi with status "2", enough to need more
            // than one page.
            Store.Towers.AddRange(Enumerable.Range(10, 30).Select(n => new BTS_Basic_BO { _bid = "BTS-00" + n, _ds = "Nairobi", _st = "2" }));
            SignIn();
            string list = Do("start LT_BTS_Info_Activity option=1");
            Assert.Contains("(25 rows)", list);
            Assert.Contains("\"Total : 34\"", list);
            // The list shows 25 rows first; scrolling to row 20 loads the remaining rows, giving
            // all 34 counted in the total.
            Assert.Contains("(34 rows)", Do("scroll " + List + " 20"));
            // The lowercase search still matches a single tower id.
            Assert.Contains("(1 rows)", Do("query lt_bts_info_SearchView_SearchInside bts-0003"));
            // The reload goes back to one page of 25 rows from the list it loaded.
            Assert.Contains("(25 rows)", Do("tap lt_user_info_btn_new_user"));
        }

        [Fact]
        public void A_site_approved_while_searching_leaves_the_filtered_list()
        {
            SignIn();
            Do("start LT_BTS_Info_Activity _dc=0 option=3");
            Do("query lt_bts_info_SearchView_SearchInside 0007");
            Do("item " + List + " 0");
            // Closes the detail screen opened from the filtered row with an OK result, as an
            // approval would, and the list shown afterwards has no rows.
            Phone.Top.SetResult(Android.App.Result.Ok);
            Phone.Top.Finish();
            Assert.Contains("(0 rows)", Do("screen"));
        }

        [Fact]
        public void Tower_list_without_district_offers_the_selector_and_a_row_opens_the_detail_on_the_map()
        {
            SignIn();
            // Without a district argument the list opens with the selector showing "Nairobi".
            Assert.Contains("#lt_bts_info_Spinner_district Spinner \"Nairobi\"", Do("start LT_BTS_Info_Activity option=1"));
            Do("pick lt_bts_info_Spinner_district 1");
            Assert.Contains("(2 rows)", Do("tap lt_user_info_btn_new_user"));
            string detail = Do("item " + List + " 0");
            Assert.Contains("\"ID : BTS-0005\"", detail);
            Assert.Contains("\"Incharge : Joseph Kirui\"", detail);
            Assert.Contains("\"Mobile : 0722000203\"", detail);
            Assert.Contains("marker \"BTS-0005\" (-0.717, 36.431)", detail);
            // The full-screen tap hides the top layout so only the map remains.
            Assert.DoesNotContain("#layout_top", Do("tap btn_full_screen"));
        }

        [Fact]
        public void Option_sets_the_title_and_the_status_asked_for()
        {
            SignIn();
            var titles = new[] { "BTS Information", "Pending BTS for Team Leader", "Pending BTS for Admin", "Approved BTS" };
            // Options 2 to 5 map to titles[option - 2], and each total must equal the number of
            // stored towers whose _st equals the option number.
            for (int option = 2; option <= 5; option++)
            {
                string list = Do("start LT_BTS_Info_Activity _dc=0 option=" + option);
                Assert.Contains("\"" + titles[option - 2] + "\"", list);
                Assert.Contains("\"Total : " + Store.Towers.Count(t => t._st == option.ToString()) + "\"", list);
                Do("back");
            }
        }
    }
}
