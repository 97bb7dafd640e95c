/*
 * Lets the user add, edit or remove one flock entry (flock type, breed and a set of figures) in
 * the shared MyStatic_Class._list_farmer_visit_inside_data list, then closes with Result.Ok.
 * OnCreate binds the views and loads the flock and breed lists into two spinners. When the
 * "option" extra is 2, it also deserializes the entry passed as JSON and fills the form from it.
 * Choosing a flock type runs Load_Type, which shows only that type's rows and reloads the breed
 * spinner for that type. Saving replaces any entry with the same flock and breed codes and appends
 * the form's values as strings; cancelling removes one matching entry.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using BO;

namespace ERP
{
    /// <summary>
    /// Orientation and ScreenSize are handled by the activity itself, so rotating the device does
    /// not recreate it. Option, the loaded lists, _breed_type_id and the typed values therefore
    /// survive a rotation.
    /// </summary>
    [Activity(Label = "Product Details", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Farmer_Visit_Inside_Add_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the stored own-user record. Its _login_date is the starting
        /// placement date for a new entry.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        #region Control
        /// <summary>
        /// The flock spinner drives which rows are visible and which breed list is loaded. Both
        /// spinners' positions index into _list_flock_type and _list_breed_type.
        /// </summary>
        Spinner spinner_flock_type, spinner_breed_type;
        /// <summary>
        /// Row containers that the Control_For_* methods show or hide per flock type.
        /// lout_male_alive and lout_female_alive are shown by every flock type and are never
        /// hidden.
        /// </summary>
        LinearLayout lout_placement_date, lout_placement_size, lout_placement_size_male, lout_placement_size_female
            , lout_curr_folk_size, lout_curr_folk_size_male, lout_curr_folk_size_female, lout_age_days, lout_age_week
            , lout_avg_weight, lout_avg_weight_male, lout_avg_weight_female, lout_mortality_total, lout_mortality_7days
            , lout_mortality_male, lout_mortality_female, lout_egg_coll_week, lout_egg_consume_week, lout_egg_sold_week
            , lout_avg_sale_per_egg, lout_avg_sale_price_male, lout_avg_sale_price_female, lout_sales_price_per_chicken, lout_female_chk_sold_week
            , lout_female_chk_sold_total, lout_male_chk_sold_total, lout_male_consumed, lout_female_consumed, lout_male_gifted
            , lout_female_gifted, lout_vaccine_cost, lout_add_feed_cost, lout_avg_sales_age, lout_house_size_big, lout_house_size_small
            , lout_male_alive, lout_female_alive;

        /// <summary>
        /// Shows the placement date as text. A tap opens the picker, and the text is saved
        /// unchanged as Placement_Date.
        /// </summary>
        TextView tv_placement_date;
        /// <summary>
        /// Input boxes whose trimmed text becomes the saved entry's string fields. In edit mode
        /// they are filled from the passed entry.
        /// </summary>
        EditText et_placement_size, et_placement_size_male, et_placement_size_female, et_curr_folk_size, et_curr_folk_size_male, et_curr_folk_size_female
            , et_age_days, et_age_week, et_avg_weight, et_avg_weight_male, et_avg_weight_female, et_mortality_total, et_mortality_7days, et_mortality_male, et_mortality_female
            , et_egg_coll_week, et_egg_consume_week, et_egg_sold_week, et_avg_sale_per_egg, et_avg_sale_price_male, et_avg_sale_price_female, et_sales_price_per_chicken
            , et_female_chk_sold_week, et_female_chk_sold_total, et_male_chk_sold_total, et_male_consumed, et_female_consumed, et_male_gifted, et_female_gifted
            , et_vaccine_cost, et_add_feed_cost, et_avg_sales_age, et_house_size_big, et_house_size_small, et_male_alive, et_female_alive;

        /// <summary>
        /// Holds the most recently created date picker. A new one is built on every tap.
        /// </summary>
        DatePickerFragment dialog;
        /// <summary>
        /// 2 means edit the entry passed in the intent. Any other value, including the default 1
        /// when the extra is absent, means add a new entry.
        /// </summary>
        int Option;
        Button btn_cancel, btn_order;
        LinearLayout lout_button;
        #endregion

        /// <summary>
        /// Breed code of the entry being edited. It stays empty in add mode, so Load_Type only
        /// reselects a breed after rebinding when editing.
        /// </summary>
        string _breed_type_id = "";
        /// <summary>
        /// The entry being edited, taken from the intent in edit mode. Its Flock_Type_ID and
        /// Breed_Unique_ID are the keys the buttons use to find the list entry to replace or
        /// remove.
        /// </summary>
        BO.Farmer_Visit_Inside_BO _pre_obj = new BO.Farmer_Visit_Inside_BO();


        /// <summary>
        /// The order matters. FindViews must bind the controls before HandleEvents fills the
        /// spinners. HandleEvents must load the flock and breed lists before
        /// Populate_Flock_Details looks up spinner positions in them.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The action bar is hidden. The screen title is set on the item_title view in
            // FindViews.
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lt_activity_farmer_visit_inside_add);

            // Read before FindViews and HandleEvents so the mode is known before the spinners and
            // buttons are wired.
            Option = Intent.GetIntExtra("option", 1);

            FindViews();
            HandleEvents();
            
            if (Option == 2)
            {
                // The entry arrives as JSON under the key "Farmer_Visit_Inside_BO". It is kept in
                // _pre_obj because both buttons use its original codes later.
                _pre_obj = JsonConvert.DeserializeObject<BO.Farmer_Visit_Inside_BO>(Intent.GetStringExtra("Farmer_Visit_Inside_BO"));
                Populate_Flock_Details(_pre_obj);
            }

        }

        private void FindViews()
        {
            // Any exception here stops binding partway and is swallowed. The controls not yet
            // found stay null and fail later when used.
            try
            {
                // Loads the signed-in user's record so HandleEvents can use its login date as the
                // default placement date.
                _me = new DataBase().LT_User_Own_Info_Select();

                TextView tv_title = FindViewById<TextView>(Resource.Id.item_title);
                // The title is fixed text and does not depend on add or edit mode.
                tv_title.Text = "Flock Information";

                spinner_flock_type = FindViewById<Spinner>(Resource.Id.spinner_flock_type);
                spinner_breed_type = FindViewById<Spinner>(Resource.Id.spinner_breed_type);

                spinner_flock_type = FindViewById<Spinner>(Resource.Id.spinner_flock_type);

                lout_placement_date = FindViewById<LinearLayout>(Resource.Id.lout_placement_date);
                lout_placement_size = FindViewById<LinearLayout>(Resource.Id.lout_placement_size);
                lout_placement_size_male = FindViewById<LinearLayout>(Resource.Id.lout_placement_size_male);
                lout_placement_size_female = FindViewById<LinearLayout>(Resource.Id.lout_placement_size_female);
                lout_curr_folk_size = FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size);
                lout_curr_folk_size_male = FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size_male);
                lout_curr_folk_size_female = FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size_female);
                lout_age_days = FindViewById<LinearLayout>(Resource.Id.lout_age_days);
                lout_age_week = FindViewById<LinearLayout>(Resource.Id.lout_age_week);
                lout_avg_weight = FindViewById<LinearLayout>(Resource.Id.lout_avg_weight);
                lout_avg_weight_male = FindViewById<LinearLayout>(Resource.Id.lout_avg_weight_male);
                lout_avg_weight_female = FindViewById<LinearLayout>(Resource.Id.lout_avg_weight_female);
                lout_mortality_total = FindViewById<LinearLayout>(Resource.Id.lout_mortality_total);
                lout_mortality_7days = FindViewById<LinearLayout>(Resource.Id.lout_mortality_7days);
                lout_mortality_male = FindViewById<LinearLayout>(Resource.Id.lout_mortality_male);
                lout_mortality_female = FindViewById<LinearLayout>(Resource.Id.lout_mortality_female);
                lout_egg_coll_week = FindViewById<LinearLayout>(Resource.Id.lout_egg_coll_week);
                lout_egg_consume_week = FindViewById<LinearLayout>(Resource.Id.lout_egg_consume_week);
                lout_egg_sold_week = FindViewById<LinearLayout>(Resource.Id.lout_egg_sold_week);
                lout_avg_sale_per_egg = FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_per_egg);
                lout_avg_sale_price_male = FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_price_male);
                lout_avg_sale_price_female = FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_price_female);
                lout_sales_price_per_chicken = FindViewById<LinearLayout>(Resource.Id.lout_sales_price_per_chicken);
                lout_female_chk_sold_week = FindViewById<LinearLayout>(Resource.Id.lout_female_chk_sold_week);
                lout_female_chk_sold_total = FindViewById<LinearLayout>(Resource.Id.lout_female_chk_sold_total);
                lout_male_chk_sold_total = FindViewById<LinearLayout>(Resource.Id.lout_male_chk_sold_total);
                lout_male_consumed = FindViewById<LinearLayout>(Resource.Id.lout_male_consumed);
                lout_female_consumed = FindViewById<LinearLayout>(Resource.Id.lout_female_consumed);
                lout_male_gifted = FindViewById<LinearLayout>(Resource.Id.lout_male_gifted);
                lout_female_gifted = FindViewById<LinearLayout>(Resource.Id.lout_female_gifted);
                lout_vaccine_cost = FindViewById<LinearLayout>(Resource.Id.lout_vaccine_cost);
                lout_add_feed_cost = FindViewById<LinearLayout>(Resource.Id.lout_add_feed_cost);
                lout_avg_sales_age = FindViewById<LinearLayout>(Resource.Id.lout_avg_sales_age);
                lout_house_size_big = FindViewById<LinearLayout>(Resource.Id.lout_house_size_big);
                lout_house_size_small = FindViewById<LinearLayout>(Resource.Id.lout_house_size_small);
                lout_male_alive = FindViewById<LinearLayout>(Resource.Id.lout_male_alive);
                lout_female_alive = FindViewById<LinearLayout>(Resource.Id.lout_female_alive);

                tv_placement_date = FindViewById<TextView>(Resource.Id.tv_placement_date);
                et_placement_size = FindViewById<EditText>(Resource.Id.et_placement_size);
                et_placement_size_male = FindViewById<EditText>(Resource.Id.et_placement_size_male);
                et_placement_size_female = FindViewById<EditText>(Resource.Id.et_placement_size_female);
                et_curr_folk_size = FindViewById<EditText>(Resource.Id.et_curr_folk_size);
                et_curr_folk_size_male = FindViewById<EditText>(Resource.Id.et_curr_folk_size_male);
                et_curr_folk_size_female = FindViewById<EditText>(Resource.Id.et_curr_folk_size_female);
                et_age_days = FindViewById<EditText>(Resource.Id.et_age_days);
                et_age_week = FindViewById<EditText>(Resource.Id.et_age_week);
                et_avg_weight = FindViewById<EditText>(Resource.Id.et_avg_weight);
                et_avg_weight_male = FindViewById<EditText>(Resource.Id.et_avg_weight_male);
                et_avg_weight_female = FindViewById<EditText>(Resource.Id.et_avg_weight_female);
                et_mortality_total = FindViewById<EditText>(Resource.Id.et_mortality_total);
                et_mortality_7days = FindViewById<EditText>(Resource.Id.et_mortality_7days);
                et_mortality_male = FindViewById<EditText>(Resource.Id.et_mortality_male);
                et_mortality_female = FindViewById<EditText>(Resource.Id.et_mortality_female);
                et_egg_coll_week = FindViewById<EditText>(Resource.Id.et_egg_coll_week);
                et_egg_consume_week = FindViewById<EditText>(Resource.Id.et_egg_consume_week);
                et_egg_sold_week = FindViewById<EditText>(Resource.Id.et_egg_sold_week);
                et_avg_sale_per_egg = FindViewById<EditText>(Resource.Id.et_avg_sale_per_egg);
                et_avg_sale_price_male = FindViewById<EditText>(Resource.Id.et_avg_sale_price_male);
                et_avg_sale_price_female = FindViewById<EditText>(Resource.Id.et_avg_sale_price_female);
                et_sales_price_per_chicken = FindViewById<EditText>(Resource.Id.et_sales_price_per_chicken);
                et_female_chk_sold_week = FindViewById<EditText>(Resource.Id.et_female_chk_sold_week);
                et_female_chk_sold_total = FindViewById<EditText>(Resource.Id.et_female_chk_sold_total);
                et_male_chk_sold_total = FindViewById<EditText>(Resource.Id.et_male_chk_sold_total);
                et_male_consumed = FindViewById<EditText>(Resource.Id.et_male_consumed);
                et_female_consumed = FindViewById<EditText>(Resource.Id.et_female_consumed);
                et_male_gifted = FindViewById<EditText>(Resource.Id.et_male_gifted);
                et_female_gifted = FindViewById<EditText>(Resource.Id.et_female_gifted);
                et_vaccine_cost = FindViewById<EditText>(Resource.Id.et_vaccine_cost);
                et_add_feed_cost = FindViewById<EditText>(Resource.Id.et_add_feed_cost);
                et_avg_sales_age = FindViewById<EditText>(Resource.Id.et_avg_sales_age);
                et_house_size_big = FindViewById<EditText>(Resource.Id.et_house_size_big);
                et_house_size_small = FindViewById<EditText>(Resource.Id.et_house_size_small);
                et_male_alive = FindViewById<EditText>(Resource.Id.et_male_alive);
                et_female_alive = FindViewById<EditText>(Resource.Id.et_female_alive);

                btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
                btn_order = FindViewById<Button>(Resource.Id.btn_order);

                ScrollView sc_main = FindViewById<ScrollView>(Resource.Id.sc_main);
                // Requests focus on the scroll view once every control is bound.
                sc_main.RequestFocus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Spinner row i corresponds to element i of these lists. The button handlers and
        /// Populate_Flock_Details rely on that to turn a position into a code. _list_breed_type is
        /// replaced whenever Load_Type runs.
        /// </summary>
        List<BO.Master_BO> _list_flock_type = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_breed_type = new List<BO.Master_BO>();

        private void HandleEvents()
        {
            // Initial lists from the local temporary store. The breed list is only a starting
            // value until the flock spinner's first selection triggers Load_Type.
            _list_flock_type = new TempDatabase_Update().Get_Farmer_Visit_Flock_Type();
            _list_breed_type = new TempDatabase_Update().Get_Farmer_Visit_Breed_Type();

            // Each spinner is bound from the list held in its matching field, which keeps
            // positions and list indexes aligned.
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_flock_type, _list_flock_type);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_breed_type, _list_breed_type);

            // Android raises ItemSelected for a spinner's initial selection as well as for user
            // choices. Load_Type therefore also runs once the flock spinner is first laid out, and
            // again after Populate_Flock_Details changes the selection.
            spinner_flock_type.ItemSelected += spinner_flock_type_ItemSelected;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;

            // A new entry starts with the login date. In edit mode Populate_Flock_Details
            // overwrites it with the stored date.
            tv_placement_date.Text = _me._login_date;
            // A tap opens the picker on the date currently shown. The second argument is passed
            // through but not read by ShowDatePickerDialog.
            tv_placement_date.Click += delegate { ShowDatePickerDialog(tv_placement_date, 1); };
        }


        /// <summary>
        /// Opens a date picker that starts on the date in tv_control, and on today when that text
        /// is empty. The chosen day comes back through OnDateSet.
        /// </summary>
        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // Non-empty text must parse with Convert.ToDateTime. If it does not, the exception
                // is swallowed and no picker appears.
                if (tv_control.Text == "")
                    dialog = new DatePickerFragment(this, DateTime.Now, this);
                else
                    dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);

                // The fragment is shown with no tag.
                dialog.Show(FragmentManager, null);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Called by the picker through the listener passed as its third argument.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker reports months from 0, so monthOfYear 0 becomes month 1 and 11
            // becomes 12.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }
        /// <summary>
        /// Writes the chosen date back to the placement date row, the only date field on this
        /// screen.
        /// </summary>
        void UpdateDisplay(DateTime selectedDate)
        {
            // yyyy-MM-dd is the text later saved as Placement_Date and parsed back by
            // ShowDatePickerDialog on the next tap.
            tv_placement_date.Text = selectedDate.ToString("yyyy-MM-dd");
        }


        /// <summary>
        /// This button removes the entry from the shared visit list. It removes the first entry
        /// whose flock type and breed codes match the current spinner selections (in edit mode,
        /// those of the entry being edited), and does not touch the fields.
        /// </summary>
        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // A spinner with no selection reports position -1. The list lookup then throws,
                // the catch swallows it, and the screen stays open.
                string flock_type_id = _list_flock_type[spinner_flock_type.SelectedItemPosition]._Code;
                string breed_type_id = _list_breed_type[spinner_breed_type.SelectedItemPosition]._Code;
                // In edit mode the stored codes are used rather than the spinners. This way the
                // entry opened for editing is removed even if the user changed either spinner.
                if (Option == 2) { flock_type_id = _pre_obj.Flock_Type_ID; breed_type_id = _pre_obj.Breed_Unique_ID; }

                // A null shared list is skipped. The toast and close below still happen.
                if(MyStatic_Class._list_farmer_visit_inside_data != null)
                {
                    // Only the first match is removed, even if several entries share the pair.
                    foreach (Farmer_Visit_Inside_BO _item in MyStatic_Class._list_farmer_visit_inside_data)
                    {
                        if(_item.Flock_Type_ID == flock_type_id && _item.Breed_Unique_ID == breed_type_id)
                        {
                            // The loop breaks right after Remove. Continuing to enumerate a List
                            // after it changes would throw InvalidOperationException.
                            MyStatic_Class._list_farmer_visit_inside_data.Remove(_item);
                            break;
                        }
                    }
                }
                // The message appears whether or not an entry matched.
                Toast.MakeText(this, "Successfully remove from your list.", ToastLength.Short).Show();
                // Result.Ok lets the calling screen know the shared list may have changed.
                this.SetResult(Result.Ok);
                Finish();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Saving works as replace-or-add. Any entry with the same flock and breed codes is removed
        /// first, then a fresh one is appended. This keeps one entry per flock and breed pair from
        /// this screen. In edit mode the entry being edited is removed too, so changing either
        /// spinner replaces it.
        /// </summary>
        private void Btn_order_Click(object sender, EventArgs e)
        {
            // Any exception below is swallowed before Finish. A failed save leaves the screen open
            // with no message.
            try
            {
                // These are the codes of the new entry. A position of -1 from an empty spinner
                // throws here, so nothing is saved.
                string flock_type_id = _list_flock_type[spinner_flock_type.SelectedItemPosition]._Code;
                string breed_type_id = _list_breed_type[spinner_breed_type.SelectedItemPosition]._Code;

                if (MyStatic_Class._list_farmer_visit_inside_data != null)
                {
                    // RemoveAll runs outside any enumeration. It drops every entry with the
                    // original codes, so an edit that changed flock or breed does not leave the
                    // old entry behind.
                    if (Option == 2)
                        MyStatic_Class._list_farmer_visit_inside_data.RemoveAll(x => x.Flock_Type_ID == _pre_obj.Flock_Type_ID && x.Breed_Unique_ID == _pre_obj.Breed_Unique_ID);
                    // This second pass removes the first other entry that already has the newly
                    // chosen pair. It breaks after Remove for the same enumeration reason as in
                    // Btn_cancel_Click.
                    foreach (Farmer_Visit_Inside_BO _item in MyStatic_Class._list_farmer_visit_inside_data)
                    {
                        if (_item.Flock_Type_ID == flock_type_id && _item.Breed_Unique_ID == breed_type_id)
                        {
                            MyStatic_Class._list_farmer_visit_inside_data.Remove(_item);
                            break;
                        }
                    }
                }

                // A new object is built from the form. _pre_obj is never changed, so the edited
                // entry is replaced rather than updated in place.
                Farmer_Visit_Inside_BO _local_bo = new Farmer_Visit_Inside_BO();
                // Codes and names are read from the same positions as above. The list stores both
                // the code and its display name.
                _local_bo.Flock_Type_ID = _list_flock_type[spinner_flock_type.SelectedItemPosition]._Code;
                _local_bo.Flock_TypeName = _list_flock_type[spinner_flock_type.SelectedItemPosition]._Name;
                _local_bo.Breed_Unique_ID = _list_breed_type[spinner_breed_type.SelectedItemPosition]._Code;
                _local_bo.Breed_Type_Name = _list_breed_type[spinner_breed_type.SelectedItemPosition]._Name;
                // The date text is saved as shown, either the login date as received or yyyy-MM-dd
                // after a pick.
                _local_bo.Placement_Date = tv_placement_date.Text.Trim();
                // Every field is copied whether or not its row is visible for the chosen flock
                // type. Values typed or loaded into hidden rows are saved too, and untouched boxes
                // save as empty strings.
                _local_bo.Placement_Size = et_placement_size.Text.Trim();
                _local_bo.Placement_Size_Male = et_placement_size_male.Text.Trim();
                _local_bo.Placement_Size_Female = et_placement_size_female.Text.Trim();
                _local_bo.Current_Flock_Size = et_curr_folk_size.Text.Trim();
                _local_bo.Current_Flock_Size_Male = et_curr_folk_size_male.Text.Trim();
                _local_bo.Current_Flock_Size_Female = et_curr_folk_size_female.Text.Trim();
                _local_bo.Age_Days = et_age_days.Text.Trim();
                _local_bo.Age_Week = et_age_week.Text.Trim();
                _local_bo.Average_Weight = et_avg_weight.Text.Trim();
                _local_bo.Average_Weight_Male = et_avg_weight_male.Text.Trim();
                _local_bo.Average_Weight_Female = et_avg_weight_female.Text.Trim();
                _local_bo.Mortality_Total = et_mortality_total.Text.Trim();
                _local_bo.Mortality_SevenDays = et_mortality_7days.Text.Trim();
                _local_bo.Mortality_Male = et_mortality_male.Text.Trim();
                _local_bo.Mortality_Female = et_mortality_female.Text.Trim();
                _local_bo.Egg_Collected = et_egg_coll_week.Text.Trim();
                _local_bo.Egg_Consumed = et_egg_consume_week.Text.Trim();
                _local_bo.Egg_Sold = et_egg_sold_week.Text.Trim();
                _local_bo.Egg_Sales_Price = et_avg_sale_per_egg.Text.Trim();
                _local_bo.Chicken_Sales_Price = et_sales_price_per_chicken.Text.Trim();
                _local_bo.Chicken_Sales_Price_Male = et_avg_sale_price_male.Text.Trim();
                _local_bo.Chicken_Sales_Price_Female = et_avg_sale_price_female.Text.Trim();
                _local_bo.Female_Chk_Sold_Per_Week = et_female_chk_sold_week.Text.Trim();
                _local_bo.Female_Chk_Sold_Total = et_female_chk_sold_total.Text.Trim();
                _local_bo.Male_Chk_Sold_Total = et_male_chk_sold_total.Text.Trim();
                _local_bo.Male_Consumed = et_male_consumed.Text.Trim();
                _local_bo.Female_Consumed = et_female_consumed.Text.Trim();
                _local_bo.Male_Gifted = et_male_gifted.Text.Trim();
                _local_bo.Female_Gifted = et_female_gifted.Text.Trim();
                _local_bo.Vaccine_Cost = et_vaccine_cost.Text.Trim();
                _local_bo.Additional_Feed_Cost = et_add_feed_cost.Text.Trim();
                _local_bo.Avg_Sales_Age = et_avg_sales_age.Text.Trim();
                _local_bo.Household_Size_Big = et_house_size_big.Text.Trim();
                _local_bo.Household_Size_Small = et_house_size_small.Text.Trim();
                _local_bo.Male_Live = et_male_alive.Text.Trim();
                _local_bo.Female_Live = et_female_alive.Text.Trim();

                // If the shared list is null, this Add throws. The catch swallows it, nothing is
                // saved and the screen stays open.
                MyStatic_Class._list_farmer_visit_inside_data.Add(_local_bo);

                Toast.MakeText(this, "Successfully added with your list.", ToastLength.Short).Show();
                this.SetResult(Result.Ok);
                Finish();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Selects the entry's flock and breed in the spinners and copies each stored string into
        /// its control. Called once in OnCreate, after HandleEvents has bound the spinners.
        /// </summary>
        private void Populate_Flock_Details(BO.Farmer_Visit_Inside_BO _bo)
        {
            try
            {
                // Selecting the flock row raises ItemSelected, which later runs Load_Type. That
                // rebinds the breed spinner with a list for this flock type.
                for (int i = 0; i < _list_flock_type.Count; i++)
                {
                    // A null Flock_Type_ID throws here. The catch then skips the rest, leaving the
                    // form with its add-mode defaults.
                    if (_bo.Flock_Type_ID.Equals(_list_flock_type[i]._Code))
                    {
                        spinner_flock_type.SetSelection(i);
                        break;
                    }
                }
                // Stored before the breed spinner is touched. Load_Type, run after the flock
                // selection, replaces the breed list and uses this code to select the breed again
                // in the new list.
                _breed_type_id = _bo.Breed_Unique_ID;
                // This search runs against the breed list as it stands now. The selection made
                // here can be undone when Load_Type rebinds the spinner.
                for (int i = 0; i < _list_breed_type.Count; i++)
                {
                    if (_bo.Breed_Unique_ID.Equals(_list_breed_type[i]._Code))
                    {
                        spinner_breed_type.SetSelection(i);
                        break;
                    }
                }

                // Overwrites the login date set in HandleEvents with the stored placement date.
                tv_placement_date.Text = _bo.Placement_Date;
                et_placement_size.Text = _bo.Placement_Size;
                et_placement_size_male.Text = _bo.Placement_Size_Male;
                et_placement_size_female.Text = _bo.Placement_Size_Female;
                et_curr_folk_size.Text = _bo.Current_Flock_Size;
                et_curr_folk_size_male.Text = _bo.Current_Flock_Size_Male;
                et_curr_folk_size_female.Text = _bo.Current_Flock_Size_Female;
                et_age_days.Text = _bo.Age_Days;
                et_age_week.Text = _bo.Age_Week;
                et_avg_weight.Text = _bo.Average_Weight;
                et_avg_weight_male.Text = _bo.Average_Weight_Male;
                et_avg_weight_female.Text = _bo.Average_Weight_Female;
                et_mortality_total.Text = _bo.Mortality_Total;
                et_mortality_7days.Text = _bo.Mortality_SevenDays;
                et_mortality_male.Text = _bo.Mortality_Male;
                et_mortality_female.Text = _bo.Mortality_Female;
                et_egg_coll_week.Text = _bo.Egg_Collected;
                et_egg_consume_week.Text = _bo.Egg_Consumed;
                et_egg_sold_week.Text = _bo.Egg_Sold;
                et_avg_sale_per_egg.Text = _bo.Egg_Sales_Price;
                et_sales_price_per_chicken.Text = _bo.Chicken_Sales_Price;
                et_female_chk_sold_week.Text = _bo.Female_Chk_Sold_Per_Week;
                et_female_chk_sold_total.Text = _bo.Female_Chk_Sold_Total;
                et_male_chk_sold_total.Text = _bo.Male_Chk_Sold_Total;
                et_avg_sale_price_male.Text = _bo.Chicken_Sales_Price_Male;
                et_avg_sale_price_female.Text = _bo.Chicken_Sales_Price_Female;
                et_male_consumed.Text = _bo.Male_Consumed;
                et_female_consumed.Text = _bo.Female_Consumed;
                et_male_gifted.Text = _bo.Male_Gifted;
                et_female_gifted.Text = _bo.Female_Gifted;
                et_vaccine_cost.Text = _bo.Vaccine_Cost;
                et_add_feed_cost.Text = _bo.Additional_Feed_Cost;
                et_avg_sales_age.Text = _bo.Avg_Sales_Age;
                et_house_size_big.Text = _bo.Household_Size_Big;
                et_house_size_small.Text = _bo.Household_Size_Small;
                et_male_alive.Text = _bo.Male_Live;
                et_female_alive.Text = _bo.Female_Live;
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Only the rows listed here are hidden before each flock type's own rows are shown. The
        /// two alive rows are not in this list: every flock type shows them.
        /// </summary>
        void Invisible_All_Control()
        {
            lout_placement_date.Visibility = ViewStates.Gone;
            lout_placement_size.Visibility = ViewStates.Gone;
            lout_placement_size_male.Visibility = ViewStates.Gone;
            lout_placement_size_female.Visibility = ViewStates.Gone;
            lout_curr_folk_size.Visibility = ViewStates.Gone;
            lout_curr_folk_size_male.Visibility = ViewStates.Gone;
            lout_curr_folk_size_female.Visibility = ViewStates.Gone;
            lout_age_days.Visibility = ViewStates.Gone;
            lout_age_week.Visibility = ViewStates.Gone;
            lout_avg_weight.Visibility = ViewStates.Gone;
            lout_avg_weight_male.Visibility = ViewStates.Gone;
            lout_avg_weight_female.Visibility = ViewStates.Gone;
            lout_mortality_total.Visibility = ViewStates.Gone;
            lout_mortality_7days.Visibility = ViewStates.Gone;
            lout_mortality_male.Visibility = ViewStates.Gone;
            lout_mortality_female.Visibility = ViewStates.Gone;
            lout_egg_coll_week.Visibility = ViewStates.Gone;
            lout_egg_consume_week.Visibility = ViewStates.Gone;
            lout_egg_sold_week.Visibility = ViewStates.Gone;
            lout_avg_sale_per_egg.Visibility = ViewStates.Gone;
            lout_avg_sale_price_male.Visibility = ViewStates.Gone;
            lout_avg_sale_price_female.Visibility = ViewStates.Gone;
            lout_sales_price_per_chicken.Visibility = ViewStates.Gone;
            lout_female_chk_sold_week.Visibility = ViewStates.Gone;
            lout_female_chk_sold_total.Visibility = ViewStates.Gone;
            lout_male_chk_sold_total.Visibility = ViewStates.Gone;
            lout_male_consumed.Visibility = ViewStates.Gone;
            lout_female_consumed.Visibility = ViewStates.Gone;
            lout_male_gifted.Visibility = ViewStates.Gone;
            lout_female_gifted.Visibility = ViewStates.Gone;
            lout_vaccine_cost.Visibility = ViewStates.Gone;
            lout_add_feed_cost.Visibility = ViewStates.Gone;
            lout_avg_sales_age.Visibility = ViewStates.Gone;
            lout_house_size_big.Visibility = ViewStates.Gone;
            lout_house_size_small.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Broiler rows are totals rather than male and female splits, plus age in days, average
        /// weight, and total and seven-day mortality.
        /// </summary>
        void Control_For_Broiler()
        {
            // Each Control_For_* method starts by hiding every optional row. Rows left visible by
            // the previously selected flock type do not carry over.
            Invisible_All_Control();
            lout_placement_date.Visibility = ViewStates.Visible;
            lout_placement_size.Visibility = ViewStates.Visible;
            lout_curr_folk_size.Visibility = ViewStates.Visible;
            lout_age_days.Visibility = ViewStates.Visible;
            lout_avg_weight.Visibility = ViewStates.Visible;
            lout_mortality_total.Visibility = ViewStates.Visible;
            lout_mortality_7days.Visibility = ViewStates.Visible;
            lout_male_alive.Visibility = ViewStates.Visible;
            lout_female_alive.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Layer shows egg collection and female mortality, with no total mortality or age rows.
        /// </summary>
        void Control_For_Layer()
        {
            Invisible_All_Control();
            lout_placement_date.Visibility = ViewStates.Visible;
            lout_placement_size.Visibility = ViewStates.Visible;
            lout_curr_folk_size.Visibility = ViewStates.Visible;
            lout_egg_coll_week.Visibility = ViewStates.Visible;
            lout_mortality_female.Visibility = ViewStates.Visible;
            lout_male_alive.Visibility = ViewStates.Visible;
            lout_female_alive.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Dual purpose splits placement, current size, weight and mortality by sex. It adds the
        /// egg rows, the chicken sale and use rows, and the household size rows.
        /// </summary>
        void Control_For_Dual_Purpose()
        {
            Invisible_All_Control();
            lout_placement_date.Visibility = ViewStates.Visible;
            lout_placement_size_male.Visibility = ViewStates.Visible;
            lout_placement_size_female.Visibility = ViewStates.Visible;
            lout_curr_folk_size_male.Visibility = ViewStates.Visible;
            lout_curr_folk_size_female.Visibility = ViewStates.Visible;
            lout_avg_weight_male.Visibility = ViewStates.Visible;
            lout_avg_weight_female.Visibility = ViewStates.Visible;
            lout_mortality_male.Visibility = ViewStates.Visible;
            lout_mortality_female.Visibility = ViewStates.Visible;
            lout_egg_coll_week.Visibility = ViewStates.Visible;
            lout_egg_consume_week.Visibility = ViewStates.Visible;
            lout_egg_sold_week.Visibility = ViewStates.Visible;
            lout_avg_sale_per_egg.Visibility = ViewStates.Visible;
            lout_female_chk_sold_total.Visibility = ViewStates.Visible;
            lout_female_chk_sold_week.Visibility = ViewStates.Visible;
            lout_avg_sale_price_female.Visibility = ViewStates.Visible;
            lout_male_chk_sold_total.Visibility = ViewStates.Visible;
            lout_avg_sale_price_male.Visibility = ViewStates.Visible;
            lout_female_consumed.Visibility = ViewStates.Visible;
            lout_male_consumed.Visibility = ViewStates.Visible;
            lout_male_gifted.Visibility = ViewStates.Visible;
            lout_female_gifted.Visibility = ViewStates.Visible;
            lout_house_size_big.Visibility = ViewStates.Visible;
            lout_house_size_small.Visibility = ViewStates.Visible;
            lout_male_alive.Visibility = ViewStates.Visible;
            lout_female_alive.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Kienyeji uses the same per-sex rows as dual purpose and egg collection. It has none of
        /// the egg consumption or sale rows and none of the chicken sale count or price rows.
        /// </summary>
        void Control_For_Kienyeji()
        {
            Invisible_All_Control();
            lout_placement_date.Visibility = ViewStates.Visible;
            lout_placement_size_male.Visibility = ViewStates.Visible;
            lout_placement_size_female.Visibility = ViewStates.Visible;
            lout_curr_folk_size_male.Visibility = ViewStates.Visible;
            lout_curr_folk_size_female.Visibility = ViewStates.Visible;
            lout_avg_weight_male.Visibility = ViewStates.Visible;
            lout_avg_weight_female.Visibility = ViewStates.Visible;
            lout_egg_coll_week.Visibility = ViewStates.Visible;
            lout_mortality_male.Visibility = ViewStates.Visible;
            lout_mortality_female.Visibility = ViewStates.Visible;
            lout_female_consumed.Visibility = ViewStates.Visible;
            lout_male_consumed.Visibility = ViewStates.Visible;
            lout_male_gifted.Visibility = ViewStates.Visible;
            lout_female_gifted.Visibility = ViewStates.Visible;
            lout_house_size_big.Visibility = ViewStates.Visible;
            lout_house_size_small.Visibility = ViewStates.Visible;
            lout_male_alive.Visibility = ViewStates.Visible;
            lout_female_alive.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Brooder shows the broiler total rows except mortality. It adds vaccine and feed cost,
        /// average sales age, price per chicken and household size.
        /// </summary>
        void Control_For_Brooder()
        {
            Invisible_All_Control();
            lout_placement_date.Visibility = ViewStates.Visible;
            lout_placement_size.Visibility = ViewStates.Visible;
            lout_curr_folk_size.Visibility = ViewStates.Visible;
            lout_age_days.Visibility = ViewStates.Visible;
            lout_avg_weight.Visibility = ViewStates.Visible;
            lout_vaccine_cost.Visibility = ViewStates.Visible;
            lout_avg_sales_age.Visibility = ViewStates.Visible;
            lout_sales_price_per_chicken.Visibility = ViewStates.Visible;
            lout_add_feed_cost.Visibility = ViewStates.Visible;
            lout_house_size_big.Visibility = ViewStates.Visible;
            lout_house_size_small.Visibility = ViewStates.Visible;
            lout_male_alive.Visibility = ViewStates.Visible;
            lout_female_alive.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Runs for user choices and for the spinner's initial selection. The flock list is not
        /// replaced after HandleEvents, so e.Position indexes it directly.
        /// </summary>
        void spinner_flock_type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Type(_list_flock_type[e.Position]._Code);
        }

        /// <summary>
        /// Shows the rows for the given flock type code, then loads that type's breed list into the
        /// breed spinner. It reselects the edited breed when one is set.
        /// </summary>
        void Load_Type(string _flock_type_id)
        {
            try
            {
                // Codes are compared as strings. An unknown code matches no branch and leaves the
                // row visibility as it was, but the breed list is still reloaded below.
                if (_flock_type_id == "1") //Broiler
                {
                    Control_For_Broiler();
                }
                else if (_flock_type_id == "2") //Layer
                {
                    Control_For_Layer();
                }
                else if (_flock_type_id == "3") //Dual Purpose
                {
                    Control_For_Dual_Purpose();
                }
                else if (_flock_type_id == "4") //Kienyeji
                {
                    Control_For_Kienyeji();
                }
                else if (_flock_type_id == "5") //Brooder
                {
                    Control_For_Brooder();
                }

                // Replaces the list loaded in HandleEvents. From here on, the breed spinner
                // positions read by both buttons refer to this per-flock-type list.
                _list_breed_type = new MyCommon_BLL().Get_Farmer_Visit_Farmer_Flock_Breed_Type(_flock_type_id);

                // Rebinding resets the breed spinner, so any breed chosen before a flock type
                // change is lost unless the check below selects it again.
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_breed_type, _list_breed_type);
                // The breed row selected is the edited row's own breed (_breed_type_id), if it is in the
                // list. Otherwise the spinner stays on its first row after rebinding.
                if (_breed_type_id != "")
                {
                    // Looks for the stored breed code in the new list and stops at the first
                    // match.
                    for (int i = 0; i < _list_breed_type.Count; i++)
                    {
                        if (_breed_type_id.Equals(_list_breed_type[i]._Code))
                        {
                            spinner_breed_type.SetSelection(i);
                            break;
                        }
                    }
                }

            }
            catch (Exception) { }
        }

    }
}
