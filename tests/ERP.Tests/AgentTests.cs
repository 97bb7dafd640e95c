/*
 * UI tests for the agent screens: each test drives the app through the phone's Do commands against
 * the in-memory server that AppTest starts, then checks the returned screen text, the server's
 * Store, or both. Most tests begin with Fill_New_Agent and, where a record must reach the server,
 * go on with Send.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class AgentTests : AppTest
    {
        /// <summary>
        /// Signs in, opens a blank agent entry and fills it. NextPhoto runs before btn_take_photo
        /// because it sets the file the camera gives back next. An empty shop name is allowed, for
        /// the validation test.
        /// </summary>
        static void Fill_New_Agent(string shop)
        {
            Open("cv_agent", "cv_agent_entry");
            Do("tap btn_new");
            Do("type et_shop_name " + shop);
            Do("type et_agent_name Mary");
            Do("type et_contact1 0711000001");
            Do("type et_contact2 0711000002");
            // The first test expects position 1 of each spinner to store the code of row 1 of the
            // seeded Agent_Type or Agent_Product_Type list.
            Do("pick spinner_type 1");
            Do("pick spinner_product 1");
            NextPhoto();
            Do("tap btn_take_photo");
        }

        /// <summary>
        /// Tapping send opens a confirmation dialog. The screen returned after btn_yes holds the
        /// success or validation message.
        /// </summary>
        static string Send()
        {
            Do("tap btn_send");
            return Do("tap btn_yes");
        }

        [Fact]
        public void New_agent_is_saved_with_its_types_position_and_photo()
        {
            Fill_New_Agent("Mary Stores");
            Assert.Contains("Agent saved successfully", Send());
            var a = Store.Agents.Single();
            // The test never types a latitude, so "-1.2921" is the position the app filled in
            // itself. "demo" is the user id that SignIn types.
            Assert.Equal(("Mary Stores", "0711000002", "-1.2921", "demo"), (a._shop_name, a._contact2, a._lat, a._eby));
            Assert.Equal(Store.Lists["Agent_Type"][1]._Code, a._agent_type_id);
            Assert.Equal(Store.Lists["Agent_Product_Type"][1]._Code, a._agent_product_type_id);
            // The photo is stored under "agent/" plus the reference number, the key the /images
            // route serves.
            Assert.True(Store.Images.ContainsKey("agent/" + a._ref_no));
        }

        [Fact]
        public void Each_empty_field_gets_its_own_message()
        {
            Fill_New_Agent("");
            Assert.Contains("Please enter shop name.", Send());
            Do("tap button1");
            Do("type et_shop_name Mary Stores");
            // After button1 closes the first message, contact 2 is left blank. This shows each
            // field is checked with its own message, and Store.Agents proves no attempt was saved.
            Do("type et_contact2  ");
            Assert.Contains("Please enter contact number 2.", Send());
            Assert.Empty(Store.Agents);
        }

        [Fact]
        public void Send_without_a_position_asks_for_gps_before_the_dialog()
        {
            Fill_New_Agent("Mary Stores");
            Do("type et_gps_latitude  ");
            string screen = Do("tap btn_send");
            Assert.Contains("Please add GPS location for customer from GPS button.", screen);
            // With no #btn_yes on the screen, the GPS check must run before the confirmation
            // dialog opens.
            Assert.DoesNotContain("#btn_yes", screen);
        }

        [Fact]
        public void Agent_is_edited_through_the_search_then_deleted()
        {
            Fill_New_Agent("Mary Stores");
            Send();
            Do("tap button1");
            string search = Do("tap btn_edit");
            Assert.Contains("Total Agent : 1", search);
            Assert.Contains("Contact Number 2 : 0711000002", search);
            string form = Do("item lv_visit 0");
            Assert.Contains("#et_shop_name EditText \"Mary Stores\"", form);
            Do("type et_agent_name Jane");
            Assert.Contains("successfully", Send());
            // Exactly one agent remains after the edit, so sending from the search-opened form
            // updates the record rather than adding one.
            Assert.Equal("Jane", Store.Agents.Single()._agent_name);

            Do("tap button1");
            Do("tap btn_edit");
            Do("item lv_visit 0");
            Do("tap btn_delete");
            Do("tap btn_yes");
            Assert.Empty(Store.Agents);
        }

        [Fact]
        public void Gps_button_moves_the_agent_on_the_map()
        {
            Fill_New_Agent("Mary Stores");
            Do("tap btn_loc");
            // In the maptap the latitude comes first. Saving copies the tapped point back into the
            // entry form's fields.
            Do("maptap map_container -0.5 35.2");
            Assert.Contains("#et_gps_latitude EditText \"-0.5\"", Do("tap btn_save"));
        }

        [Fact]
        public void Agent_report_lists_the_agents()
        {
            Fill_New_Agent("Mary Stores");
            Send();
            // The two backs lead to the screen that holds the cv_agent_report card. LastReport
            // reads the file named in the last intent the phone printed.
            Do("back");
            Do("back");
            Do("tap cv_agent_report");
            Do("tap btn_report");
            Assert.Contains("Mary Stores", LastReport());
        }
    }
}
