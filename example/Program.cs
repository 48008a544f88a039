// The host's part of Android for Week Calendar, on the stand-in in stubs/. It starts the launcher
// activity as the launcher does, prints the screen, then reads commands from standard input, one a
// line, and prints the screen again after each:
//   tap ID [ROW]    click the view with that id name (in row ROW of a list, counted from 1)
//   type ID TEXT    set the text of the view with that id name
//   widgets         place the three widgets (their update broadcast) and print them
//   widget-tap ID   click the view with that id name in a placed widget
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using WeekCalendarApp;

Context context = Application.Context;
context.StartActivity(context.PackageManager.GetLaunchIntentForPackage(context.PackageName));
Type[] providers = { typeof(AppWidget1), typeof(AppWidget1_01), typeof(AppWidget1_02) };
Dictionary<int, string> idNames = typeof(Resource.Id).GetFields().ToDictionary(f => (int)f.GetValue(null), f => f.Name);
bool placed = false;
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    Console.WriteLine("> " + line);
    if (words.Length == 1 && words[0] == "widgets")
    {
        for (int i = 0; i < providers.Length; i++)
            context.SendBroadcast(new Intent(context, providers[i]).SetAction(AppWidgetManager.ActionAppwidgetUpdate)
                .PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { i + 1 }));
        placed = true;
    }
    else if (words.Length >= 2 && (words[0] == "tap" || words[0] == "type" || words[0] == "widget-tap"))
    {
        FieldInfo id = typeof(Resource.Id).GetField(words[1]);
        if (id == null)
        {
            Console.WriteLine("unknown id: " + words[1]);
            continue;
        }
        List<View> views = new List<View>();
        foreach (View root in words[0] == "widget-tap" ? Widgets() : new[] { Application.CurrentActivity.ContentView })
            Find(root, (int)id.GetValue(null), views);
        int row = words[0] == "tap" && words.Length == 3 && int.TryParse(words[2], out int n) ? n : 1;
        if (row < 1 || row > views.Count)
        {
            Console.WriteLine("no view " + words[1] + (row > 1 ? " in row " + row : "") + " on the screen");
            continue;
        }
        if (words[0] == "type")
            ((TextView)views[row - 1]).Text = words.Length == 3 ? words[2] : "";
        else
            views[row - 1].PerformClick();
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    Print();
}

IEnumerable<View> Widgets()
{
    return placed ? providers.Select(p => AppWidgetManager.GetInstance(context).Views[Class.FromType(p).Name].Apply(context, null)) : new View[0];
}

void Find(View view, int id, List<View> found)
{
    if (view.Visibility != ViewStates.Visible)
        return;
    if (view.Id == id)
        found.Add(view);
    for (int i = 0; view is ViewGroup group && i < group.ChildCount; i++)
        Find(group.GetChildAt(i), id, found);
}

void Print()
{
    Console.WriteLine("=== " + Application.CurrentActivity.GetType().Name);
    Show(Application.CurrentActivity.ContentView);
    foreach (View widget in Widgets())
    {
        Console.WriteLine("=== widget");
        Show(widget);
    }
}

void Show(View view)
{
    if (view.Visibility != ViewStates.Visible)
        return;
    if (view is TextView text)
        Console.WriteLine(idNames.GetValueOrDefault(text.Id, "?") + ": " + Describe(text));
    for (int i = 0; view is ViewGroup group && i < group.ChildCount; i++)
    {
        if (view is ListView)
        {
            Console.WriteLine("  row " + (i + 1) + ": " + string.Join(" | ", Cells(group.GetChildAt(i)).Select(Describe)));
        }
        else
            Show(group.GetChildAt(i));
    }
}

IEnumerable<TextView> Cells(View view)
{
    if (view is TextView text)
        return new[] { text };
    ViewGroup group = (ViewGroup)view;
    return Enumerable.Range(0, group.ChildCount).SelectMany(i => Cells(group.GetChildAt(i)));
}

string Describe(TextView text)
{
    string colours = text.CurrentTextColor.Name == null ? "" : " (" + text.CurrentTextColor.Name
        + (text.Background == null ? "" : " on " + text.Background.Color.Name) + ")";
    return text.Text.Replace("\n", " ").Trim() + colours;
}
