/*
 * Opens a single static SQLite connection to a database file in the app's local data folder, makes
 * sure the Item table exists, and computes the next item ID. Open must run before GetNewID, which
 * queries the shared conn.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;


namespace WeekCalendarApp
{
    public class MyConnection
    {
        public const string DatabaseFilename = "WeekCalendar_v1.db3";
        public static SQLiteConnection conn;
        public static string content;
        public static void Open()
        {
            //Create database file if not exists
            String path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), DatabaseFilename);
            //Open database
            conn = new SQLite.SQLiteConnection(path);
            conn.CreateTable<Item>();
        }

        /// <summary>
        /// Sorts rows descending by the idname column and returns the first row's item_ID plus one;
        /// for example, item_ID rows 0, 3 and 5 give 6, an empty table gives 0, and names other
        /// than tb_Item give -1.
        /// </summary>
        public static int GetNewID(string tbname, string idname)
        {
            if (tbname.ToUpper() == "TB_ITEM")
            {
                List<Item> newid = conn.Query<Item>("SELECT * FROM " + tbname + " " + "ORDER BY \"" + idname.Replace("\"", "\"\"") + "\" DESC");
                if (newid.Count > 0)
                {
                    return newid[0].item_ID + 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        }
    }

    public class ItemRawData
    {
        /// <summary>
        /// Allocates 267 slots, each null until given its own string array.
        /// </summary>
        public string[][] itemStr = new string[267][];

        public ItemRawData()
        {

        }
    }
}
