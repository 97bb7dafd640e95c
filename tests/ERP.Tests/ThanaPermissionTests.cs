/*
 * Checks the screen that grants a user thana access within one district at a time. Ticks reads the
 * check box of each list row as a string of x and dot marks, and Thanas lists a user's stored
 * thana codes sorted and joined by commas. The tests compare both after saving, cancelling and
 * failed service calls, so the screen and the store can be checked against each other.
 */
using System.Linq;
using Android;
using Android.Widget;
using Xunit;

namespace ERP.Tests
{
    public class ThanaPermissionTests : AppTest
    {
        /// <summary>The thana rows' check boxes: x ticked, . not.</summary>
        static string Ticks()
        {
            var lv = Phone.Find<ListView>("lv_location");
            // Builds one character per row in list order; for example three rows with the first
            // and last ticked give "x.x", and an empty list gives "".
            return string.Concat(Enumerable.Range(0, lv.Count).Select(i => ((CheckBox)lv.GetRow(i).FindViewById(Phone.IdOf("chk_access"))).Checked ? "x" : "."));
        }

        /// <summary>
        /// Codes are sorted so the result does not depend on store order.
        /// </summary>
        string Thanas(string user) => string.Join(",", Store.ThanaPermissions.Where(p => p._user_id == user).Select(p => p._code).OrderBy(c => c));

        [Fact]
        public void Ticked_thanas_of_a_district_are_saved_for_the_user_and_stand_when_reopened()
        {
            SignIn();
            string screen = Do("start LT_Permission_Thana_Activity _id=grace _name=Grace _dist=Nakuru _mob=0712000102");
            Assert.Contains("#tv_empid TextView \"grace\"", screen);
            Assert.Contains("\"Mobile : 0712000102\"", screen);
            Assert.Contains("[2] Njoro", Do("pick spinner_district 1"));
            Assert.Equal("...", Ticks());
            // Ticking the select-all box and then row 1 leaves rows 0 and 2 ticked, so only codes
            // 201 and 203 are saved.
            Do("check chk_box_all");
            Do("check lv_location 1 chk_access");
            Do("tap btn_send");
            Assert.Contains("Information Saved Successfully.", Do("tap btn_yes"));
            Assert.Equal("201,203", Thanas("grace"));
            Do("tap button1");
            Do("back");
            Do("start LT_Permission_Thana_Activity _id=grace");
            Do("pick spinner_district 1");
            Assert.Equal("x.x", Ticks());
        }

        [Fact]
        public void A_save_replaces_only_the_chosen_district_and_No_saves_nothing()
        {
            SignIn();
            Do("start LT_Permission_Thana_Activity _id=demo");
            // The demo user starts with the first two of four thanas ticked, matching stored codes
            // 101 and 102.
            Assert.Equal("xx..", Ticks());
            Do("pick spinner_district 1");
            Do("check lv_location 0 chk_access");
            Do("tap btn_send");
            Do("tap btn_no");
            // Answering No keeps the store as it was; the Yes that follows adds 201 and keeps the
            // other district's 101 and 102.
            Assert.Equal("101,102", Thanas("demo"));
            Do("tap btn_send");
            Do("tap btn_yes");
            Assert.Equal("101,102,201", Thanas("demo"));
        }

        [Fact]
        public void A_failed_save_or_district_load_is_shown_and_leaves_no_old_rows()
        {
            SignIn();
            Do("start LT_Permission_Thana_Activity _id=demo");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Do("tap btn_send");
            Assert.Contains("Connection refused", Do("tap btn_yes"));
            Do("tap button1");
            Assert.Contains("Connection refused", Do("pick spinner_district 1"));
            // The failed district load leaves the list empty instead of keeping the previous
            // district's rows.
            Assert.Equal("", Ticks());
        }

        [Fact]
        public void Saving_after_a_failed_load_is_refused_and_wipes_nothing()
        {
            SignIn();
            string url = MyStatic_Class._Service_URL;
            // Only the screen's first load fails; the URL is restored before the save, so the
            // refusal comes from the failed load itself and the stored 101 and 102 remain.
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Do("start LT_Permission_Thana_Activity _id=demo");
            MyStatic_Class._Service_URL = url;
            Do("tap btn_send");
            Assert.Contains("-- dialog: Failure --", Do("tap btn_yes"));
            Assert.Equal("101,102", Thanas("demo"));
        }
    }
}
