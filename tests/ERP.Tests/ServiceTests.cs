/*
 * Tests the service request stages on seeded requests: pending ones go into processing, processing
 * ones are completed or held, held ones are completed, and completed ones open read only. It also
 * covers the status view and the report. Send types a remark, taps the stage button and confirms
 * with btn_con_yes, after which the list comes back. Request reads a request from Store.Services,
 * and Day builds the yyyy-MM-dd date a given number of days back, for comparing times and setting
 * date pickers.
 */
using System;
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class ServiceTests : AppTest
    {
        /// <summary>
        /// Days are subtracted, so Day(0) is today and Day(-1) tomorrow.
        /// </summary>
        static string Day(int ago) => DateTime.Today.AddDays(-ago).ToString("yyyy-MM-dd");

        /// <summary>
        /// Reads under Store.Sync, the lock the tests also take when they change a request; Single
        /// throws if the reference is missing or repeated.
        /// </summary>
        BO.LT_Service_BO Request(string rno) { lock (Store.Sync) return Store.Services.Single(x => x.rno == rno); }

        static string Send(string button, string remark_id, string remark)
        {
            Do("type " + remark_id + " " + remark);
            Do("tap " + button);
            return Do("tap btn_con_yes");
        }

        [Fact]
        public void Pending_request_is_taken_into_processing_then_completed()
        {
            Open("cv_service", "cv_sr_pending");
            Do("item lv_service 0");
            // Taking SR-1001 sets status 2, stores the remark as the processing text and stamps
            // today's time; the pending list is then empty.
            string list = Send("btn_send", "et_processing_rem", "Technician on the way");
            Assert.Contains("#tv_second_left TextView \"No Service Pending.\"", list);
            var sr = Request("SR-1001");
            Assert.Equal(("2", "Technician on the way"), (sr.s_status_code, sr.s_pro_desc));
            Assert.StartsWith(Day(0), sr.s_time);

            Do("back");
            Assert.Contains("SR-1001", Do("tap cv_sr_processing"));
            Do("item lv_service 1");
            Send("btn_send", "et_completed_rem", "Heater element replaced");
            // sr was fetched before this step and now shows status 3, so the same object in
            // Store.Services is updated in place.
            Assert.Equal(("3", "Heater element replaced"), (sr.s_status_code, sr.s_com_desc));
            Assert.StartsWith(Day(0), sr.s_com_time);
        }

        [Fact]
        public void Each_stage_card_lists_the_officers_requests_of_that_stage_and_completed_opens_read_only()
        {
            Open("cv_service", "cv_sr_pending");
            // Each stage card holds one request of this officer: SR-1001 pending, SR-1002
            // processing, SR-1004 hold, SR-1003 completed. back returns to the menu before each
            // card.
            foreach (var (card, title, rno) in new[] { ("cv_sr_pending", "REQUEST", "SR-1001"), ("cv_sr_processing", "PROCESSING", "SR-1002"),
                ("cv_sr_hold", "HOLD", "SR-1004"), ("cv_sr_completed", "COMPLETED", "SR-1003") })
            {
                Do("back");
                string list = Do("tap " + card);
                Assert.Contains("\"SERVICE " + title + "\"", list);
                Assert.Contains("Total Service(s) : 1", list);
                Assert.Contains("Ref. No. : " + rno, list);
            }
            // The last card opened is Completed; its row shows the completion time four days back
            // at 15:00 and a delay of 1 day 6 hours worked from its seeded times.
            Assert.Contains("Completed Time : " + Day(4) + " 15:00 | Delay : 1 day(s) 6 hour(s)", Do("screen"));
            string detail = Do("item lv_service 0");
            Assert.Contains("\"SERVICE COMPLETED DETAILS\"", detail);
            Assert.Contains("#et_completed_rem EditText \"Heater tested for a full day; working.\" (disabled)", detail);
            Assert.DoesNotContain("btn_send", detail);
        }

        [Fact]
        public void Hold_in_processing_holds_the_request_and_send_in_hold_completes_it()
        {
            Open("cv_service", "cv_sr_processing");
            Do("item lv_service 0");
            // In processing, btn_delete holds the request: status 4, with the remark stored as the
            // hold text.
            Assert.Contains("No Service Pending.", Send("btn_delete", "et_completed_rem", "Waiting for spare nipples"));
            Assert.Equal(("4", "Waiting for spare nipples"), (Request("SR-1002").s_status_code, Request("SR-1002").s_hold_desc));

            Do("back");
            Do("tap cv_sr_hold");
            string detail = Do("item lv_service 0");
            // The held request shows its earlier hold remark disabled and has no hold button;
            // btn_send completes it with status 3.
            Assert.Contains("#et_hold_rem EditText \"Waiting for a sensor from the supplier.\" (disabled)", detail);
            Assert.DoesNotContain("btn_delete", detail);
            Send("btn_send", "et_completed_rem", "Sensor fitted");
            Assert.Equal(("3", "Sensor fitted"), (Request("SR-1004").s_status_code, Request("SR-1004").s_com_desc));
        }

        [Fact]
        public void Send_without_network_or_for_a_request_moved_on_meanwhile_changes_nothing()
        {
            Open("cv_service", "cv_sr_pending");
            Do("item lv_service 0");
            Do("net off");
            // Without network, the send stops at the connection message, and the status stays 1.
            Assert.Contains(MyMessage_String.no_internet_conn, Send("btn_send", "et_processing_rem", "On my way"));
            Assert.Equal("1", Request("SR-1001").s_status_code);

            Do("tap button1");
            Do("net on");
            // Moves SR-1001 to Completed under the store lock while the form is open; the step is
            // then refused, and the processing text stays empty.
            lock (Store.Sync) Request("SR-1001").s_status_code = "3";
            // Both taps' screens are joined, so the refusal may appear on either.
            Assert.Contains("cannot take this step in stage Completed.", Do("tap btn_send") + Do("tap btn_con_yes"));
            Assert.Equal("", Request("SR-1001").s_pro_desc);
        }

        [Fact]
        public void A_status_update_the_server_cannot_take_shows_the_failure()
        {
            Open("cv_service", "cv_sr_pending");
            Do("item lv_service 0");
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("-- dialog: Failure --", Send("btn_send", "et_processing_rem", "On my way"));
        }

        [Fact]
        public void A_reload_answered_with_null_empties_the_list()
        {
            Open("cv_service", "cv_sr_pending");
            Do("item lv_service 0");
            string url = MyStatic_Class._Service_URL;
            using var none = Null_Service();
            // While Null_Service is in scope, the list reload after the update gets null and shows
            // no rows; the kept URL then restores the real service.
            Assert.Contains("#lv_service ListView (0 rows)", Send("btn_send", "et_processing_rem", "On my way"));

            Do("back");
            MyStatic_Class._Service_URL = url;
            Do("tap cv_sr_status");
            Do("tap tv_fr_date");
            Do("date " + Day(30));
            // With the from date 30 days back, all seven seeded requests are listed.
            Assert.Contains("Total Service(s) : 7", Do("tap btn_get_location"));
            // Pointing the service at Null_Service's first URL makes the status view's load come
            // back null as well, again giving zero rows.
            MyStatic_Class._Service_URL = none.Urls.First() + "/";
            Assert.Contains("#lv_service ListView (0 rows)", Do("tap btn_get_location"));
        }

        [Fact]
        public void Status_view_lists_requests_by_officer_status_and_dates_and_opens_one_read_only()
        {
            Open("cv_service", "cv_sr_status");
            Do("tap tv_fr_date");
            Do("date " + Day(30));
            Do("pick spinner_officer 1");
            Do("pick spinner_service_status 2");
            // Officer index 1 and status index 2 narrow the 30 days to SR-1002, whose detail opens
            // read only.
            string list = Do("tap btn_get_location");
            Assert.Contains("Total Service(s) : 1", list);
            Assert.Contains("Ref. No. : SR-1002", list);
            string detail = Do("item lv_service 0");
            Assert.Contains("\"SERVICE COMPLETED DETAILS\"", detail);
            Assert.DoesNotContain("btn_send", detail);

            Do("back");
            Do("tap tv_fr_date");
            Do("date " + Day(0));
            // A from date of today leaves no request in range.
            Assert.Contains("No Service found.", Do("tap btn_get_location"));
        }

        [Fact]
        public void Service_report_holds_the_chosen_officer_and_status_in_the_chosen_type_and_format()
        {
            Open("cv_service", "cv_sr_report");
            Do("tap tv_fr_date");
            Do("date " + Day(30));
            Do("pick spinner_service_officer 1");
            Do("pick spinner_service_status 3");
            Do("pick spinner_report 1");
            Do("pick spinner_format 1");
            Do("tap btn_view");
            // Report type 1 and format 1 give the tab-separated ERP_Report.txt as the last printed
            // file: a header line and one row, SR-1003, with its completion remark.
            Assert.Contains("ERP_Report.txt", Android.Phone.Printed.Last());
            var lines = LastReport().TrimEnd().Split('\n');
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("SR-1003\t", lines[1]);
            Assert.Contains("\tHeater tested for a full day; working.", lines[1]);

            Do("tap tv_fr_date");
            Do("date " + Day(-1));
            // A from date of tomorrow, Day(-1), is after the to date, so the report is refused.
            Assert.Contains("To date cannot less than From date.", Do("tap btn_view"));
        }
    }
}
