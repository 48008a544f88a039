// Stand-in for Android (Mono.Android): the app's host. It finds the app as Android's build does, by
// its Resource designer, its manifest and its class attributes, and runs activities in this process.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        internal static readonly Assembly App = FindApp();
        internal static readonly string Package = (string)XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
        static readonly Type resource = App.GetType(App.GetCustomAttribute<ResourceDesignerAttribute>().FullName);

        /// <summary>
        /// The host's context. The app's data folder is made when the host starts, as Android makes it.
        /// </summary>
        public static Context Context { get; } = Start();

        /// <summary>
        /// The activity on the screen: the last one started.
        /// </summary>
        public static Activity CurrentActivity { get; internal set; }

        static Context Start()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            return new Application();
        }

        static Assembly FindApp()
        {
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    if (assembly.GetCustomAttribute<ResourceDesignerAttribute>()?.IsApplication == true)
                        return assembly;
                }
                catch (Exception)
                {
                    // Not a managed assembly, or one whose dependencies are not here: not the app.
                }
            }
            throw new InvalidOperationException("No app assembly in " + AppContext.BaseDirectory);
        }

        internal static int Resource(string type, string name)
        {
            return (int)resource.GetNestedType(type).GetField(name).GetValue(null);
        }

        internal static string ResourceName(string type, int value)
        {
            return resource.GetNestedType(type).GetFields().First(f => (int)f.GetValue(null) == value).Name;
        }
    }

    public class Activity : Context
    {
        /// <summary>
        /// The inflated layout of SetContentView, as the screen shows it.
        /// </summary>
        public View ContentView { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.From(this).Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return ContentView?.FindViewById<T>(id);
        }
    }

    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728
    }

    public class PendingIntent
    {
        readonly Context context;
        readonly Intent intent;

        PendingIntent(Context context, Intent intent)
        {
            this.context = context;
            this.intent = intent;
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, intent);
        }

        public void Send()
        {
            context.SendBroadcast(intent);
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Label { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
        }

        public string Resource { get; set; }
    }
}
