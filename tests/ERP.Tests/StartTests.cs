/*
 * Checks the sign-in screen: an empty password is refused on the device, a wrong one shows the
 * server's message and stores no user, and a good one stores the user, sets the employee id, fills
 * the location list and opens the main menu.
 */
using Xunit;

namespace ERP.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void Wrong_password_is_refused_with_the_servers_message_and_nothing_is_stored()
        {
            string screen = SignIn("wrong");
            Assert.Contains("== LT_Login_Activity ==", screen);
            Assert.Contains("Invalid user id or password.", screen);
            Assert.Null(new DataBase().LT_User_Own_Info_Select()._uid);
        }

        [Fact]
        public void Empty_password_is_refused_before_the_server_is_asked()
        {
            // Starts the launcher screen directly instead of calling SignIn, so only the user id
            // is typed and the password stays empty.
            Android.Phone.Start(Android.Phone.MainLauncher(typeof(MyStatic_Class).Assembly));
            Do("type et_user_id demo");
            Assert.Contains("Please enter user id and password.", Do("tap btn_login"));
        }

        [Fact]
        public void Sign_in_stores_the_user_and_lists_and_opens_the_main_menu()
        {
            string screen = SignIn();
            Assert.Contains("== LT_MainMenu_Activity ==", screen);
            Assert.Contains("\"Demo Officer\"", screen);
            var me = new DataBase().LT_User_Own_Info_Select();
            Assert.Equal("demo", me._uid);
            Assert.Equal(System.DateTime.Today.ToString("yyyy-MM-dd"), me._login_date);
            Assert.Equal("E001", MyStatic_Class._User_EmpID);
            var locations = new TempDatabase_Update().Get_SalesLocation_List_With_All();
            Assert.Equal(("0", "All"), (locations[0]._Code, locations[0]._Name));
            // The stored location list has one row more than the server list because "All" with
            // code "0" is placed first.
            Assert.Equal(Store.Lists["SalesLocation"].Count + 1, locations.Count);
        }
    }
}
