/*
 * Drives the poultry survey entry screen and checks what reaches the test store. Answer opens the
 * entry form and picks all five spinners, and Send confirms the send and returns the result
 * screen. The edit and reload tests build on one saved survey, searching, changing or deleting it,
 * and turning the service empty or unreachable.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class SurveyTests : AppTest
    {
        /// <summary>
        /// Position 0 of spinner_keep_poultry means keeping poultry; any other position hides the
        /// last two questions, and the returned screen shows whether they are present.
        /// </summary>
        static string Answer(int keep_poultry)
        {
            Open("cv_survey", "cv_survey_entry");
            Do("tap btn_new");
            Do("pick spinner_sasso 0");
            Do("pick spinner_training 1");
            Do("pick spinner_poultry_type 2");
            Do("pick spinner_poultry_impact 1");
            // Returns the screen after the last pick so callers can check which spinners are still
            // shown.
            return Do("pick spinner_keep_poultry " + keep_poultry);
        }

        static string Send()
        {
            Do("tap btn_send");
            return Do("tap btn_yes");
        }

        [Fact]
        public void Survey_with_all_five_answers_is_saved()
        {
            Answer(0);
            Assert.Contains("Survey saved successfully", Send());
            var s = Store.Surveys.Single();
            // Each stored id is the picked position plus one: sasso 0 gives "1", training 1 gives
            // "2", keep 0 gives "1", type 2 gives "3", impact 1 gives "2".
            Assert.Equal(("1", "2", "1", "3", "2", "demo"), (s._SASSO_Chicken_YESNO_ID, s._Poultry_Training_YESNO_ID, s._Keep_Poultry_YESNO_ID, s._Poultry_Type_ID, s._Poultry_Impact_ID, s._entry_by));
        }

        [Fact]
        public void Not_keeping_poultry_hides_and_skips_questions_four_and_five()
        {
            string screen = Answer(1);
            Assert.DoesNotContain("spinner_poultry_type", screen);
            Assert.DoesNotContain("spinner_poultry_impact", screen);
            Assert.Contains("successfully", Send());
            var s = Store.Surveys.Single();
            // Keep position 1 is stored as "2", and the skipped type and impact are stored as "0"
            // rather than left out.
            Assert.Equal(("2", "0", "0"), (s._Keep_Poultry_YESNO_ID, s._Poultry_Type_ID, s._Poultry_Impact_ID));
        }

        [Fact]
        public void Survey_is_edited_through_the_search_then_deleted()
        {
            Answer(0);
            Send();
            Do("tap button1");
            Do("tap btn_edit");
            // The search text "9" matches no survey while "1" matches the one saved.
            Assert.Contains("Total Survey : 0", Do("query sv_customer 9"));
            string search = Do("query sv_customer 1");
            Assert.Contains("Total Survey : 1", search);
            Assert.Contains("Survey By : Demo Officer", search);
            string form = Do("item lv_visit 0");
            Assert.Contains("#spinner_poultry_type Spinner \"SASSO\"", form);
            Do("pick spinner_poultry_impact 0");
            Assert.Contains("successfully", Send());
            // Impact position 0 now stores "1", replacing the "2" saved first.
            Assert.Equal("1", Store.Surveys.Single()._Poultry_Impact_ID);

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            Do("tap btn_del");
            Do("tap btn_yes");
            Assert.Empty(Store.Surveys);
        }

        [Fact]
        public void A_reload_that_finds_nothing_or_fails_says_so()
        {
            Answer(0);
            Send();
            Do("tap button1");
            Do("tap btn_edit");
            // The disposable null service is released at the end of the test, and the reload
            // tapped here gets an empty reply, shown as zero rows and "No Record Found.".
            using var none = Null_Service();
            string empty = Do("tap btn_btn_edit");
            Assert.Contains("Total Survey : 0", empty);
            Assert.Contains("No Record Found.", empty);
            // The closed local port turns the next reload into a failure dialog instead of an
            // empty list.
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("-- dialog: Failure --", Do("tap btn_btn_edit"));
        }

        [Fact]
        public void Survey_report_lists_the_answers()
        {
            Answer(0);
            Send();
            // Two back steps return to the menu so the report card can be opened.
            Do("back");
            Do("back");
            Do("tap cv_survey_report");
            Do("tap btn_report");
            Assert.Contains("SASSO", LastReport());
        }
    }
}
