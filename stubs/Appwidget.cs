// Stand-in for Android (Mono.Android): widget providers, and the manager that keeps the views of
// each provider for the home screen.
using System.Collections.Generic;
using Android.Content;
using Android.Widget;

namespace Android.Appwidget
{
    public class AppWidgetProvider : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == AppWidgetManager.ActionAppwidgetUpdate)
                OnUpdate(context, AppWidgetManager.GetInstance(context), intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds));
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
        }
    }

    public class AppWidgetManager
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ExtraAppwidgetIds = "appWidgetIds";
        static readonly AppWidgetManager instance = new AppWidgetManager();

        /// <summary>
        /// The views of each provider, by its class name, as the home screen draws them.
        /// </summary>
        public readonly Dictionary<string, RemoteViews> Views = new Dictionary<string, RemoteViews>();

        public static AppWidgetManager GetInstance(Context context)
        {
            return instance;
        }

        public void UpdateAppWidget(ComponentName provider, RemoteViews views)
        {
            Views[provider.ClassName] = views;
        }
    }
}
