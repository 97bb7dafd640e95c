using SQLite;
using System;
using System.IO;

namespace ERP
{
    /// <summary>
    /// The phone's own database, in the app's personal folder: the signed-in user and the master
    /// lists (see TempDatabase_Update).
    /// </summary>
    public class DataBase
    {
        public static string DB_Path => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "erp.db3");

        public SQLiteConnection Get_Connection()
        {
            var con = new SQLiteConnection(DB_Path);
            con.CreateTable<BO.LT_User_Access_BO>();
            return con;
        }

        /// <summary>
        /// Keeps only the user who signed in last.
        /// </summary>
        public void LT_User_Own_Info_Insert(BO.LT_User_Access_BO bo)
        {
            using (var con = Get_Connection())
            {
                con.DeleteAll<BO.LT_User_Access_BO>();
                con.Insert(bo);
            }
        }

        public BO.LT_User_Access_BO LT_User_Own_Info_Select()
        {
            using (var con = Get_Connection())
            {
                return con.Table<BO.LT_User_Access_BO>().FirstOrDefault() ?? new BO.LT_User_Access_BO();
            }
        }
    }
}
