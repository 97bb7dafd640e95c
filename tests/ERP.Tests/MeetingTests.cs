/*
 * Tests the meeting screens: saving a meeting with attendance, location, position and photo,
 * refusing an empty ward, editing and deleting through the search, showing service failures,
 * moving the position on the map, the report and the search's date check. Fill_New_Meeting fills a
 * full new meeting. Tests then send it with btn_send and confirm with btn_yes before checking
 * Store.Meetings and the returned screen text.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class MeetingTests : AppTest
    {
        /// <summary>
        /// Location index 1 is saved as location id 2; et_attendance is the male count and
        /// et_attendance_fe the female count, as the search row shows.
        /// </summary>
        static void Fill_New_Meeting(string ward)
        {
            Open("cv_meeting", "cv_meeting_entry");
            Do("tap btn_new");
            Do("type et_ward " + ward);
            Do("type et_attendance 12");
            Do("type et_attendance_fe 9");
            Do("pick spinner_sales_location 1");
            NextPhoto();
            Do("tap btn_takePhoto");
        }

        [Fact]
        public void New_meeting_is_saved_with_gps_location_and_photo()
        {
            Fill_New_Meeting("Ward 7");
            Do("tap btn_send");
            string screen = Do("tap btn_yes");
            Assert.Contains("Meeting saved successfully", screen);
            var m = Store.Meetings.Single();
            // The latitude is not typed: it is the form's starting position, the same one the map
            // marker shows.
            Assert.Equal(("Ward 7", "12", "9", "2", "-1.2921", "demo"), (m._ward, m._att, m._att_female, m._lid, m._lat, m._eby));
            // The photo is keyed by the meeting's reference number.
            Assert.True(Store.Images.ContainsKey("meeting/" + m._ref_no));
        }

        [Fact]
        public void Empty_ward_is_refused()
        {
            Fill_New_Meeting("");
            Do("tap btn_send");
            // The ward check runs after the confirmation, and nothing is saved.
            Assert.Contains("Please enter ward.", Do("tap btn_yes"));
            Assert.Empty(Store.Meetings);
        }

        [Fact]
        public void Meeting_is_edited_through_the_search_then_deleted()
        {
            Fill_New_Meeting("Ward 7");
            Do("tap btn_send");
            Do("tap btn_yes");
            Do("tap button1");
            string search = Do("tap btn_edit");
            Assert.Contains("Total Meeting : 1", search);
            // The search row carries the entered counts, 12 male and 9 female.
            Assert.Contains("Male : 12 | Female : 9", search);
            string form = Do("item lv_visit 0");
            Assert.Contains("#et_ward EditText \"Ward 7\"", form);
            Assert.Contains("#txtv_image_main ImageViewAsync [image", form);
            Do("type et_ward Ward 8");
            Do("tap btn_send");
            Assert.Contains("successfully", Do("tap btn_yes"));
            Assert.Equal("Ward 8", Store.Meetings.Single()._ward);

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            // The meeting form deletes with btn_del, where the other forms use btn_delete.
            Do("tap btn_del");
            Do("tap btn_yes");
            Assert.Empty(Store.Meetings);
        }

        [Fact]
        public void A_failed_send_is_shown()
        {
            Fill_New_Meeting("Ward 7");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Do("tap btn_send");
            Assert.Contains("-- dialog: Failure --", Do("tap btn_yes"));
        }

        [Fact]
        public void A_failed_search_is_shown()
        {
            Open("cv_meeting", "cv_meeting_entry");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            // The search loads from the service as soon as it opens, so the closed port fails
            // there.
            Assert.Contains("-- dialog: Failure --", Do("tap btn_edit"));
        }

        [Fact]
        public void Gps_button_opens_the_map_and_saves_the_tapped_position()
        {
            Fill_New_Meeting("Ward 7");
            string map = Do("tap btn_loc");
            Assert.Contains("marker \"Ward 7\" (-1.2921, 36.8219)", map);
            // A tap at -1.3, 36.9 followed by a save writes both coordinates into the form.
            Do("maptap map_container -1.3 36.9");
            string form = Do("tap btn_save");
            Assert.Contains("#et_gps_latitude EditText \"-1.3\"", form);
            Assert.Contains("#et_gps_longitude EditText \"36.9\"", form);
        }

        [Fact]
        public void Meeting_report_lists_the_meetings_of_the_date_range()
        {
            Fill_New_Meeting("Ward 7");
            Do("tap btn_send");
            Do("tap btn_yes");
            Do("back");
            Do("back");
            Do("tap cv_meeting_report");
            // The report's default dates take in the meeting saved today.
            Do("tap btn_report");
            Assert.Contains("Ward 7", LastReport());
        }

        [Fact]
        public void Search_refuses_a_from_date_after_the_to_date_and_filters_by_reference()
        {
            Fill_New_Meeting("Ward 7");
            Do("tap btn_send");
            Do("tap btn_yes");
            Do("tap button1");
            Do("tap btn_edit");
            // Query 999 matches nothing, and 1 matches the saved meeting's reference.
            Assert.Contains("Total Meeting : 0", Do("query sv_customer 999"));
            Assert.Contains("Total Meeting : 1", Do("query sv_customer 1"));
            Do("tap tv_fr_date");
            // A from date in 2099 lies after the to date, so btn_edit refuses to search.
            Do("date 2099-01-01");
            Assert.Contains("To date cannot less than from date.", Do("tap btn_edit"));
        }
    }
}
