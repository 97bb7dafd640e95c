/*
 * Tests for the contact person search and entry screens. They start the activities directly with a
 * contact person serialized as a JSON extra and run against the seeded contact persons. They check
 * the result returned to the caller, the records on the server, and the messages for a null reply,
 * a failed connection and invalid input.
 */
using System.Linq;
using Android;
using BO;
using Newtonsoft.Json;
using Xunit;

namespace ERP.Tests
{
    public class ContactPersonTests : AppTest
    {
        /// <summary>
        /// The entry screen receives the contact person as the JSON extra "LT_Customer_CP_BO", the
        /// same key the search screen uses for its result.
        /// </summary>
        static string Entry(LT_Customer_CP_BO cp) => Do("start LT_Customer_CP_Entry_Activity LT_Customer_CP_BO=" + JsonConvert.SerializeObject(cp));

        [Fact]
        public void Contact_persons_of_a_customer_are_searched_by_name_or_mobile_and_a_row_is_returned()
        {
            SignIn();
            Assert.Contains("(2 rows)", Do("start LT_Customer_CP_Search_Activity LT_Customer_CP_BO={\"_cid\": \"C001\"}"));
            // Upper-case "RUTH" still finds "Ruth Wanjiku", so the name filter ignores case. The
            // same box also matches a mobile number.
            Assert.Contains("[0] 2 | 1 | Name : Ruth Wanjiku", Do("query sv_customer RUTH"));
            string screen = Do("query sv_customer 0712000101");
            Assert.Contains("Total Contact Person : 1", screen);
            Assert.Contains("Name : John Kamau", screen);
            // Tapping a row closes the search screen and returns Ok with that row serialized. The
            // row's _ref is "1".
            Assert.DoesNotContain("LT_Customer_CP_Search_Activity", Do("item lv_customer 0"));
            Assert.Equal(Android.App.Result.Ok, Phone.LastResult.code);
            Assert.Equal("1", JsonConvert.DeserializeObject<LT_Customer_CP_BO>(Phone.LastResult.data.GetStringExtra("LT_Customer_CP_BO"))._ref);
        }

        [Fact]
        public void A_null_or_failed_contact_person_load_shows_no_record_or_the_error()
        {
            SignIn();
            // Null_Service answers the load with null, which the screen shows as "No Record
            // Found.". Once that server is disposed, the app points at a port where the test
            // expects the connection to be refused.
            var none = Null_Service();
            const string start = "start LT_Customer_CP_Search_Activity LT_Customer_CP_BO={\"_cid\": \"C001\"}";
            Assert.Contains("No Record Found.", Do(start));
            none.DisposeAsync().AsTask().GetAwaiter().GetResult();
            MyStatic_Class._Service_URL = "http://127.0.0.1:1/";
            Assert.Contains("Connection refused", Do(start));
        }

        [Fact]
        public void New_contact_person_is_saved_then_updated_and_deleted_by_its_reference()
        {
            SignIn();
            var cp = new LT_Customer_CP_BO { _cid = "C002", _cnm = "Nakuru Broilers Ltd" };
            // A contact person with no _ref opens as a new record, with no delete button.
            Assert.DoesNotContain("#btn_delete", Entry(cp));
            Do("type et_contact_person_name Jane Doe");
            Do("type et_contact_person_mobile 0700000001");
            Do("tap btn_send");
            Assert.DoesNotContain("LT_Customer_CP_Entry_Activity", Do("tap button1"));
            // NextId gives one past the highest numeric ref in the list, so the new record gets
            // "5". button1 confirms the send, and the entry screen closes after the save.
            cp = Store.ContactPersons.Single(x => x._ref == "5");
            Assert.Equal(("C002", "Jane Doe", "0700000001", "demo"), (cp._cid, cp._pnm, cp._pmo, cp._eby));

            // Opening the stored record by its ref puts the screen in edit mode, so the send
            // updates "5" and btn_delete removes it.
            Entry(cp);
            Do("type et_contact_person_mobile 0700000002");
            Do("tap btn_send");
            Do("tap button1");
            Assert.Equal("0700000002", Store.ContactPersons.Single(x => x._ref == "5")._pmo);

            Entry(cp);
            Do("tap btn_delete");
            Do("tap button1");
            Assert.DoesNotContain(Store.ContactPersons, x => x._ref == "5");
        }

        [Fact]
        public void Empty_customer_name_and_no_network_are_refused_and_nothing_is_sent()
        {
            SignIn();
            Entry(new LT_Customer_CP_BO { _cid = "C002" });
            Do("type et_contact_person_name Jane Doe");
            Do("tap btn_send");
            // button1 first confirms the send, and only then does the missing-customer-name
            // message appear. The next button1 dismisses that message.
            Assert.Contains("Please eneter customer name.", Do("tap button1"));
            Do("tap button1");
            Do("net off");
            // With the network off, the message appears straight away on btn_send. The count stays
            // at the four seeded records, so nothing reached the server.
            Assert.Contains("Please check your internet connection to send data to server.", Do("tap btn_send"));
            Assert.Equal(4, Store.ContactPersons.Count);
        }
    }
}
