/*
 * Drives the app as a user would, by launching it through its package's launch intent or by
 * sending widget update broadcasts, and then reads the resulting views back by resource id. The
 * constructor points the app's data folder at a new temporary directory for each test, and it
 * resets the static year offset, page index and selected week, which would otherwise carry over
 * between tests. Row numbers in the helpers are 1-based and match week numbers in the week list.
 * Notes are written straight through MyConnection.conn and read back with Table<Item>.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using WeekCalendarApp;
using Xunit;

// The app keeps its state in statics, as Android apps do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What Week Calendar does, run as the stand-in host runs them, each on a new data folder.
/// </summary>
public class WeekCalendarTests
{
    /// <summary>
    /// Both values are read from the clock once, so every test compares against the same ISO week,
    /// which is always in the range 1 to 53.
    /// </summary>
    static readonly int Year = DateTime.Now.Year;
    static readonly int CurWeek = ISOWeek.GetWeekOfYear(DateTime.Now);
    static readonly int[] DayIds = { Resource.Id.txDay0, Resource.Id.txDay1, Resource.Id.txDay2, Resource.Id.txDay3, Resource.Id.txDay4, Resource.Id.txDay5, Resource.Id.txDay6 };
    readonly Context context = Application.Context;

    public WeekCalendarTests()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        WeekSetting.yearOffset = 0;
        Pages.index = 0;
        MainActivity.selectedWeekNum = 0;
    }

    MainActivity Start()
    {
        context.StartActivity(context.PackageManager.GetLaunchIntentForPackage("melveza.weekcalendar.release"));
        return (MainActivity)Application.CurrentActivity;
    }

    View Place(Type provider)
    {
        // Sends the same update broadcast the launcher sends for one placed widget, with id 1.
        context.SendBroadcast(new Intent(context, provider).SetAction(AppWidgetManager.ActionAppwidgetUpdate)
            .PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { 1 }));
        // The provider stores its RemoteViews under its Java class name. Applying them draws the
        // widget with no parent.
        return AppWidgetManager.GetInstance(context).Views[Class.FromType(provider).Name].Apply(context, null);
    }

    static View Row(Activity activity, int listId, int row)
    {
        // Week n is child n-1 because rows start at week 1.
        return activity.FindViewById<ListView>(listId).GetChildAt(row - 1);
    }

    static TextView WeekNum(Activity activity, int week)
    {
        return Row(activity, Resource.Id.listViewWeeks, week).FindViewById<TextView>(Resource.Id.txWeekNum);
    }

    static void AddNote(MainActivity activity, string text)
    {
        activity.FindViewById<EditText>(Resource.Id.editTextNote).Text = text;
        activity.FindViewById<Button>(Resource.Id.buttonViewPage0).PerformClick();
    }

    [Theory]
    [InlineData(typeof(AppWidget1), Resource.Id.textview_024, Resource.Id.plus, Resource.Id.text)]
    [InlineData(typeof(AppWidget1_01), Resource.Id.textview_025, Resource.Id.plus_01, Resource.Id.text_01)]
    [InlineData(typeof(AppWidget1_02), Resource.Id.textview_026, Resource.Id.plus_02, Resource.Id.text_02)]
    public void WidgetShowsTheWeekRefreshesAndOpensTheApp(Type provider, int numberId, int plusId, int textId)
    {
        View widget = Place(provider);
        Assert.Equal(CurWeek.ToString("00"), widget.FindViewById<TextView>(numberId).Text);

        AppWidgetManager.GetInstance(context).Views.Clear();
        widget.FindViewById<View>(plusId).PerformClick();
        View redrawn = AppWidgetManager.GetInstance(context).Views[Class.FromType(provider).Name].Apply(context, null);
        Assert.Equal(CurWeek.ToString("00"), redrawn.FindViewById<TextView>(numberId).Text);

        // The activity is captured before each tap, so NotSame shows that the tap started a new
        // MainActivity rather than leaving the old one current.
        foreach (int id in new[] { numberId, textId })
        {
            Activity before = Start();
            widget.FindViewById<View>(id).PerformClick();
            Assert.IsType<MainActivity>(Application.CurrentActivity);
            Assert.NotSame(before, Application.CurrentActivity);
        }
    }

    [Fact]
    public void AppStartShows52WeeksWithTheCurrentOneHighlighted()
    {
        MainActivity activity = Start();

        // The list always has 52 rows; the frame for notes stays hidden until a week is picked.
        Assert.Equal(52, activity.FindViewById<ListView>(Resource.Id.listViewWeeks).ChildCount);
        Assert.Equal(ViewStates.Gone, activity.FindViewById<FrameLayout>(Resource.Id.StatisticsFrameLayout).Visibility);
        View current = Row(activity, Resource.Id.listViewWeeks, CurWeek);
        Assert.Equal("Wk" + CurWeek.ToString("00"), current.FindViewById<TextView>(Resource.Id.txWeekNum).Text);
        Assert.All(DayIds.Append(Resource.Id.txWeekNum), id => Assert.Equal(Color.LightBlue, current.FindViewById<TextView>(id).Background.Color));
        // Compares against week 1, or against week 2 when the current week is week 1, so the row
        // checked is never the highlighted one.
        Assert.Equal(Color.White, WeekNum(activity, CurWeek == 1 ? 2 : 1).Background.Color);

        DateTime march1 = new DateTime(Year, 3, 1);
        View marchRow = Row(activity, Resource.Id.listViewWeeks, ISOWeek.GetWeekOfYear(march1));
        TextView monthStart = marchRow.FindViewById<TextView>(DayIds[((int)march1.DayOfWeek + 6) % 7]);
        // The cell for the first day of a month shows the day, a line break and the abbreviated
        // month name, drawn in blue.
        Assert.Equal("1\n" + march1.ToString("MMM"), monthStart.Text);
        Assert.Equal(Color.Blue, monthStart.CurrentTextColor);
        // The Monday of ISO week 20 always falls between 10 and 17 May, so it is never the first
        // of a month and keeps black text.
        Assert.Equal(Color.Black, Row(activity, Resource.Id.listViewWeeks, 20).FindViewById<TextView>(Resource.Id.txDay0).CurrentTextColor);
    }

    [Fact]
    public void PickingAWeekOpensItsNotes()
    {
        MainActivity activity = Start();
        // Notes are keyed by year*100 + week, so week 10 of year Y is stored as Y*100 + 10.
        MyConnection.conn.Insert(new Item { item_ID = 0, item_YEARWEEK = Year * 100 + 10, item_CONTENT = "dentist" });

        // Tapping any day cell of a row picks its week, not only the week number cell.
        Row(activity, Resource.Id.listViewWeeks, 10).FindViewById<TextView>(Resource.Id.txDay3).PerformClick();

        Assert.Equal(ViewStates.Visible, activity.FindViewById<FrameLayout>(Resource.Id.StatisticsFrameLayout).Visibility);
        Assert.Equal("Notes for week #10-" + Year, activity.FindViewById<TextView>(Resource.Id.txSeletedItemOfWeek).Text);
        Assert.Equal("Selected Wk#: 10▶", activity.FindViewById<TextView>(Resource.Id.txSelectedWeekNum).Text);
        Assert.Equal("dentist", Row(activity, Resource.Id.listViewNotes, 1).FindViewById<TextView>(Resource.Id.textview_11).Text);
        // The picked week's number turns orange-red, and the others go back to dark blue.
        Assert.Equal(Color.OrangeRed, WeekNum(activity, 10).CurrentTextColor);
        Assert.Equal(Color.DarkBlue, WeekNum(activity, 11).CurrentTextColor);
    }

    [Fact]
    public void AddingANoteListsItAndMarksItsWeek()
    {
        MainActivity activity = Start();
        WeekNum(activity, 10).PerformClick();

        AddNote(activity, "first");
        AddNote(activity, "second");

        // Ids are given in order starting at 0, and both notes are stored under the picked week of
        // the shown year.
        Assert.Equal(new[] { (0, Year * 100 + 10, "first"), (1, Year * 100 + 10, "second") },
            MyConnection.conn.Table<Item>().OrderBy(i => i.item_ID).ToList().Select(i => (i.item_ID, i.item_YEARWEEK, i.item_CONTENT)));
        Assert.Equal("", activity.FindViewById<EditText>(Resource.Id.editTextNote).Text);
        Assert.Equal(2, activity.FindViewById<ListView>(Resource.Id.listViewNotes).ChildCount);
        // The second column of a note row shows its week and year on two lines.
        Assert.Equal("10\n" + Year, Row(activity, Resource.Id.listViewNotes, 2).FindViewById<TextView>(Resource.Id.textview_15).Text);
        // A week that has notes gets "..." after its number and an orange background.
        Assert.Equal("Wk10...", WeekNum(activity, 10).Text);
        Assert.Equal(Color.Orange, WeekNum(activity, 10).Background.Color);
    }

    [Fact]
    public void TappingANoteShowsItsYearWithItsWeekPicked()
    {
        MainActivity activity = Start();
        MyConnection.conn.Insert(new Item { item_ID = 0, item_YEARWEEK = (Year - 2) * 100 + 5, item_CONTENT = "old" });
        WeekNum(activity, 5).PerformClick();

        // Tapping a note whose year is two before the current one moves the calendar to that year
        // and picks the note's week.
        Row(activity, Resource.Id.listViewNotes, 1).FindViewById<TextView>(Resource.Id.textview_11).PerformClick();

        Assert.Equal(-2, WeekSetting.yearOffset);
        Assert.Equal(5, MainActivity.selectedWeekNum);
        Assert.Equal("Wk05...", WeekNum(activity, 5).Text);
        Assert.Equal(Color.OrangeRed, WeekNum(activity, 5).CurrentTextColor);
        // After the jump, the first row begins on the Monday of ISO week 1 of that earlier year.
        Assert.StartsWith(ISOWeek.ToDateTime(Year - 2, 1, DayOfWeek.Monday).Day + "\n",
            Row(activity, Resource.Id.listViewWeeks, 1).FindViewById<TextView>(Resource.Id.txDay0).Text);
    }

    [Fact]
    public void NoteStoreKeepsRowsAndNumbersThem()
    {
        MyConnection.Open();
        // An empty table gives 0 as the first id.
        Assert.Equal(0, MyConnection.GetNewID("tb_Item", "item_ID"));
        MyConnection.conn.Insert(new Item { item_ID = 4, item_YEARWEEK = 202601, item_CONTENT = "kept" });

        // Opening again keeps the rows, because they live in the file and not in memory.
        MyConnection.Open();

        string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        Assert.True(File.Exists(Path.Combine(dataFolder, "WeekCalendar_v1.db3")));
        Assert.Equal("kept", MyConnection.conn.Table<Item>().Single().item_CONTENT);
        // The new id follows the stored id 4 rather than the row count of one. The table name
        // matches regardless of case.
        Assert.Equal(5, MyConnection.GetNewID("TB_ITEM", "item_ID"));
        // A table that does not exist gives -1.
        Assert.Equal(-1, MyConnection.GetNewID("tb_Other", "item_ID"));
    }

    [Fact]
    public void TheCurrentWeekIsHighlightedOnlyInItsOwnYear()
    {
        MainActivity activity = Start();
        MyConnection.conn.Insert(new Item { item_ID = 0, item_YEARWEEK = (Year + 1) * 100 + CurWeek, item_CONTENT = "next year" });

        WeekSetting.yearOffset = 1;
        // Moves one year ahead by setting the offset and redrawing the list directly.
        activity.Show52Weeks();

        View current = Row(activity, Resource.Id.listViewWeeks, CurWeek);
        // In another year the current week number gets only the orange mark for its note, and its
        // day cells stay white instead of light blue.
        Assert.Equal(Color.Orange, current.FindViewById<TextView>(Resource.Id.txWeekNum).Background.Color);
        Assert.All(DayIds, id => Assert.Equal(Color.White, current.FindViewById<TextView>(id).Background.Color));
    }

    [Fact]
    public void NotesOfAnotherYearAreListedButMarkOnlyTheirOwnYear()
    {
        MainActivity activity = Start();
        MyConnection.conn.Insert(new Item { item_ID = 0, item_YEARWEEK = (Year - 1) * 100 + 10, item_CONTENT = "last year" });

        WeekNum(activity, 10).PerformClick();

        Assert.Equal("last year", Row(activity, Resource.Id.listViewNotes, 1).FindViewById<TextView>(Resource.Id.textview_11).Text);
        // The note from last year's week 10 is listed, but this year's week 10 gets no "..." mark.
        Assert.Equal("Wk10", WeekNum(activity, 10).Text);
    }
}
