/*
 * Second widget provider, following the same flow as the first with its own layout, view ids and
 * click action. OnUpdate asks BuildRemoteViews for a view that shows the two-digit week number,
 * with the plus view wired to re-send an update broadcast and both text views wired to a private
 * action. OnReceive answers that action by starting the app's launch activity.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Widget;
using Java.Lang;
using WeekCalendarApp;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.PM;


[BroadcastReceiver(Label = "Week Calender Widget", Exported = true)]
[IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
[MetaData("android.appwidget.provider", Resource = "@xml/widget_provider_01")]
public class AppWidget1_01 : AppWidgetProvider
{
    // Tag with the _01 suffix; OnReceive only acts on broadcasts carrying exactly this action.
    private static string AnnouncementClick = "melveza.weekcalendar.release_ClickTag_01";
    public override void OnUpdate(Android.Content.Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
    {
        ComponentName thisWidget = new ComponentName(context, Class.FromType(typeof(AppWidget1_01)).Name);
        // UpdateAppWidget with a ComponentName replaces the view on every placed instance of this
        // provider, not just on the ids passed in.
        appWidgetManager.UpdateAppWidget(thisWidget, BuildRemoteViews(context, appWidgetIds));
    }
    private RemoteViews BuildRemoteViews(Android.Content.Context context, int[] appWidgetIds)
    {
        // Retrieve the widget layout. This is an instance of the RemoteViews
        // class that can be used to a apply updates to the widget view.
        var widgetView = new RemoteViews(context.PackageName, Resource.Layout.widgetlayout_02);
        MainActivity.GetCurWeekNum();

        SetTextViewText(widgetView);
        RegisterClicks(context, appWidgetIds, widgetView);
        return widgetView;
    }

    private void SetTextViewText(RemoteViews widgetView)
    {
        // Padded with "00", so week 3 renders as "03".
        widgetView.SetTextViewText(Resource.Id.textview_025, MainActivity.curWeekNum.ToString("00"));
    }

    private void RegisterClicks(Android.Content.Context context, int[] appWidgetIds, RemoteViews widgetView)
    {
        Intent intent = new Intent(context, typeof(AppWidget1_01));
        intent.SetAction("android.appwidget.action.APPWIDGET_UPDATE");
        intent.PutExtra(Android.Appwidget.AppWidgetManager.ExtraAppwidgetIds, appWidgetIds);

        // Request code 0 with UpdateCurrent reuses an existing matching broadcast and puts the
        // current ids in its extras; its APPWIDGET_UPDATE action makes the base receiver call
        // OnUpdate on tap.
        PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.UpdateCurrent);
        widgetView.SetOnClickPendingIntent(Resource.Id.plus_01, pendingIntent);
        widgetView.SetOnClickPendingIntent(Resource.Id.text_01, GetPendingSelfIntent(context, AnnouncementClick));
        widgetView.SetOnClickPendingIntent(Resource.Id.textview_025, GetPendingSelfIntent(context, AnnouncementClick));
    }

    private PendingIntent GetPendingSelfIntent(Android.Content.Context context, string action)
    {
        // Both text views get equal intents, and this action alone keeps them distinct from the
        // plus view's PendingIntent, which shares request code 0.
        Intent intent = new Intent(context, typeof(AppWidget1_01));
        intent.SetAction(action);
        return PendingIntent.GetBroadcast(context, 0, intent, 0);
    }

    public override void OnReceive(Android.Content.Context context, Intent intent)
    {
        base.OnReceive(context, intent);

        if (AnnouncementClick.Equals(intent.Action))
        {
            PackageManager packageManager = context.PackageManager;
            try
            {
                string packageName = "melveza.weekcalendar.release";
                Intent  launchIntent = packageManager.GetLaunchIntentForPackage(packageName);
                context.StartActivity(launchIntent);
            }
            catch (System.Exception e)
            {

            }
        }

    }
}
