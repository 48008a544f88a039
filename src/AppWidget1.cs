/*
 * Home-screen widget provider that shows the current week number and wires its tappable views: the
 * plus view re-broadcasts a widget update to refresh the number, and the two text views send a
 * private action back to this receiver, which then starts the app's launch activity. OnUpdate
 * builds the view through BuildRemoteViews, which fills in the text and attaches the click
 * intents.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Java.Lang;
using WeekCalendarApp;


[BroadcastReceiver(Label = "Week Calender Widget", Exported = true)]
[IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
[MetaData("android.appwidget.provider", Resource = "@xml/widget_provider")]
public class AppWidget1 : AppWidgetProvider
{

    // Action for taps on the text views; OnReceive matches incoming broadcasts against it, and its
    // value differs from the tags of the sibling providers.
    private static string AnnouncementClick = "melveza.weekcalendar.release_ClickTag";
    public override void OnUpdate(Android.Content.Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
    {
        // Targeting the provider's ComponentName rather than the individual ids applies the same
        // view to all of its placed widgets.
        ComponentName thisWidget = new ComponentName(context, Class.FromType(typeof(AppWidget1)).Name);
        appWidgetManager.UpdateAppWidget(thisWidget, BuildRemoteViews(context, appWidgetIds));
    }


    private RemoteViews BuildRemoteViews(Android.Content.Context context, int[] appWidgetIds)
    {
        // Retrieve the widget layout. This is an instance of the RemoteViews
        // class that can be used to a apply updates to the widget view.
        var widgetView = new RemoteViews(context.PackageName, Resource.Layout.widget_01);
        // Called before curWeekNum is read below; its return value is discarded.
        MainActivity.GetCurWeekNum();

        SetTextViewText(widgetView);
        RegisterClicks(context, appWidgetIds, widgetView);
        return widgetView;
    }

    private void SetTextViewText(RemoteViews widgetView)
    {
        // The "00" format pads to two digits, so week 7 shows as "07" and week 23 as "23".
        widgetView.SetTextViewText(Resource.Id.textview_024, MainActivity.curWeekNum.ToString("00"));
    }

    private void RegisterClicks(Android.Content.Context context, int[] appWidgetIds, RemoteViews widgetView)
    {
        Intent intent = new Intent(context, typeof(AppWidget1));
        intent.SetAction("android.appwidget.action.APPWIDGET_UPDATE");
        intent.PutExtra(Android.Appwidget.AppWidgetManager.ExtraAppwidgetIds, appWidgetIds);

        // Tapping plus sends APPWIDGET_UPDATE with the ids, which base.OnReceive routes to
        // OnUpdate, so the tap redraws the widget; UpdateCurrent refreshes the stored ids when a
        // matching PendingIntent already exists.
        PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.UpdateCurrent);
        widgetView.SetOnClickPendingIntent(Resource.Id.plus, pendingIntent);
        widgetView.SetOnClickPendingIntent(Resource.Id.text, GetPendingSelfIntent(context, AnnouncementClick));
        widgetView.SetOnClickPendingIntent(Resource.Id.textview_024, GetPendingSelfIntent(context, AnnouncementClick));
    }

    // Allow to continue in the same APK program
    private PendingIntent GetPendingSelfIntent(Android.Content.Context context, string action)
    {
        Intent intent = new Intent(context, typeof(AppWidget1));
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
                Intent launchIntent = packageManager.GetLaunchIntentForPackage(packageName);
                // If no launch intent is found or starting it fails, the catch below absorbs the
                // exception and the tap does nothing.
                context.StartActivity(launchIntent);
            }
            catch (System.Exception e)
            {

            }
        }
    }
}
