/*
 * Third widget provider with the same structure, using its own layout widgetlayout_03, view ids
 * ending in _02 and its own click tag. Each update rebuilds the RemoteViews, writes the week
 * number from MainActivity's static state into textview_026 and attaches the click intents before
 * handing the view to the manager. Taps on the text views come back through OnReceive, which
 * launches the app.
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
[MetaData("android.appwidget.provider", Resource = "@xml/widget_provider_02")]
public class AppWidget1_02 : AppWidgetProvider
{
    // Click action compared in OnReceive; the _02 suffix sets it apart from the other providers'
    // tags.
    private static string AnnouncementClick = "melveza.weekcalendar.release_ClickTag_02";
    public override void OnUpdate(Android.Content.Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
    {
        ComponentName thisWidget = new ComponentName(context, Class.FromType(typeof(AppWidget1_02)).Name);
        appWidgetManager.UpdateAppWidget(thisWidget, BuildRemoteViews(context, appWidgetIds));
    }
    private RemoteViews BuildRemoteViews(Android.Content.Context context, int[] appWidgetIds)
    {
        // Retrieve the widget layout. This is an instance of the RemoteViews
        // class that can be used to a apply updates to the widget view.
        var widgetView = new RemoteViews(context.PackageName, Resource.Layout.widgetlayout_03);
        // Runs before SetTextViewText reads curWeekNum; any returned value is ignored.
        MainActivity.GetCurWeekNum();

        SetTextViewText(widgetView);
        RegisterClicks(context, appWidgetIds, widgetView);
        return widgetView;
    }

    private void SetTextViewText(RemoteViews widgetView)
    {
        // Two-digit format, so 9 becomes "09".
        widgetView.SetTextViewText(Resource.Id.textview_026, MainActivity.curWeekNum.ToString("00"));
    }

    private void RegisterClicks(Android.Content.Context context, int[] appWidgetIds, RemoteViews widgetView)
    {
        Intent intent = new Intent(context, typeof(AppWidget1_02));
        intent.SetAction("android.appwidget.action.APPWIDGET_UPDATE");
        // The ids ride along so that the resulting OnUpdate receives them again.
        intent.PutExtra(Android.Appwidget.AppWidgetManager.ExtraAppwidgetIds, appWidgetIds);

        PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.UpdateCurrent);
        // Tapping plus re-triggers OnUpdate through base.OnReceive, redrawing the week number.
        widgetView.SetOnClickPendingIntent(Resource.Id.plus_02, pendingIntent);
        widgetView.SetOnClickPendingIntent(Resource.Id.text_02, GetPendingSelfIntent(context, AnnouncementClick));
        widgetView.SetOnClickPendingIntent(Resource.Id.textview_026, GetPendingSelfIntent(context, AnnouncementClick));
    }

    private PendingIntent GetPendingSelfIntent(Android.Content.Context context, string action)
    {
        Intent intent = new Intent(context, typeof(AppWidget1_02));
        intent.SetAction(action);
        return PendingIntent.GetBroadcast(context, 0, intent, 0);
    }

    public override void OnReceive(Android.Content.Context context, Intent intent)
    {
        base.OnReceive(context, intent);

        // The base call has already dispatched the standard widget broadcasts; this check catches
        // only the provider's own tap action.
        if (AnnouncementClick.Equals(intent.Action))
        {
            PackageManager packageManager = context.PackageManager;
            try
            {
                string packageName = "melveza.weekcalendar.release";
                Intent launchIntent = packageManager.GetLaunchIntentForPackage(packageName);
                // Exceptions from the lookup or the start are caught below and ignored, so the tap
                // has no effect.
                context.StartActivity(launchIntent);
            }
            catch (System.Exception e)
            {

            }
        }

    }
}
