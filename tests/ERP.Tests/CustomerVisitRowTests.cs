/*
 * Drives the customer-visit inside-row screen through text commands and checks the static list
 * MyStatic_Class._list_visit_inside_data, to which the screen adds rows, in which it replaces them
 * and from which it removes them. Each test signs in, starts
 * LT_Customer_Visit_Inside_Add_Activity, picks spinners and taps btn_order or btn_cancel, then
 * reads the list. The list is static and outlives a test, so the constructor clears it first.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    public class CustomerVisitRowTests : AppTest
    {
        /// <summary>
        /// Clears the static row list before each test, so that rows left by an earlier test cannot
        /// break the Single and Empty asserts of the next.
        /// </summary>
        public CustomerVisitRowTests() => MyStatic_Class._list_visit_inside_data.Clear();

        /// <summary>
        /// Picks category index 1, type index 1 and flock index 2, types the placement size and
        /// taps btn_order, returning the text Do gives back for that tap, where the save message
        /// appears.
        /// </summary>
        static string Add_Row(string placement)
        {
            Do("pick spinner_category 1");
            Do("pick spinner_type 1");
            Do("pick spinner_flock_type 2");
            Do("type edittxt_placement_size " + placement);
            return Do("tap btn_order");
        }

        [Fact]
        public void Order_adds_the_row_with_the_type_of_the_picked_category()
        {
            SignIn();
            Do("start LT_Customer_Visit_Inside_Add_Activity");
            // After category index 1 is picked, spinner_type shows its first entry and its item
            // count; Add_Row then picks index 1 of that list, which the row records as type 5,
            // Mortality.
            Assert.Contains("#spinner_type Spinner \"Vaccination\" (2 items)", Do("pick spinner_category 1"));
            Assert.Contains("Successfully added with your list.", Add_Row("500"));
            var row = MyStatic_Class._list_visit_inside_data.Single();
            Assert.Equal(("2", "Health", "5", "Mortality", "3", "SASSO", "500"),
                (row._cat_id, row._cat_name, row._type_id, row._type_name, row._flock_id, row._flock_name, row._placement_size));
        }

        [Fact]
        public void Same_category_type_and_flock_replace_the_row_and_cancel_removes_it()
        {
            SignIn();
            Do("start LT_Customer_Visit_Inside_Add_Activity");
            Add_Row("500");
            // Adding again with the same category, type and flock indexes replaces the first row
            // instead of adding a second, so Single finds only the placement 600.
            Do("start LT_Customer_Visit_Inside_Add_Activity");
            Add_Row("600");
            Assert.Equal("600", MyStatic_Class._list_visit_inside_data.Single()._placement_size);
            Do("start LT_Customer_Visit_Inside_Add_Activity");
            Do("pick spinner_category 1");
            Do("pick spinner_type 1");
            Do("pick spinner_flock_type 2");
            // With the same three picks, btn_cancel removes the matching row.
            Assert.Contains("Successfully remove from your list.", Do("tap btn_cancel"));
            Assert.Empty(MyStatic_Class._list_visit_inside_data);
        }

        [Fact]
        public void Option_2_fills_the_form_and_reselects_the_type_saving_replaces_and_cancel_removes_the_opened_entry()
        {
            // Seeds the row that option 2 opens; the JSON passed to the screen carries the same
            // category, type and flock ids.
            MyStatic_Class._list_visit_inside_data.Add(new BO.LT_Visit_Inside_BO { _cat_id = "3", _type_id = "7", _flock_id = "2" });
            SignIn();
            string form = Do("start LT_Customer_Visit_Inside_Add_Activity option:int=2 LT_Visit_Inside_BO="
                + "{\"_cat_id\":\"3\",\"_type_id\":\"7\",\"_flock_id\":\"2\",\"_placement_size\":\"250\",\"_egg_coll\":\"90\"}");
            Assert.Contains("#spinner_category Spinner \"Sales\"", form);
            Assert.Contains("#spinner_type Spinner \"Egg Sales\"", form);
            Assert.Contains("#spinner_flock_type Spinner \"Layer\"", form);
            Assert.Contains("#edittxt_egg_coll EditText \"90\"", form);
            // Re-picks flock index 2, which the first test shows is flock id 3, so the save moves
            // the opened row from flock 2 to flock 3; the list still has one row, so the opened
            // entry was replaced, and the typed egg count 90 was kept.
            Do("pick spinner_flock_type 2");
            Do("tap btn_order");
            var row = MyStatic_Class._list_visit_inside_data.Single();
            Assert.Equal(("7", "3", "90"), (row._type_id, row._flock_id, row._egg_coll));

            // Second round: the list now holds the flock 3 row plus a reseeded flock 2 row. The
            // flock 2 row is opened, flock index 2 (id 3) is picked and cancel is tapped; the row
            // left has flock 3, so cancel removed the opened entry, not the row matching the new
            // picks.
            MyStatic_Class._list_visit_inside_data.Add(new BO.LT_Visit_Inside_BO { _cat_id = "3", _type_id = "7", _flock_id = "2" });
            Do("start LT_Customer_Visit_Inside_Add_Activity option:int=2 LT_Visit_Inside_BO={\"_cat_id\":\"3\",\"_type_id\":\"7\",\"_flock_id\":\"2\"}");
            Do("pick spinner_flock_type 2");
            Do("tap btn_cancel");
            Assert.Equal("3", MyStatic_Class._list_visit_inside_data.Single()._flock_id);
        }
    }
}
