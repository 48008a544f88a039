// Stand-in for Android (Mono.Android): views inflated from the app's layout XML, clicks, colours,
// list rows from an adapter, and widget views applied from RemoteViews.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Graphics
{
    /// <summary>
    /// Colours here are equal when their names are equal, unlike Android's Color, which is compared
    /// by its ARGB components.
    /// </summary>
    public readonly record struct Color(string Name)
    {
        public static Color Black => new Color("Black");
        public static Color Blue => new Color("Blue");
        public static Color DarkBlue => new Color("DarkBlue");
        public static Color LightBlue => new Color("LightBlue");
        public static Color Orange => new Color("Orange");
        public static Color OrangeRed => new Color("OrangeRed");
        public static Color White => new Color("White");
    }
}

namespace Android.Graphics.Drawables
{
    public class ColorDrawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace Android.Views
{
    /// <summary>
    /// Only Visible and Gone exist here, while Android also defines Invisible, so a layout that
    /// uses it fails in Enum.Parse.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    public class View
    {
        IOnClickListener listener;

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public event EventHandler Click;
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ColorDrawable Background { get; private set; }

        public virtual T FindViewById<T>(int id) where T : View
        {
            return Id == id ? this as T : null;
        }

        public void SetOnClickListener(IOnClickListener l)
        {
            listener = l;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void PerformClick()
        {
            listener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            return children[index];
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public override T FindViewById<T>(int id)
        {
            return base.FindViewById<T>(id) ?? children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
        }
    }

    public class LayoutInflater
    {
        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater();
        }

        public static LayoutInflater FromContext(Context context)
        {
            return From(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, false);
        }

        /// <summary>
        /// Builds the views of the layout file Resources/layout/NAME.xml, NAME being the layout's
        /// name in the app's Resource class. Every caller passes no root, so none is attached to.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", Application.ResourceName("Layout", resource) + ".xml");
            return Create(XDocument.Load(file).Root);
        }

        static View Create(XElement element)
        {
            View view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName, true));
            string id = (string)element.Attribute(Application.Android + "id");
            if (id != null)
                view.Id = Application.Resource("Id", id.Substring(id.IndexOf('/') + 1));
            if (view is Android.Widget.TextView textView)
                textView.Text = (string)element.Attribute(Application.Android + "text") ?? "";
            string visibility = (string)element.Attribute(Application.Android + "visibility");
            if (visibility != null)
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            foreach (XElement child in element.Elements())
                ((ViewGroup)view).AddView(Create(child));
            return view;
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = "";
        public Color CurrentTextColor { get; private set; }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class LinearLayout : ViewGroup
    {
    }

    public class FrameLayout : ViewGroup
    {
    }

    public class ListView : ViewGroup
    {
        /// <summary>
        /// Setting an adapter lays out its rows, each from the adapter's GetView.
        /// </summary>
        public BaseAdapter Adapter
        {
            set
            {
                RemoveAllViews();
                // Every row is built at once and convertView is always null, whereas Android's
                // ListView makes only the rows on screen and passes scrolled-off rows back for
                // reuse.
                for (int position = 0; position < value.Count; position++)
                    AddView(value.GetView(position, null, this));
            }
        }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class RemoteViews
    {
        readonly int layoutId;
        readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        readonly Dictionary<int, PendingIntent> clicks = new Dictionary<int, PendingIntent>();

        public RemoteViews(string packageName, int layoutId)
        {
            // The package name is ignored here.
            this.layoutId = layoutId;
        }

        public void SetTextViewText(int viewId, string text)
        {
            texts[viewId] = text;
        }

        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent)
        {
            clicks[viewId] = pendingIntent;
        }

        /// <summary>
        /// Inflates the layout with the texts and clicks set on it, as the home screen draws a widget.
        /// </summary>
        public View Apply(Context context, ViewGroup parent)
        {
            View view = LayoutInflater.From(context).Inflate(layoutId, parent);
            foreach (KeyValuePair<int, string> text in texts)
                view.FindViewById<TextView>(text.Key).Text = text.Value;
            foreach (KeyValuePair<int, PendingIntent> click in clicks)
                view.FindViewById<View>(click.Key).Click += (sender, e) => click.Value.Send();
            return view;
        }
    }
}
