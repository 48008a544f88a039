/*
 * List adaptor that renders week-tagged notes and turns a tap on one into navigation in the main
 * activity. ItemAdaptor fills each row with the week and year split from item_YEARWEEK plus the
 * item's text, and attaches a fresh ContentListener bound to the list, the row position and the
 * activity set through SetActivity. On click, ContentListener writes the chosen week and year
 * offset into static state and asks the activity to redraw.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Graphics;
using Android.App;

namespace WeekCalendarApp
{
    public class ItemAdaptor : BaseAdapter<Item>
    {

        public List<Item> mItems;
        private Context mContext;
        private MainActivity mActivity;
        private double subTotalSum;

        public ItemAdaptor(Context context, List<Item> items)
        {
            mContext = context;
            mItems = items;
        }
        public override int Count
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// The row position doubles as the id, so ids change when the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = LayoutInflater.From(mContext).Inflate(Resource.Layout.item, null);
            TextView wk = view.FindViewById<TextView>(Resource.Id.textview_15);
            TextView nt = view.FindViewById<TextView>(Resource.Id.textview_11);

            // The first four characters are the year and the rest are the week, so "202415"
            // displays as "15" over "2024"; strings shorter than four characters make Substring
            // throw.
            wk.Text = mItems[position].item_YEARWEEK.ToString().Substring(4) + "\n"
                    + mItems[position].item_YEARWEEK.ToString().Substring(0, 4);
            nt.Text = mItems[position].item_CONTENT;

            ContentListener contListener = new ContentListener();                   // instantiate the ContentListener..
            // mActivity stays null until SetActivity runs, and OnClick would then fail on
            // _mActivity.
            contListener.SetActivity(mActivity);                                    // pass in the Activity
            contListener.SetListItem(mItems);
            contListener.SetPosition(position);
            wk.SetOnClickListener(contListener);
            nt.SetOnClickListener(contListener);
            return view;
        }

        public override Item this[int position]
        {
            get { return mItems[position]; }
        }

        public void SetActivity(MainActivity a)
        {
            mActivity = a;
        }
    }

    public class ContentListener : MainActivity, View.IOnClickListener, Android.Runtime.IJavaObject
    {
        private List<Item> _mItems;
        private int _position;
        private MainActivity _mActivity;

        public void OnClick(View v)
        {
            MainActivity.selectedWeekNum = System.Convert.ToInt32(_mItems[_position].item_YEARWEEK.ToString().Substring(4));
            // The year offset is relative to the current year: for "202315" in 2024, week 15 is
            // selected and yearOffset becomes -1.
            WeekSetting.yearOffset = System.Convert.ToInt32(_mItems[_position].item_YEARWEEK.ToString().Substring(0, 4)) - System.DateTime.Now.Year;
            // Switches to page 0, then rebuilds the layout and the 52-week view in that order.
            Pages.index = 0;
            _mActivity.lay = _mActivity.FindViewById<LinearLayout>(Pages.LinearLayoutViewResId[Pages.index]);
            _mActivity.Relayout();
            _mActivity.Show52Weeks();
        }

        public void SetListItem(List<Item> items)
        {
            _mItems = items;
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
