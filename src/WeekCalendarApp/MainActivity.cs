using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;

namespace WeekCalendarApp
{
    /// <summary>
    /// The 52 weeks of the shown year, and the notes panel of the selected week.
    /// </summary>
    [Activity(Label = "Week Calendar", MainLauncher = true)]
    public class MainActivity : Activity
    {
        public static int curWeekNum;
        public static int selectedWeekNum;
        public static DateTime firstDateOfCurWeekNum;
        public LinearLayout lay;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MyConnection.Open();
            GetCurWeekNum();
            Relayout();
            Show52Weeks();
        }

        /// <summary>
        /// Sets today's ISO 8601 week, and the Monday that starts it, which may fall in another year.
        /// </summary>
        public static void GetCurWeekNum()
        {
            curWeekNum = ISOWeek.GetWeekOfYear(DateTime.Now);
            firstDateOfCurWeekNum = ISOWeek.ToDateTime(ISOWeek.GetYear(DateTime.Now), curWeekNum, DayOfWeek.Monday);
        }

        /// <summary>
        /// Lays out the current page. Its button saves the EditText's text as a note of the selected week.
        /// </summary>
        public void Relayout()
        {
            SetContentView(Pages.LayoutResId[Pages.index]);
            FindViewById<Button>(Pages.ButtonViewResId[Pages.index]).Click += delegate
            {
                EditText note = FindViewById<EditText>(Resource.Id.editTextNote);
                MyConnection.conn.Insert(new Item
                {
                    item_ID = MyConnection.GetNewID("tb_Item", "item_ID"),
                    item_YEARWEEK = (DateTime.Now.Year + WeekSetting.yearOffset) * 100 + selectedWeekNum,
                    item_CONTENT = note.Text
                });
                note.Text = "";
                Load_DB_SelectedWeek();
                Show52Weeks();
            };
        }

        /// <summary>
        /// Lists weeks 1..52 of the shown year. A day is its day of month and "\n", followed by the
        /// month's short name on the 1st; a week that holds a note ends in "...".
        /// </summary>
        public void Show52Weeks()
        {
            int year = DateTime.Now.Year + WeekSetting.yearOffset;
            HashSet<int> notedWeeks = MyConnection.conn.Table<Item>().Select(i => i.item_YEARWEEK).ToHashSet();
            List<WeekItem> weeks = new List<WeekItem>();
            for (int week = 1; week <= 52; week++)
            {
                DateTime monday = ISOWeek.ToDateTime(year, week, DayOfWeek.Monday);
                string[] days = Enumerable.Range(0, 7).Select(d => monday.AddDays(d))
                    .Select(day => day.Day + "\n" + (day.Day == 1 ? day.ToString("MMM") : "")).ToArray();
                weeks.Add(new WeekItem
                {
                    WeekNum = "Wk" + week.ToString("00") + (notedWeeks.Contains(year * 100 + week) ? "..." : ""),
                    Day0 = days[0], Day1 = days[1], Day2 = days[2], Day3 = days[3],
                    Day4 = days[4], Day5 = days[5], Day6 = days[6]
                });
            }
            WeeksAdaptor adaptor = new WeeksAdaptor(this, weeks);
            adaptor.SetActivity(this);
            FindViewById<ListView>(Resource.Id.listViewWeeks).Adapter = adaptor;
        }

        /// <summary>
        /// Lists the notes of the selected week number, of any year.
        /// </summary>
        public void Load_DB_SelectedWeek()
        {
            List<Item> items = MyConnection.conn.Query<Item>("SELECT * FROM tb_Item WHERE item_YEARWEEK % 100 = ? ORDER BY item_YEARWEEK", selectedWeekNum);
            ItemAdaptor adaptor = new ItemAdaptor(this, items);
            adaptor.SetActivity(this);
            FindViewById<ListView>(Resource.Id.listViewNotes).Adapter = adaptor;
        }
    }
}
