// Stand-in for Android (Mono.Android): contexts, intents, broadcasts, the package manager, and the
// few Android.OS, Android.Runtime and Java.Lang types that the app names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;

namespace Android.Content
{
    public class Context
    {
        public string PackageName => Application.Package;

        public PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>
        /// Creates the intent's activity, puts it on the screen and runs its OnCreate.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Activity activity = (Activity)Activator.CreateInstance(intent.Type);
            Application.CurrentActivity = activity;
            activity.OnCreate(null);
        }

        /// <summary>
        /// Delivers the intent to a new instance of its receiver class.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            ((BroadcastReceiver)Activator.CreateInstance(intent.Type)).OnReceive(this, intent);
        }
    }

    public class Intent
    {
        internal readonly Type Type;
        readonly Dictionary<string, int[]> extras = new Dictionary<string, int[]>();

        public Intent(Context packageContext, Type type)
        {
            Type = type;
        }

        public string Action { get; private set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, int[] value)
        {
            extras[name] = value;
            return this;
        }

        public int[] GetIntArrayExtra(string name)
        {
            return extras.GetValueOrDefault(name);
        }
    }

    public class ComponentName
    {
        public ComponentName(Context context, string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        /// <summary>
        /// The launcher activity of the installed package, the manifest's; null for any other.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != Application.Package)
                return null;
            Type launcher = Application.App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return new Intent(Application.Context, launcher);
        }
    }
}

namespace Android.OS
{
    public sealed class Bundle
    {
    }
}

namespace Android.Runtime
{
    public interface IJavaObject
    {
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Java.Lang
{
    public sealed class Class
    {
        public string Name { get; private init; }

        public static Class FromType(Type type)
        {
            return new Class { Name = type.FullName };
        }
    }
}
