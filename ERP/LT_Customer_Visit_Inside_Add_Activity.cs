/*
 * A form that adds one poultry-visit entry to the shared list
 * MyStatic_Class._list_visit_inside_data, or edits one, keyed by a category, type and flock chosen
 * in three spinners plus seven text fields. With the "option" extra set to 2, the caller passes an
 * entry as JSON and the form is pre-filled from it; any other value opens an empty form. The three
 * spinners are filled from parallel lists, and picking a category reloads the type list for it.
 * Saving builds a new entry, drops any entry with the same keys and appends it. Cancelling removes
 * the matching entry. Both set Result.Ok and close the form.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using ERP;

namespace ERP
{
    /// <summary>
    /// Keyboard and screen-size changes are handled by the activity itself rather than by
    /// restarting it, so entered values and the loaded lists survive them.
    /// </summary>
    [Activity(Label = "Product Details", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LT_Customer_Visit_Inside_Add_Activity : Activity
    {
        Spinner spinner_category, spinner_type, spinner_flock_type;

        EditText et_placement_size, et_current_fs, et_avg_days, et_avg_weight, et_egg_coll, et_mortarity7, et_total_mortality;

        Button btn_cancel, btn_order;

        /// <summary>
        /// Set to 2 for editing an entry passed in the intent; any other value, including the
        /// default 1, means adding.
        /// </summary>
        int Option;
        /// <summary>
        /// In add mode this stays a blank object, and only edit-mode code reads its keys.
        /// </summary>
        BO.LT_Visit_Inside_BO _pre_obj = new BO.LT_Visit_Inside_BO();

        LinearLayout lout_button;
        /// <summary>
        /// Each list is parallel to its spinner, so a spinner's selected position indexes the
        /// matching list to get the item's code and name.
        /// </summary>
        List<BO.Master_BO> _list_category = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_type = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_flock = new List<BO.Master_BO>();
        List<BO.LT_Visit_Inside_BO> _list_visit_inside = new List<BO.LT_Visit_Inside_BO>();

        /// <summary>
        /// The type code to reselect after the type list is reloaded; while empty, Load_Type keeps
        /// the spinner's default selection.
        /// </summary>
        string _type_id = "";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Customer_Visit_Inside_Add);
            Option = Intent.GetIntExtra("option", 1);
            // FindViews must run first because HandleEvents and the pre-fill use the view fields
            // it assigns.
            FindViews();
            HandleEvents();
            if (Option == 2)
            {
                _pre_obj = JsonConvert.DeserializeObject<BO.LT_Visit_Inside_BO>(Intent.GetStringExtra("LT_Visit_Inside_BO"));
                // The spinners are already loaded at this point, so stored codes can be matched to
                // positions.
                Populate_Category_Details(_pre_obj);
            }
        }

        void FindViews()
        {
            try
            {
                TextView tv_title = FindViewById<TextView>(Resource.Id.txt_title);
                tv_title.Text = "Category Information";
                spinner_category = FindViewById<Spinner>(Resource.Id.spinner_category);
                spinner_type = FindViewById<Spinner>(Resource.Id.spinner_type);
                spinner_flock_type = FindViewById<Spinner>(Resource.Id.spinner_flock_type);
                et_placement_size = FindViewById<EditText>(Resource.Id.edittxt_placement_size);
                et_current_fs = FindViewById<EditText>(Resource.Id.edittxt_current_fs);
                et_avg_days = FindViewById<EditText>(Resource.Id.edittxt_avg_days);
                et_avg_weight = FindViewById<EditText>(Resource.Id.edittxt_avg_weight);
                et_egg_coll = FindViewById<EditText>(Resource.Id.edittxt_egg_coll);
                et_mortarity7 = FindViewById<EditText>(Resource.Id.edittxt_mortarity7);
                et_total_mortality = FindViewById<EditText>(Resource.Id.edittxt_total_mortality);
                btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
                btn_order = FindViewById<Button>(Resource.Id.btn_order);
                ScrollView scrlView = FindViewById<ScrollView>(Resource.Id.scrollview1);
                // Focus goes to the scroll view rather than to one of the edit fields.
                scrlView.RequestFocus();
            }
            catch (Exception ex)
            {

            }
        }

        void HandleEvents()
        {
            _list_category = new TempDatabase_Update().Get_Customer_Visit_Data_Category_List();
            _list_type = new TempDatabase_Update().Get_Customer_Visit_Data_Type_List();
            _list_flock = new TempDatabase_Update().Get_Customer_Visit_Flock_List();
            // The type spinner starts with the general type list, and it is replaced once a
            // category selection is handled.
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_category, _list_category); 
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_type, _list_type);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_flock_type, _list_flock);
            spinner_category.ItemSelected += spinner_category_ItemSelected;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;
        }

        void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel removes the entry matching the current selections (with option 2, the
                // opened entry) from the visit list instead of just closing the form.
                string cat_id = _list_category[spinner_category.SelectedItemPosition]._Code;
                // If a spinner list is empty, its selected position is -1, so indexing throws. The
                // catch then leaves the form open without removing anything.
                string type_id = _list_type[spinner_type.SelectedItemPosition]._Code;
                string flock_id = _list_flock[spinner_flock_type.SelectedItemPosition]._Code;
                if (Option == 2) { cat_id = _pre_obj._cat_id; type_id = _pre_obj._type_id; flock_id = _pre_obj._flock_id; }
                // With no shared list, nothing is removed, but the toast still shows and the form
                // still closes with Result.Ok.
                if (MyStatic_Class._list_visit_inside_data != null)
                {
                    // The loop stops after the first match because changing the list during a
                    // foreach would fail on the next step. Only one entry is removed.
                    foreach (BO.LT_Visit_Inside_BO bo in MyStatic_Class._list_visit_inside_data)
                    {
                        if (bo._cat_id == cat_id && bo._type_id == type_id && bo._flock_id == flock_id)
                        {
                            MyStatic_Class._list_visit_inside_data.Remove(bo);
                            break;
                        }
                    }
                }
                Toast.MakeText(this, "Successfully remove from your list.", ToastLength.Short).Show();
                this.SetResult(Result.Ok);
                this.Finish();
            }
            catch (Exception ex)
            {
            }
        }

        void Btn_order_Click(object sender, EventArgs e)
        {
            try
            {
                string cat_id = _list_category[spinner_category.SelectedItemPosition]._Code;
                string type_id = _list_type[spinner_type.SelectedItemPosition]._Code;
                string flock_id = _list_flock[spinner_flock_type.SelectedItemPosition]._Code;
                if (MyStatic_Class._list_visit_inside_data!=null)
                {
                    // An opened entry (option 2) is removed too, so changing its category, type or
                    // flock replaces it instead of leaving the old entry beside the new one.
                    if (Option == 2)
                        MyStatic_Class._list_visit_inside_data.RemoveAll(x => x._cat_id == _pre_obj._cat_id && x._type_id == _pre_obj._type_id && x._flock_id == _pre_obj._flock_id);
                    // After any edit-mode removal, an entry that already has the newly chosen keys
                    // is dropped as well, so the keys stay unique in the list.
                    foreach (BO.LT_Visit_Inside_BO bo in MyStatic_Class._list_visit_inside_data)
                    {
                        if (bo._cat_id == cat_id && bo._type_id == type_id && bo._flock_id == flock_id)
                        {
                            MyStatic_Class._list_visit_inside_data.Remove(bo);
                            break;
                        }
                    }
                }
                // A new object is built rather than updating _pre_obj, so the caller's copy is
                // never changed.
                BO.LT_Visit_Inside_BO _bo = new BO.LT_Visit_Inside_BO();
                _bo._cat_id = cat_id;
                _bo._cat_name = _list_category[spinner_category.SelectedItemPosition]._Name;
                _bo._type_id = type_id;
                _bo._type_name = _list_type[spinner_type.SelectedItemPosition]._Name;
                _bo._flock_id = flock_id;
                _bo._flock_name = _list_flock[spinner_flock_type.SelectedItemPosition]._Name;

                // Values are kept as trimmed strings with no number check, so blank or non-numeric
                // input is stored as typed.
                _bo._placement_size = et_placement_size.Text.Trim();
                _bo._curr_fs = et_current_fs.Text.Trim();
                _bo._avg_days = et_avg_days.Text.Trim();
                _bo._avg_wt = et_avg_weight.Text.Trim();
                _bo._egg_coll = et_egg_coll.Text.Trim();
                _bo._mor7 = et_mortarity7.Text.Trim();
                _bo._total_mor = et_total_mortality.Text.Trim();
                
                // If the shared list is null, this throws. The catch then keeps the form open with
                // no result set.
                MyStatic_Class._list_visit_inside_data.Add(_bo);
                Toast.MakeText(this, "Successfully added with your list.", ToastLength.Short).Show();
                this.SetResult(Result.Ok);
                this.Finish();
            }
            catch (Exception ex)
            {
            }
        }

        void Populate_Category_Details(BO.LT_Visit_Inside_BO _bo)
        {
            try
            {
                et_placement_size.Text = _bo._placement_size;
                et_current_fs.Text = _bo._curr_fs;
                et_avg_days.Text = _bo._avg_days;
                et_avg_weight.Text = _bo._avg_wt;
                et_egg_coll.Text = _bo._egg_coll;
                et_mortarity7.Text = _bo._mor7;
                et_total_mortality.Text = _bo._total_mor;
                // Selecting the category triggers spinner_category_ItemSelected, which reloads the
                // type list and reselects _type_id.
                for (int u = 0; u < _list_category.Count; u++)
                {
                    // Codes are matched exactly. If none matches, the spinner keeps its current
                    // selection. A null stored code throws here, and the catch stops the rest of
                    // the pre-fill.
                    if (_bo._cat_id.Equals(_list_category[u]._Code))
                    {
                        spinner_category.SetSelection(u);
                        break;
                    }
                }
                // Load_Type reads this field, so it stays set after the pre-fill. Later manual
                // category changes also reselect this type whenever the new category's list
                // contains it.
                _type_id = _bo._type_id;
                for (int s = 0; s < _list_flock.Count; s++)
                {
                    if (_bo._flock_id.Equals(_list_flock[s]._Code))
                    {
                        spinner_flock_type.SetSelection(s);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// e.Position indexes _list_category, which matches the spinner's adapter order.
        /// </summary>
        void spinner_category_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Type(_list_category[e.Position]._Code);
        }

        void Load_Type(string _cat_id)
        {
            try
            {
                // _list_type is replaced, so from now on spinner_type positions index this
                // category-specific list, and save and cancel read codes and names from it.
                _list_type = new MyCommon_BLL().Get_Customer_Visit_Type(_cat_id);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_type, _list_type);
                if (_type_id != "")
                {
                    for (int i = 0; i < _list_type.Count; i++)
                    {
                        // For example, with _type_id "T2" and a loaded list T1, T2, T3, position 1
                        // is selected; if no code matches, the first item stays selected.
                        if (_type_id.Equals(_list_type[i]._Code))
                        {
                            spinner_type.SetSelection(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


    }
}
