/*
 * Backs a list of week rows with a BaseAdapter that fills seven day cells and a week-number cell
 * per row, colouring them from static state held on MainActivity and WeekSetting. GetView reuses
 * or inflates a row, writes the texts, sets backgrounds and text colours, then attaches one
 * ContentListenerCashBook to every cell of the row. A tap stores the chosen week in
 * MainActivity.selectedWeekNum, updates labels on the activity, loads that week's data and calls
 * Show52Weeks. SetActivity must be called on the adaptor before rows are drawn, since each
 * listener receives that activity and uses it on click.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace WeekCalendarApp
{
    /// <summary>
    /// Static, shared resource tables and counters; the four arrays are parallel, so one index
    /// selects a layout together with its matching view, button and bottom-button ids.
    /// </summary>
    public static class Pages
    {
        /// <summary>
        /// Entry 0 names the page-0 resources; entries 1 and 2 both point at the same "None"
        /// resources.
        /// </summary>
        public static int[] LayoutResId = { Resource.Layout.activity_main_page0, Resource.Layout.activity_main_none, Resource.Layout.activity_main_none};
        public static int[] LinearLayoutViewResId = { Resource.Id.linearLayoutView0, Resource.Id.linearLayoutViewNone, Resource.Id.linearLayoutViewNone };
        public static int[] ButtonViewResId = { Resource.Id.buttonViewPage0, Resource.Id.buttonViewNone, Resource.Id.buttonViewNone };
        public static int[] ButtonViewBottomResId = { Resource.Id.buttonViewBottomLayout0, Resource.Id.buttonViewBottomNone, Resource.Id.buttonViewBottomNone };
        public static int count = 0;
        public static int index = 0;
        public static int returnPageIndex = 1;
    }

    public class WeeksAdaptor : BaseAdapter<WeekItem>
    {
        /// <summary>
        /// Public and used as given, so changes the caller makes to this list show in the adaptor;
        /// row position is the list index.
        /// </summary>
        public List<WeekItem> mWeekItems;
        private Context mContext;
        private MainActivity mActivity;

        public WeeksAdaptor(Context context, List<WeekItem> lstWeekItems)
        {
            mContext = context;
            mWeekItems = lstWeekItems;
        }

        /// <summary>
        /// Number of rows equals the item count, so GetView positions run from 0 to Count - 1.
        /// </summary>
        public override int Count
        {
            get { return mWeekItems.Count; }
        }

        /// <summary>
        /// The id is simply the row position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row still carries the previous row's colours and listener, which is why
            // every path below sets all backgrounds, text colours and click listeners again.
            View row = convertView;
            if (row == null)
            {
                // Inflated without a parent, so the row gets no layout parameters from the list.
                row = LayoutInflater.FromContext(mContext).Inflate(Resource.Layout.rowWeekItem, null, false);
            }

            TextView txWeekNum = row.FindViewById<TextView>(Resource.Id.txWeekNum);
            txWeekNum.Text = mWeekItems[position].WeekNum;

            TextView txDay0 = row.FindViewById<TextView>(Resource.Id.txDay0);
            txDay0.Text = mWeekItems[position].Day0;
            
            TextView txDay1 = row.FindViewById<TextView>(Resource.Id.txDay1);
            txDay1.Text = mWeekItems[position].Day1;
            
            TextView txDay2 = row.FindViewById<TextView>(Resource.Id.txDay2);
            txDay2.Text = mWeekItems[position].Day2;
            
            TextView txDay3 = row.FindViewById<TextView>(Resource.Id.txDay3);
            txDay3.Text = mWeekItems[position].Day3;
            
            TextView txDay4 = row.FindViewById<TextView>(Resource.Id.txDay4);
            txDay4.Text = mWeekItems[position].Day4;

            TextView txDay5 = row.FindViewById<TextView>(Resource.Id.txDay5);
            txDay5.Text = mWeekItems[position].Day5;

            TextView txDay6 = row.FindViewById<TextView>(Resource.Id.txDay6);
            txDay6.Text = mWeekItems[position].Day6;

            // Highlighting only applies when the displayed year offset equals the current week's
            // year minus this year; for example, a current week whose first date falls in last
            // year gives -1, so yearOffset must also be -1.
            if (WeekSetting.yearOffset == (MainActivity.firstDateOfCurWeekNum.Year - DateTime.Now.Year))
            {
                // Positions are 0-based and week numbers 1-based, so row 0 is week 1.
                if ((position + 1) == MainActivity.curWeekNum)
                {
                    // A week-number text containing "..." is always shown on orange, in every
                    // branch.
                    if (txWeekNum.Text.Contains("..."))
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.Orange);
                    else
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.LightBlue);

                    txDay0.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay1.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay2.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay3.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay4.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay5.SetBackgroundColor(Android.Graphics.Color.LightBlue);
                    txDay6.SetBackgroundColor(Android.Graphics.Color.LightBlue);                    
                }
                else
                {
                    if (txWeekNum.Text.Contains("..."))
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.Orange);
                    else
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.White);

                    txDay0.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay1.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay2.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay3.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay4.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay5.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay6.SetBackgroundColor(Android.Graphics.Color.White);
                }
            }
            else
            {
                // Outside the matching year, all cells end up white whether or not this row is the
                // current week; only the "..." rule still applies.
                if ((position + 1) == MainActivity.curWeekNum)
                {
                    if (txWeekNum.Text.Contains("..."))
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.Orange);
                    else
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.White);

                    txDay0.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay1.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay2.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay3.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay4.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay5.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay6.SetBackgroundColor(Android.Graphics.Color.White);
                }
                else
                {
                    if (txWeekNum.Text.Contains("..."))
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.Orange);
                    else
                        txWeekNum.SetBackgroundColor(Android.Graphics.Color.White);

                    txDay0.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay1.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay2.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay3.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay4.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay5.SetBackgroundColor(Android.Graphics.Color.White);
                    txDay6.SetBackgroundColor(Android.Graphics.Color.White);
                }
            }

            // A day text that does not end in "\n" is drawn blue, one that does is black; each day
            // text must be non-empty, as Length - 1 would otherwise be -1.
            if (txDay0.Text.Substring(txDay0.Text.Length - 1) != "\n") 
                txDay0.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay0.SetTextColor(Android.Graphics.Color.Black);

            if (txDay1.Text.Substring(txDay1.Text.Length - 1) != "\n") 
                txDay1.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay1.SetTextColor(Android.Graphics.Color.Black);
            
            if (txDay2.Text.Substring(txDay2.Text.Length - 1) != "\n") 
                txDay2.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay2.SetTextColor(Android.Graphics.Color.Black);
            
            if (txDay3.Text.Substring(txDay3.Text.Length - 1) != "\n") 
                txDay3.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay3.SetTextColor(Android.Graphics.Color.Black);
            
            if (txDay4.Text.Substring(txDay4.Text.Length - 1) != "\n") 
                txDay4.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay4.SetTextColor(Android.Graphics.Color.Black);
            
            if (txDay5.Text.Substring(txDay5.Text.Length - 1) != "\n") 
                txDay5.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay5.SetTextColor(Android.Graphics.Color.Black);
            
            if (txDay6.Text.Substring(txDay6.Text.Length - 1) != "\n") 
                txDay6.SetTextColor(Android.Graphics.Color.Blue);
            else
                txDay6.SetTextColor(Android.Graphics.Color.Black);
            
            // The week matching the stored selection is drawn OrangeRed, all others DarkBlue; the
            // comparison uses position + 1, like the current-week check.
            if ((position + 1) == MainActivity.selectedWeekNum)
                txWeekNum.SetTextColor(Android.Graphics.Color.OrangeRed);
            else

                txWeekNum.SetTextColor(Android.Graphics.Color.DarkBlue);

            // Listeners
            ContentListenerCashBook contListener = new ContentListenerCashBook();
            // A new listener is made on each GetView call; it holds the adaptor's activity, the
            // whole list and this position, so a tap on any of the eight cells selects the same
            // week.
            contListener.SetActivity(mActivity);
            contListener.SetListItem(mWeekItems);
            contListener.SetPosition(position);
            txWeekNum.SetOnClickListener(contListener);
            txDay0.SetOnClickListener(contListener);
            txDay1.SetOnClickListener(contListener);
            txDay2.SetOnClickListener(contListener);
            txDay3.SetOnClickListener(contListener);
            txDay4.SetOnClickListener(contListener);
            txDay5.SetOnClickListener(contListener);
            txDay6.SetOnClickListener(contListener);

            return row;
        }

        /// <summary>
        /// Indexer returns the list item directly; an out-of-range position throws from the list.
        /// </summary>
        public override WeekItem this[int position]
        {
            get { return mWeekItems[position]; }
        }

        /// <summary>
        /// Must be called before the list draws rows, otherwise each listener receives a null
        /// activity.
        /// </summary>
        public void SetActivity(MainActivity a)
        {
            mActivity = a;
        }
    }

    /// <summary>
    /// Click handler for one row, configured through SetActivity, SetListItem and SetPosition
    /// before it is attached; OnClick reads all three.
    /// </summary>
    public class ContentListenerCashBook : MainActivity, View.IOnClickListener
    {
        private List<WeekItem> _mWeekItems;
        private int _position;
        private MainActivity _mActivity;

        public void OnClick(View v)
        {
            // The statistics frame is made visible first, then filled.
            _mActivity.FindViewById<FrameLayout>(Resource.Id.StatisticsFrameLayout).Visibility = ViewStates.Visible;

            // Takes the two characters at index 2 and 3 of WeekNum as the week number, so "07"
            // there gives 7; WeekNum needs at least four characters and those two must parse as an
            // integer.
            MainActivity.selectedWeekNum = Convert.ToInt32(_mWeekItems[_position].WeekNum.Substring(2, 2));
            var seletedItemOfWeek = _mActivity.FindViewById<TextView>(Resource.Id.txSeletedItemOfWeek);
            // The week is padded to two digits and the year is this year plus yearOffset, padded
            // to four digits.
            seletedItemOfWeek.Text = "Notes for week #" + MainActivity.selectedWeekNum.ToString("00") + "-" + (DateTime.Now.Year + WeekSetting.yearOffset).ToString("0000");

            // Runs after selectedWeekNum has been stored, so the static already holds the tapped
            // week.
            _mActivity.Load_DB_SelectedWeek();

            var txSelectedWeekNumber = _mActivity.FindViewById<TextView>(Resource.Id.txSelectedWeekNum);
            // Shows the same two-digit week number followed by an arrow.
            txSelectedWeekNumber.Text = "Selected Wk#: " + MainActivity.selectedWeekNum.ToString("00") + "▶";

            // Called last, once the selection and both labels are updated.
            _mActivity.Show52Weeks();
        }

        private void CancelAction_Delete_ItemAddEdit(object sender, DialogClickEventArgs e)
        {
        }

        private void OkAction_Delete_ItemAddEdit(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Stores the list reference that OnClick indexes with the stored position.
        /// </summary>
        public void SetListItem(List<WeekItem> items)
        {
            _mWeekItems = items;
        }

        public void SetPosition(int pos)
        {
            _position = pos;
        }

        public void SetActivity(MainActivity a)
        {
            _mActivity = a;
        }
    }
}
