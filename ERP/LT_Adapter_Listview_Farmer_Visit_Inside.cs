/*
 * Fills one list row per farmer visit record with an editable text field for every value of the
 * record, then hides or shows the row's labelled sections according to the record's flock type.
 * GetView inflates a row only when the list hands it no recycled view, looks up all child views
 * once into a ViewHolder kept in the row's tag, and on every call reads that holder back. It then
 * copies all 37 text values and runs one of five visibility routines. Each routine first collapses
 * all 35 section layouts through Invisible_All_Control and then reveals its own subset, so for the
 * five known flock types a reused row shows nothing left over from its previous record.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace ERP
{
	/// <summary>
	/// Extends the untyped ArrayAdapter but answers Count from its own _lists reference and builds
	/// every row in its own GetView, which never calls base.GetView.
	/// </summary>
	public class LT_Adapter_Listview_Farmer_Visit_Inside : ArrayAdapter
	{
		/// <summary>
		/// Context used only to obtain the layout inflater service the first time GetView runs.
		/// </summary>
		Context c;
		/// <summary>
		/// Backing records; GetView indexes it by position and Count reads it directly, so
		/// additions or removals made on this same list object change the reported row count.
		/// </summary>
		List<BO.Farmer_Visit_Inside_BO> _lists;
		/// <summary>
		/// Layout inflated for every new row; it must contain every view id GetView looks up,
		/// because the holder fields are used without null checks and the first Text or Visibility
		/// assignment on a missing view throws.
		/// </summary>
		int resource;
		/// <summary>
		/// Fetched lazily in GetView and reused for all later rows.
		/// </summary>
		LayoutInflater inflater;
		int Option;

		public event EventHandler ItemButtonClick;
		/// <summary>
		/// Stores the arguments as given without validation; Count and GetView dereference _lists
		/// with no null check.
		/// </summary>
		public LT_Adapter_Listview_Farmer_Visit_Inside(Context context, int resource, List<BO.Farmer_Visit_Inside_BO> _lists, int Option) : base(context, resource, _lists)
		{
			c = context;
			this.resource = resource;
			this._lists = _lists;
			this.Option = Option;
		}

		/// <summary>
		/// Uses the position itself as the id, so ids belong to slots rather than records and shift
		/// when items move; after removing item 0, the record that was item 1 reports id 0.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			// Reports the live size of _lists; with an empty list the ListView requests no rows,
			// so GetView isn't called at all.
			get { return _lists.Count; }
		}

		/// <summary>
		/// Builds or rebinds the row at position. A null _view means the list has no recycled row,
		/// so one is inflated and its child views are cached; otherwise the cached holder is
		/// reused. Text is bound before the flock-type branch, so hidden sections still hold the
		/// current record's values.
		/// </summary>
		public override View GetView(int position, View _view, ViewGroup parent)
		{
			ViewHolder holder = null;
			// The inflater is obtained once, for the first row requested, and kept in the field
			// for every later call.
			if (inflater == null)
			{
				inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
			}
			// A non-null _view is a recycled row that already carries its holder under the keyed
			// tag, so all lookups below are skipped for it.
			if (_view == null)
			{
				// Passing false for attachToRoot gives the row layout params from parent while
				// leaving attachment to the ListView; an AdapterView doesn't accept child views
				// added to it directly.
				_view = inflater.Inflate(resource, parent, false);
				holder = new ViewHolder();

				// Each section wrapper is looked up once per inflated row; these are the layouts
				// whose Visibility the Control_For_ methods switch.
				holder.lout_placement_date = _view.FindViewById<LinearLayout>(Resource.Id.lout_placement_date);
				holder.lout_placement_size = _view.FindViewById<LinearLayout>(Resource.Id.lout_placement_size);
				holder.lout_placement_size_male = _view.FindViewById<LinearLayout>(Resource.Id.lout_placement_size_male);
				holder.lout_placement_size_female = _view.FindViewById<LinearLayout>(Resource.Id.lout_placement_size_female);
				holder.lout_curr_folk_size = _view.FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size);
				holder.lout_curr_folk_size_male = _view.FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size_male);
				holder.lout_curr_folk_size_female = _view.FindViewById<LinearLayout>(Resource.Id.lout_curr_folk_size_female);
				holder.lout_age_days = _view.FindViewById<LinearLayout>(Resource.Id.lout_age_days);
				holder.lout_age_week = _view.FindViewById<LinearLayout>(Resource.Id.lout_age_week);
				holder.lout_avg_weight = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_weight);
				holder.lout_avg_weight_male = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_weight_male);
				holder.lout_avg_weight_female = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_weight_female);
				holder.lout_mortality_total = _view.FindViewById<LinearLayout>(Resource.Id.lout_mortality_total);
				holder.lout_mortality_7days = _view.FindViewById<LinearLayout>(Resource.Id.lout_mortality_7days);
				holder.lout_mortality_male = _view.FindViewById<LinearLayout>(Resource.Id.lout_mortality_male);
				holder.lout_mortality_female = _view.FindViewById<LinearLayout>(Resource.Id.lout_mortality_female);
				holder.lout_egg_coll_week = _view.FindViewById<LinearLayout>(Resource.Id.lout_egg_coll_week);
				holder.lout_egg_consume_week = _view.FindViewById<LinearLayout>(Resource.Id.lout_egg_consume_week);
				holder.lout_egg_sold_week = _view.FindViewById<LinearLayout>(Resource.Id.lout_egg_sold_week);
				holder.lout_avg_sale_per_egg = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_per_egg);
				holder.lout_avg_sale_price_male = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_price_male);
				holder.lout_avg_sale_price_female = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_sale_price_female);
				holder.lout_sales_price_per_chicken = _view.FindViewById<LinearLayout>(Resource.Id.lout_sales_price_per_chicken);
				holder.lout_female_chk_sold_week = _view.FindViewById<LinearLayout>(Resource.Id.lout_female_chk_sold_week);
				holder.lout_female_chk_sold_total = _view.FindViewById<LinearLayout>(Resource.Id.lout_female_chk_sold_total);
				holder.lout_male_chk_sold_total = _view.FindViewById<LinearLayout>(Resource.Id.lout_male_chk_sold_total);
				holder.lout_male_consumed = _view.FindViewById<LinearLayout>(Resource.Id.lout_male_consumed);
				holder.lout_female_consumed = _view.FindViewById<LinearLayout>(Resource.Id.lout_female_consumed);
				holder.lout_male_gifted = _view.FindViewById<LinearLayout>(Resource.Id.lout_male_gifted);
				holder.lout_female_gifted = _view.FindViewById<LinearLayout>(Resource.Id.lout_female_gifted);
				holder.lout_vaccine_cost = _view.FindViewById<LinearLayout>(Resource.Id.lout_vaccine_cost);
				holder.lout_add_feed_cost = _view.FindViewById<LinearLayout>(Resource.Id.lout_add_feed_cost);
				holder.lout_avg_sales_age = _view.FindViewById<LinearLayout>(Resource.Id.lout_avg_sales_age);
				holder.lout_house_size_big = _view.FindViewById<LinearLayout>(Resource.Id.lout_house_size_big);
				holder.lout_house_size_small = _view.FindViewById<LinearLayout>(Resource.Id.lout_house_size_small);


				// The text fields are looked up apart from their wrappers. et_flock_type and
				// et_breed_type have no wrapper in the holder, so no flock-type branch ever hides
				// them.
				holder.et_flock_type = _view.FindViewById<EditText>(Resource.Id.et_flock_type);
				holder.et_breed_type = _view.FindViewById<EditText>(Resource.Id.et_breed_type);
				holder.et_placement_date = _view.FindViewById<EditText>(Resource.Id.et_placement_date);
				holder.et_placement_size = _view.FindViewById<EditText>(Resource.Id.et_placement_size);
				holder.et_placement_size_male = _view.FindViewById<EditText>(Resource.Id.et_placement_size_male);
				holder.et_placement_size_female = _view.FindViewById<EditText>(Resource.Id.et_placement_size_female);
				holder.et_curr_folk_size = _view.FindViewById<EditText>(Resource.Id.et_curr_folk_size);
				holder.et_curr_folk_size_male = _view.FindViewById<EditText>(Resource.Id.et_curr_folk_size_male);
				holder.et_curr_folk_size_female = _view.FindViewById<EditText>(Resource.Id.et_curr_folk_size_female);
				holder.et_age_days = _view.FindViewById<EditText>(Resource.Id.et_age_days);
				holder.et_age_week = _view.FindViewById<EditText>(Resource.Id.et_age_week);
				holder.et_avg_weight = _view.FindViewById<EditText>(Resource.Id.et_avg_weight);
				holder.et_avg_weight_male = _view.FindViewById<EditText>(Resource.Id.et_avg_weight_male);
				holder.et_avg_weight_female = _view.FindViewById<EditText>(Resource.Id.et_avg_weight_female);
				holder.et_mortality_total = _view.FindViewById<EditText>(Resource.Id.et_mortality_total);
				holder.et_mortality_7days = _view.FindViewById<EditText>(Resource.Id.et_mortality_7days);
				holder.et_mortality_male = _view.FindViewById<EditText>(Resource.Id.et_mortality_male);
				holder.et_mortality_female = _view.FindViewById<EditText>(Resource.Id.et_mortality_female);
				holder.et_egg_coll_week = _view.FindViewById<EditText>(Resource.Id.et_egg_coll_week);
				holder.et_egg_consume_week = _view.FindViewById<EditText>(Resource.Id.et_egg_consume_week);
				holder.et_egg_sold_week = _view.FindViewById<EditText>(Resource.Id.et_egg_sold_week);
				holder.et_avg_sale_per_egg = _view.FindViewById<EditText>(Resource.Id.et_avg_sale_per_egg);
				holder.et_avg_sale_price_male = _view.FindViewById<EditText>(Resource.Id.et_avg_sale_price_male);
				holder.et_avg_sale_price_female = _view.FindViewById<EditText>(Resource.Id.et_avg_sale_price_female);
				holder.et_sales_price_per_chicken = _view.FindViewById<EditText>(Resource.Id.et_sales_price_per_chicken);
				holder.et_female_chk_sold_week = _view.FindViewById<EditText>(Resource.Id.et_female_chk_sold_week);
				holder.et_female_chk_sold_total = _view.FindViewById<EditText>(Resource.Id.et_female_chk_sold_total);
				holder.et_male_chk_sold_total = _view.FindViewById<EditText>(Resource.Id.et_male_chk_sold_total);
				holder.et_male_consumed = _view.FindViewById<EditText>(Resource.Id.et_male_consumed);
				holder.et_female_consumed = _view.FindViewById<EditText>(Resource.Id.et_female_consumed);
				holder.et_male_gifted = _view.FindViewById<EditText>(Resource.Id.et_male_gifted);
				holder.et_female_gifted = _view.FindViewById<EditText>(Resource.Id.et_female_gifted);
				holder.et_vaccine_cost = _view.FindViewById<EditText>(Resource.Id.et_vaccine_cost);
				holder.et_add_feed_cost = _view.FindViewById<EditText>(Resource.Id.et_add_feed_cost);
				holder.et_avg_sales_age = _view.FindViewById<EditText>(Resource.Id.et_avg_sales_age);
				holder.et_house_size_big = _view.FindViewById<EditText>(Resource.Id.et_house_size_big);
				holder.et_house_size_small = _view.FindViewById<EditText>(Resource.Id.et_house_size_small);
				// The holder is stored under the keyed tag Resource.Id.imv_image, and the GetTag
				// below must use the same key to find it.
				_view.SetTag(Resource.Id.imv_image, holder);
			}
			// Read back for fresh and recycled rows alike, so one path binds both cases; a view
			// carrying no tag under this key gives a null holder, and the next Text assignment
			// throws.
			holder = (ViewHolder)_view.GetTag(Resource.Id.imv_image);
			// The List indexer throws ArgumentOutOfRangeException for a position outside 0 to
			// Count minus 1.
			BO.Farmer_Visit_Inside_BO model = _lists[position];

			// All 37 fields are written on every bind, including those the flock type hides, so a
			// recycled row never keeps text from the record it showed before.
			holder.et_flock_type.Text = model.Flock_TypeName;
			holder.et_breed_type.Text = model.Breed_Type_Name;
			holder.et_placement_date.Text = model.Placement_Date;
			holder.et_placement_size.Text = model.Placement_Size;
			holder.et_placement_size_male.Text = model.Placement_Size_Male;
			holder.et_placement_size_female.Text = model.Placement_Size_Female;
			holder.et_curr_folk_size.Text = model.Current_Flock_Size;
			holder.et_curr_folk_size_male.Text = model.Current_Flock_Size_Male;
			holder.et_curr_folk_size_female.Text = model.Current_Flock_Size_Female;
			holder.et_age_days.Text = model.Age_Days;
			holder.et_age_week.Text = model.Age_Week;
			holder.et_avg_weight.Text = model.Average_Weight;
			holder.et_avg_weight_male.Text = model.Average_Weight_Male;
			holder.et_avg_weight_female.Text = model.Average_Weight_Female;
			holder.et_mortality_total.Text = model.Mortality_Total;
			holder.et_mortality_7days.Text = model.Mortality_SevenDays;
			holder.et_mortality_male.Text = model.Mortality_Male;
			holder.et_mortality_female.Text = model.Mortality_Female;
			holder.et_egg_coll_week.Text = model.Egg_Collected;
			holder.et_egg_consume_week.Text = model.Egg_Consumed;
			holder.et_egg_sold_week.Text = model.Egg_Sold;
			holder.et_avg_sale_per_egg.Text = model.Egg_Sales_Price;
			holder.et_sales_price_per_chicken.Text = model.Chicken_Sales_Price;
			holder.et_female_chk_sold_week.Text = model.Female_Chk_Sold_Per_Week;
			holder.et_female_chk_sold_total.Text = model.Female_Chk_Sold_Total;
			holder.et_male_chk_sold_total.Text = model.Male_Chk_Sold_Total;
			holder.et_avg_sale_price_male.Text = model.Chicken_Sales_Price_Male;
			holder.et_avg_sale_price_female.Text = model.Chicken_Sales_Price_Female;
			holder.et_male_consumed.Text = model.Male_Consumed;
			holder.et_female_consumed.Text = model.Female_Consumed;
			holder.et_male_gifted.Text = model.Male_Gifted;
			holder.et_female_gifted.Text = model.Female_Gifted;
			holder.et_vaccine_cost.Text = model.Vaccine_Cost;
			holder.et_add_feed_cost.Text = model.Additional_Feed_Cost;
			holder.et_avg_sales_age.Text = model.Avg_Sales_Age;
			holder.et_house_size_big.Text = model.Household_Size_Big;
			holder.et_house_size_small.Text = model.Household_Size_Small;

			// Flock_Type_ID is compared as a string with ordinal equality, so "1" selects the
			// broiler sections but " 1" or "01" matches nothing. When no branch matches, no
			// Visibility is set: a freshly inflated row keeps the layout's defaults, and a
			// recycled row keeps whatever sections its previous record showed.
			if (model.Flock_Type_ID == "1") //Broiler //Placement Date, Placement Size, Current Flock Size, Age Days, Average Weight, Mortality (total & 7 days) ************************************
			{
				Control_For_Broiler(holder);
			}
			else if (model.Flock_Type_ID == "2") //Layer //Place Date & siz, Curr Flock size, eggs collected, Mortality Female ************************************
			{
				Control_For_Layer(holder);
			}
			else if (model.Flock_Type_ID == "3") //Dual Purpose //Place size male & female, curr size male & female, age weeks, av weight m&f, mortality m&f, eggs (coll, sold, price), female chk sold (w&t), male chk sold, female chk sales price, male chk sales price, female consumed, male consumed, male & female gifted, HH size big small ************************************
			{
				Control_For_Dual_Purpose(holder);
			}
			else if (model.Flock_Type_ID == "4") //Kienyeji //Placement Date, Placement size male & female, current folk size male & female, age weeks, average weight male & female, egg collected, mortality male & female, female & male consumed, male & female gifted, HH size big & small************************************
			{
				Control_For_Kienyeji(holder);
			}
			else if (model.Flock_Type_ID == "5") //Brooder //Placement Date, Placement size, current size, age days, average weight, vaccine cost, average sales age, sales price per chicken, additional feed cost, HH size big & small ************************************
			{
				Control_For_Brooder(holder);
			}

			// Returns the same view object that came in, or the newly inflated one; the list
			// displays whatever is returned here.
			return _view;
		}
		/// <summary>
		/// Caches the 35 section layouts and 37 text fields of one row so FindViewById runs only
		/// when a row is inflated. It derives from Java.Lang.Object because View.SetTag accepts
		/// only Java objects.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
			public LinearLayout lout_placement_date, lout_placement_size, lout_placement_size_male, lout_placement_size_female;
			public LinearLayout lout_curr_folk_size, lout_curr_folk_size_male, lout_curr_folk_size_female, lout_age_days, lout_age_week;
			public LinearLayout lout_avg_weight, lout_avg_weight_male, lout_avg_weight_female;
			public LinearLayout lout_mortality_total, lout_mortality_7days, lout_mortality_male, lout_mortality_female;
			public LinearLayout lout_egg_coll_week, lout_egg_consume_week, lout_egg_sold_week, lout_avg_sale_per_egg, lout_avg_sale_price_male, lout_avg_sale_price_female;
			public LinearLayout lout_sales_price_per_chicken, lout_female_chk_sold_week, lout_female_chk_sold_total, lout_male_chk_sold_total;
			public LinearLayout lout_male_consumed, lout_female_consumed, lout_male_gifted, lout_female_gifted;
			public LinearLayout lout_vaccine_cost, lout_add_feed_cost, lout_avg_sales_age;
			public LinearLayout lout_house_size_big, lout_house_size_small;

			public EditText et_flock_type, et_breed_type, et_placement_date, et_placement_size, et_placement_size_male, et_placement_size_female;
			public EditText et_curr_folk_size, et_curr_folk_size_male, et_curr_folk_size_female, et_age_days, et_age_week;
			public EditText et_avg_weight, et_avg_weight_male, et_avg_weight_female;
			public EditText et_mortality_total, et_mortality_7days, et_mortality_male, et_mortality_female;
			public EditText et_egg_coll_week, et_egg_consume_week, et_egg_sold_week, et_avg_sale_per_egg, et_avg_sale_price_male, et_avg_sale_price_female;
			public EditText et_sales_price_per_chicken, et_female_chk_sold_week, et_female_chk_sold_total, et_male_chk_sold_total;
			public EditText et_male_consumed, et_female_consumed, et_male_gifted, et_female_gifted;
			public EditText et_vaccine_cost, et_add_feed_cost, et_avg_sales_age;
			public EditText et_house_size_big, et_house_size_small;
		}

		/// <summary>
		/// Collapses every one of the 35 section layouts with Gone rather than Invisible, so hidden
		/// sections take no space and the row shrinks to the visible ones. Each Control_For_ method
		/// calls it first; without that call, sections shown for a recycled row's previous flock
		/// type would stay on screen.
		/// </summary>
		private void Invisible_All_Control(ViewHolder holder)
		{
			holder.lout_placement_date.Visibility = ViewStates.Gone;
			holder.lout_placement_size.Visibility = ViewStates.Gone;
			holder.lout_placement_size_male.Visibility = ViewStates.Gone;
			holder.lout_placement_size_female.Visibility = ViewStates.Gone;
			holder.lout_curr_folk_size.Visibility = ViewStates.Gone;
			holder.lout_curr_folk_size_male.Visibility = ViewStates.Gone;
			holder.lout_curr_folk_size_female.Visibility = ViewStates.Gone;
			holder.lout_age_days.Visibility = ViewStates.Gone;
			holder.lout_age_week.Visibility = ViewStates.Gone;
			holder.lout_avg_weight.Visibility = ViewStates.Gone;
			holder.lout_avg_weight_male.Visibility = ViewStates.Gone;
			holder.lout_avg_weight_female.Visibility = ViewStates.Gone;
			holder.lout_mortality_total.Visibility = ViewStates.Gone;
			holder.lout_mortality_7days.Visibility = ViewStates.Gone;
			holder.lout_mortality_male.Visibility = ViewStates.Gone;
			holder.lout_mortality_female.Visibility = ViewStates.Gone;
			holder.lout_egg_coll_week.Visibility = ViewStates.Gone;
			holder.lout_egg_consume_week.Visibility = ViewStates.Gone;
			holder.lout_egg_sold_week.Visibility = ViewStates.Gone;
			holder.lout_avg_sale_per_egg.Visibility = ViewStates.Gone;
			holder.lout_avg_sale_price_male.Visibility = ViewStates.Gone;
			holder.lout_avg_sale_price_female.Visibility = ViewStates.Gone;
			holder.lout_sales_price_per_chicken.Visibility = ViewStates.Gone;
			holder.lout_female_chk_sold_week.Visibility = ViewStates.Gone;
			holder.lout_female_chk_sold_total.Visibility = ViewStates.Gone;
			holder.lout_male_chk_sold_total.Visibility = ViewStates.Gone;
			holder.lout_male_consumed.Visibility = ViewStates.Gone;
			holder.lout_female_consumed.Visibility = ViewStates.Gone;
			holder.lout_male_gifted.Visibility = ViewStates.Gone;
			holder.lout_female_gifted.Visibility = ViewStates.Gone;
			holder.lout_vaccine_cost.Visibility = ViewStates.Gone;
			holder.lout_add_feed_cost.Visibility = ViewStates.Gone;
			holder.lout_avg_sales_age.Visibility = ViewStates.Gone;
			holder.lout_house_size_big.Visibility = ViewStates.Gone;
			holder.lout_house_size_small.Visibility = ViewStates.Gone;
		}
		/// <summary>
		/// Shows 7 of the 35 sections, all in their combined rather than male and female form. For
		/// flock type "1", a reused row that last showed Dual Purpose data ends with only these
		/// seven, because the reset runs before them.
		/// </summary>
		private void Control_For_Broiler(ViewHolder holder) //Placement Date, Placement Size, Current Flock Size, Age Days, Average Weight, Mortality (total & 7 days) *
		{
			Invisible_All_Control(holder);

			holder.lout_placement_date.Visibility = ViewStates.Visible;
			holder.lout_placement_size.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size.Visibility = ViewStates.Visible;
			holder.lout_age_days.Visibility = ViewStates.Visible;
			holder.lout_avg_weight.Visibility = ViewStates.Visible;
			holder.lout_mortality_total.Visibility = ViewStates.Visible;
			holder.lout_mortality_7days.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Shows 5 sections. Placement and current size use the combined layouts, and of the four
		/// mortality rows only the female one is revealed.
		/// </summary>
		private void Control_For_Layer(ViewHolder holder) //Place Date & size, Curr Flock size, eggs collected, Mortality Female ************************************
		{
			Invisible_All_Control(holder);

			holder.lout_placement_date.Visibility = ViewStates.Visible;
			holder.lout_placement_size.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size.Visibility = ViewStates.Visible;
			holder.lout_egg_coll_week.Visibility = ViewStates.Visible;
			holder.lout_mortality_female.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Shows 25 of the 35 sections, including the placement date and weekly egg consumption
		/// rows as well as the ones named beside this method. The ten left hidden are placement
		/// size, current size, age in days, average weight, total and seven-day mortality, price
		/// per chicken, vaccine cost, additional feed cost and average sales age.
		/// </summary>
		private void Control_For_Dual_Purpose(ViewHolder holder) //Placement size male & female, curr size male & female, age weeks, av weight m&f, mortality m&f, eggs (coll, sold, price), 
																 //female chk egg sold per week, male chk egg sold total, female chk egg sale price, male chk egg sale price, female consumed, male consumed, male & female gifted, HH size big small ************************************
		{
			Invisible_All_Control(holder);

			holder.lout_placement_date.Visibility = ViewStates.Visible;
			holder.lout_placement_size_male.Visibility = ViewStates.Visible;
			holder.lout_placement_size_female.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size_male.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size_female.Visibility = ViewStates.Visible;
			holder.lout_age_week.Visibility = ViewStates.Visible;
			holder.lout_avg_weight_male.Visibility = ViewStates.Visible;
			holder.lout_avg_weight_female.Visibility = ViewStates.Visible;
			holder.lout_mortality_male.Visibility = ViewStates.Visible;
			holder.lout_mortality_female.Visibility = ViewStates.Visible;
			holder.lout_egg_coll_week.Visibility = ViewStates.Visible;
			holder.lout_egg_consume_week.Visibility = ViewStates.Visible;
			holder.lout_egg_sold_week.Visibility = ViewStates.Visible;
			holder.lout_avg_sale_per_egg.Visibility = ViewStates.Visible;
			holder.lout_female_chk_sold_total.Visibility = ViewStates.Visible;
			holder.lout_female_chk_sold_week.Visibility = ViewStates.Visible;
			holder.lout_avg_sale_price_female.Visibility = ViewStates.Visible;
			holder.lout_male_chk_sold_total.Visibility = ViewStates.Visible;
			holder.lout_avg_sale_price_male.Visibility = ViewStates.Visible;
			holder.lout_female_consumed.Visibility = ViewStates.Visible;
			holder.lout_male_consumed.Visibility = ViewStates.Visible;
			holder.lout_male_gifted.Visibility = ViewStates.Visible;
			holder.lout_female_gifted.Visibility = ViewStates.Visible;
			holder.lout_house_size_big.Visibility = ViewStates.Visible;
			holder.lout_house_size_small.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Shows 17 sections: the Dual Purpose set minus its eight sale-related rows, which are
		/// eggs consumed and sold, price per egg, female sales per week and in total, male sales in
		/// total, and both per-sex sale prices. Of the egg rows, only weekly collection remains.
		/// </summary>
		private void Control_For_Kienyeji(ViewHolder holder) //************************************
		{                                                          //Placement Date, Placement size male & female, current folk size male & female, age weeks, average weight male & female, egg collected, mortality male & female, female & male consumed, male & female gifted, HH size big & small
			Invisible_All_Control(holder);
			holder.lout_placement_date.Visibility = ViewStates.Visible;
			holder.lout_placement_size_male.Visibility = ViewStates.Visible;
			holder.lout_placement_size_female.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size_male.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size_female.Visibility = ViewStates.Visible;
			holder.lout_age_week.Visibility = ViewStates.Visible;
			holder.lout_avg_weight_male.Visibility = ViewStates.Visible;
			holder.lout_avg_weight_female.Visibility = ViewStates.Visible;
			holder.lout_egg_coll_week.Visibility = ViewStates.Visible;
			holder.lout_mortality_male.Visibility = ViewStates.Visible;
			holder.lout_mortality_female.Visibility = ViewStates.Visible;
			holder.lout_female_consumed.Visibility = ViewStates.Visible;
			holder.lout_male_consumed.Visibility = ViewStates.Visible;
			holder.lout_male_gifted.Visibility = ViewStates.Visible;
			holder.lout_female_gifted.Visibility = ViewStates.Visible;
			holder.lout_house_size_big.Visibility = ViewStates.Visible;
			holder.lout_house_size_small.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Shows 11 sections: the Broiler set without its two mortality rows, plus vaccine cost,
		/// average sales age, price per chicken, additional feed cost and both household size rows.
		/// </summary>
		private void Control_For_Brooder(ViewHolder holder) //************************************
		{                                                         //Placement Date, Placement size, current size, age days, average weight, vaccine cost, average sales age, sales price per chicken, additional feed cost, HH size big & small
			Invisible_All_Control(holder);
			holder.lout_placement_date.Visibility = ViewStates.Visible;
			holder.lout_placement_size.Visibility = ViewStates.Visible;
			holder.lout_curr_folk_size.Visibility = ViewStates.Visible;
			holder.lout_age_days.Visibility = ViewStates.Visible;
			holder.lout_avg_weight.Visibility = ViewStates.Visible;
			holder.lout_vaccine_cost.Visibility = ViewStates.Visible;
			holder.lout_avg_sales_age.Visibility = ViewStates.Visible;
			holder.lout_sales_price_per_chicken.Visibility = ViewStates.Visible;
			holder.lout_add_feed_cost.Visibility = ViewStates.Visible;
			holder.lout_house_size_big.Visibility = ViewStates.Visible;
			holder.lout_house_size_small.Visibility = ViewStates.Visible;
		}
	}
}
