/*
 * Models a farmer visit as an outer record plus a list of inner records. LT_Farmer_Visit_BO holds
 * the visit, the visited party, fixed broiler, layer and dual summary groups, and date and filter
 * strings. Its _list_inside_bo holds any number of Farmer_Visit_Inside_BO entries, each describing
 * a flock by type, breed, placement, size, age, weight, mortality, eggs and sales. Every string
 * starts empty, and the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace BO
{
   /// <summary>
   /// Every field is public and initialised, so a new instance never holds a null string; only
   /// _img_byte starts null.
   /// </summary>
   public class LT_Farmer_Visit_BO
    {
        public string _op = "";
        public string _eby = "";
        public string _endt = "";

        public string _uid = "";
        public string _cc = "";
        
        public string _add = "";
        public string _cid = "";
        public string _cnm = "";
        public string _cad = "";
        public string _cem = "";
        public string _cmo = "";
        public string _ctype = "";
        public string _ctype_nm = "";
        public string _lat = "";
        public string _lng = "";
        /// <summary>
        /// _lid starts as "1" rather than empty, as it does in several other record classes here.
        /// </summary>
        public string _lid = "1";
        public string _lnm = "";
        public string _ref = "";
        public string _vdt = "";
        public string _purpose = "";
        public string _purpose_id = "";
        public string _fedback = "";
        public string _feed_type = "";              // Feed Type
        public string _feed_type_nm = "";           // Feed Type Name
        public string _com_type = "";               // Complain Type
        public string _com_type_nm = "";            // Complain Type Name

        /// <summary>
        /// The _bl_, _ly_ and _du_ groups share one five-field layout, so each group is filled and
        /// read the same way under a different prefix. All of their values, weights included, are
        /// text.
        /// </summary>
        public string _bl_tp = "";  // Broiler Type ID
        public string _bl_tpn = ""; // Broiler Type Name
        public string _bl_fa = "";  // Farm Age Broiler
        public string _bl_fs = "";  // Flock Size Broiler
        public string _bl_we = "";  // Weight Broiler

        public string _ly_tp = "";  // Layer Type ID
        public string _ly_tpn = ""; // Layer Type Name
        public string _ly_fa = "";  // Farm Age Layer
        public string _ly_fs = "";  // Flock Size Layer
        public string _ly_we = "";  // Weight Layer

        public string _du_tp = "";  // Dual Type ID
        public string _du_tpn = ""; // Dual Type Name
        public string _du_fa = "";  // Farm Age Dual
        public string _du_fs = "";  // Flock Size Dual
        public string _du_we = "";  // Weight Dual

        public string _xml = "";
        public string _fol = "";
        public string _fdt = "";
        public string _frd = "";
        public string _tod = "";
        public string _dept = "";
        public string _loc = "";
        public string _suid = "";
        /// <summary>
        /// _dist, _vlat and _vlng start empty like every other string here, so numeric use needs
        /// parsing and must handle the empty case.
        /// </summary>
        public string _dist = "";
        public string _vlat = "";
        public string _vlng = "";

        /// <summary>
        /// The list is created at construction, so entries can be added without a null check, and
        /// each instance gets its own list.
        /// </summary>
        public List<Farmer_Visit_Inside_BO> _list_inside_bo = new List<Farmer_Visit_Inside_BO>();
        /// <summary>
        /// Stays null until image bytes are assigned, so readers must handle the null case.
        /// </summary>
        public byte[] _img_byte = null;
        
    }

   /// <summary>
   /// This is the entry type of LT_Farmer_Visit_BO._list_inside_bo. All its members are strings
   /// that start empty, so sizes, ages, weights, counts and prices must be parsed before
   /// arithmetic.
   /// </summary>
   public class Farmer_Visit_Inside_BO
    {
        public string Flock_Type_ID = "";
        public string Flock_TypeName = "";

        public string Breed_Unique_ID = "";

        public string Breed_Type_ID = "";
        public string Breed_Type_Name = "";

        /// <summary>
        /// Placement and current flock sizes each come as a total plus male and female parts. The
        /// class keeps no link between them, so any relation between the total and its parts is up
        /// to the code that fills them.
        /// </summary>
        public string Placement_Date = "";
        public string Placement_Size = "";
        public string Placement_Size_Male = "";
        public string Placement_Size_Female = "";

        public string Current_Flock_Size = "";
        public string Current_Flock_Size_Male = "";  // Dual
        public string Current_Flock_Size_Female = ""; // Dual

        /// <summary>
        /// Age in days and age in weeks are independent fields, so setting one does not update the
        /// other. For example, 14 days does not fill Age_Week with 2.
        /// </summary>
        public string Age_Days = "";
        public string Age_Week = "";

        public string Average_Weight = "";
        public string Average_Weight_Male = "";
        public string Average_Weight_Female = "";
        
        public string Mortality_Total = "";  
        public string Mortality_SevenDays = ""; 
        public string Mortality_Male = "";
        public string Mortality_Female = "";

        //kienyeji
        public string Egg_Collected = "";
        /// <summary>
        /// Collected, consumed and sold eggs are stored independently as text, and nothing derives
        /// one from another.
        /// </summary>
        public string Egg_Consumed = "";
        public string Egg_Sold = "";

        public string Egg_Sales_Price = "";
        public string Chicken_Sales_Price = "";
        public string Female_Chk_Sold_Per_Week = "";
        public string Female_Chk_Sold_Total = "";
        public string Male_Chk_Sold_Total = "";
        public string Chicken_Sales_Price_Male = "";
        public string Chicken_Sales_Price_Female = "";
        public string Male_Consumed = "";
        public string Female_Consumed = "";
        public string Male_Gifted = "";
        public string Female_Gifted = "";
        public string Vaccine_Cost = "";
        public string Additional_Feed_Cost = "";

        /// <summary>
        /// Avg_Sales_Age and Average_Sales_Age are separate fields. Female_Chk_Sold_Total and
        /// Female_Chicken_Sold_Total are also separate, as are Male_Chk_Sold_Total and
        /// Male_Chicken_Sold_Total. Writer and reader must agree on which field of each pair is
        /// used, because setting one leaves the other empty.
        /// </summary>
        public string Avg_Sales_Age = "";
        public string Female_Chicken_Sold_This_Week = "";
        public string Female_Chicken_Sold_Total = "";
        public string Male_Chicken_Sold_Total = "";
        public string Average_Sales_Age = "";
        public string Household_Size_Big = "";
        public string Household_Size_Small = "";
        public string Male_Live = "";
        public string Female_Live = "";
    }

}
