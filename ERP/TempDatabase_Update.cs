/*
 * Keeps every master list in one SQLite table, Master_Row, where _List names the list and _Parent
 * links a row to a row of another list. Save_Master_Lists swaps the whole table in one
 * transaction; Get_List reads one list back, optionally filtered by parent, as Master_BO objects
 * in insert order. Each method opens its own connection and ensures the table exists first; the
 * named getters only supply fixed list names.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace ERP
{
    /// <summary>
    /// The master lists downloaded at sign-in, kept in the phone's database. Each Get_X_List
    /// returns a list in the server's order; the _With_All forms put an "All" row, code "0", first.
    /// </summary>
    public class TempDatabase_Update
    {
        /// <summary>
        /// One row of a master list. _Parent ties a row to a row of another list (a breed to its
        /// flock type, a visit data type to its category, a report to its module).
        /// </summary>
        public class Master_Row
        {
            /// <summary>
            /// AutoIncrement keeps ids rising even after DeleteAll, so ordering by _Id returns rows
            /// in the order they were inserted.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public int _Id { get; set; }
            /// <summary>
            /// Set from the dictionary key on save, overwriting any value the caller gave.
            /// </summary>
            public string _List { get; set; }
            public string _Code { get; set; }
            public string _Name { get; set; }
            public string _Name_One { get; set; }
            public string _Parent { get; set; }
        }

        /// <summary>
        /// CreateTable adds the table on first use and keeps existing rows later, so each method
        /// calls this before touching data; the caller disposes the connection.
        /// </summary>
        private SQLiteConnection Get_Connection()
        {
            var con = new DataBase().Get_Connection();
            con.CreateTable<Master_Row>();
            return con;
        }

        /// <summary>
        /// Replaces every stored list with the ones given, keyed by list name.
        /// </summary>
        public void Save_Master_Lists(Dictionary<string, List<Master_Row>> lists)
        {
            using (var con = Get_Connection())
            {
                // The delete and all inserts share one transaction: if any insert throws,
                // everything rolls back and the previous lists stay. An empty dictionary clears
                // every list.
                con.RunInTransaction(() =>
                {
                    con.DeleteAll<Master_Row>();
                    foreach (var list in lists)
                    {
                        foreach (var row in list.Value)
                        {
                            // E.g. rows under key "District" are stored with _List "District" and
                            // come back from Get_District_List; Insert also fills each row's _Id.
                            row._List = list.Key;
                            con.Insert(row);
                        }
                    }
                });
            }
        }

        public List<BO.Master_BO> Get_List(string list, string parent = null)
        {
            using (var con = Get_Connection())
            {
                // A null parent makes "? is null" true, so the whole list returns; otherwise
                // _Parent must equal it exactly, e.g. Get_List("Report_Info", "Sales") keeps only
                // rows whose _Parent is "Sales". An unknown list name gives an empty list.
                return con.Query<Master_Row>("select * from Master_Row where _List = ? and (? is null or _Parent = ?) order by _Id", list, parent, parent)
                    .Select(r => new BO.Master_BO { _Code = r._Code, _Name = r._Name, _Name_One = r._Name_One ?? "" })
                    .ToList();
            }
        }

        private List<BO.Master_BO> With_All(List<BO.Master_BO> list)
        {
            // Changes the given list in place; each caller passes a new list from Get_List, so
            // "All" is added once per call.
            list.Insert(0, new BO.Master_BO { _Code = "0", _Name = "All" });
            return list;
        }

        /// <summary>
        /// The name must match the key used in Save_Master_Lists; a misspelt name returns an empty
        /// list rather than failing.
        /// </summary>
        public List<BO.Master_BO> Get_SalesLocation_List() => Get_List("SalesLocation");
        public List<BO.Master_BO> Get_SalesLocation_List_With_All() => With_All(Get_SalesLocation_List());
        public List<BO.Master_BO> Get_District_List() => Get_List("District");
        public List<BO.Master_BO> Get_District_List_With_All() => With_All(Get_District_List());
        public List<BO.Master_BO> Get_Agent_Type_List() => Get_List("Agent_Type");
        public List<BO.Master_BO> Get_Agent_Product_Type_List() => Get_List("Agent_Product_Type");
        public List<BO.Master_BO> Get_Outlet_Type_List() => Get_List("Outlet_Type");
        public List<BO.Master_BO> Get_Source_Type_List() => Get_List("Source_Type");
        public List<BO.Master_BO> Get_YES_NO_List() => Get_List("YES_NO");
        public List<BO.Master_BO> Get_Gender_List() => Get_List("Gender");
        public List<BO.Master_BO> Get_Gender_List_With_All() => With_All(Get_Gender_List());
        public List<BO.Master_BO> Get_Training_List() => Get_List("Training");
        public List<BO.Master_BO> Get_Report_Format_List() => Get_List("Report_Format");
        public List<BO.Master_BO> Get_Customer_FeedType_List() => Get_List("Customer_FeedType");
        public List<BO.Master_BO> Get_Farmer_visit_purpose_type_List() => Get_List("Farmer_Visit_Purpose");
        public List<BO.Master_BO> Get_Farmer_Visit_Flock_Type() => Get_List("Farmer_Visit_Flock_Type");
        public List<BO.Master_BO> Get_Farmer_Visit_Breed_Type() => Get_List("Farmer_Visit_Breed_Type");
        public List<BO.Master_BO> Get_Customer_Visit_Data_Category_List() => Get_List("Customer_Visit_Data_Category");
        public List<BO.Master_BO> Get_Customer_Visit_Data_Type_List() => Get_List("Customer_Visit_Data_Type");
        public List<BO.Master_BO> Get_Customer_Visit_Flock_List() => Get_List("Customer_Visit_Flock");
        public List<BO.Master_BO> Get_Service_Status_List() => Get_List("Service_Status");
        public List<BO.Master_BO> Get_Service_Officer_List() => Get_List("Service_Officer");
        public List<BO.Master_BO> Get_Survey_Poultry_Type_List() => Get_List("Survey_Poultry_Type");
        public List<BO.Master_BO> Get_Survey_Poultry_Impact_List() => Get_List("Survey_Poultry_Impact");
    }
}
