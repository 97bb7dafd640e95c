/*
 * Starts the action bar screen on a fresh phone and checks the toast it shows.
 */
using Xunit;

namespace ERP.Tests
{
    public class FoundationTests : PhoneTest
    {
        [Fact]
        public void Action_bar_screen_shows_its_toast()
        {
            Assert.Contains("toast: \"Action Bar Function\"", Do("start PCL_ActionBar_Activity"));
        }
    }
}
