// Stand-in for Android.Views.View: keeps its state and raises Click when the host taps it.
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidHost;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        internal const int NoId = -1;

        private int _id = NoId;
        private string _xmlIdName;
        private ViewGroup.LayoutParams _layoutParameters;
        private bool _layoutRequested;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
            if (attrs == null)
            {
                return;
            }

            SetIdFromXml(Attr(attrs, "id"));
            Visibility = VisibilityOf(Attr(attrs, "visibility"));
            Enabled = Attr(attrs, "enabled") != "false";
            Clickable = Attr(attrs, "clickable") == "true";
            LayoutGravity = Attr(attrs, "layout_gravity");
            if (Attr(attrs, "tag") is string tag)
            {
                Tag = new Java.Lang.String(tag);
            }
        }

        public event EventHandler Click;

        public Context Context { get; }

        public int Id
        {
            get => _id;
            set
            {
                _id = value;
                _xmlIdName = null;
            }
        }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public Java.Lang.Object Tag { get; set; }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public IBinder WindowToken => WindowManagerImpl.Token;

        /// <summary>
        /// Android gives the laid-out width, but this stub gives a positive LayoutParameters.Width,
        /// or else 0, so MatchParent reads 0.
        /// </summary>
        public int Width => LayoutParameters.Width > 0 ? LayoutParameters.Width : 0;

        public int MeasuredHeight { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParameters ??= new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            set => _layoutParameters = value;
        }

        internal int BackgroundColor { get; private set; }

        internal string LayoutGravity { get; set; }

        internal ViewGroup ParentGroup { get; set; }

        internal string ElementName { get; set; }

        internal string IdName => _xmlIdName ?? (_id == NoId ? null : ResourceMap.NameOf(_id));

        internal bool HasClickHandlers => Click != null;

        internal virtual string ScreenName => ElementName ?? GetType().Name;

        internal virtual string ScreenText => null;

        internal virtual IEnumerable<View> ScreenChildren => Enumerable.Empty<View>();

        // Views the screen text shows as numbered rows (list rows, suggestions), or null.
        internal virtual IReadOnlyList<View> ScreenRows => null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public T FindViewById<T>(int id)
            where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public virtual bool PerformClick()
        {
            var handlers = Click;
            handlers?.Invoke(this, EventArgs.Empty);
            return handlers != null;
        }

        public void SetBackgroundColor(Color color) => BackgroundColor = color.ToArgb();

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => MeasuredHeight = LayoutParameters.Height > 0 ? LayoutParameters.Height : 0;

        public void RequestLayout() => RequestLayoutPass();

        /// <summary>
        /// This stub ignores Focusable and Visibility, and succeeds whenever an activity is found.
        /// Android refuses focus to a view that is not focusable or visible.
        /// </summary>
        public bool RequestFocus()
        {
            var activity = Context?.FindActivity();
            if (activity != null)
            {
                activity.FocusedView = this;
            }

            return activity != null;
        }

        public void ClearFocus()
        {
            var activity = Context?.FindActivity();
            if (activity?.FocusedView == this)
            {
                activity.FocusedView = null;
            }
        }

        /// <summary>
        /// This stub always returns false. Android asks the parent chain to show the view's context
        /// menu.
        /// </summary>
        public bool ShowContextMenu(float x, float y) => false;

        /// <summary>
        /// Android's Invalidate only schedules a redraw, but here it queues the same layout pass as
        /// RequestLayout.
        /// </summary>
        public void Invalidate() => RequestLayoutPass();

        internal virtual View FindViewTraversal(int id) => _id == id ? this : null;

        // Work a phone does when it next lays out the screen (list rows, spinner selection, pager pages).
        internal void RequestLayoutPass()
        {
            if (_layoutRequested)
            {
                return;
            }

            _layoutRequested = true;
            UiLoop.Instance.Post(() =>
            {
                _layoutRequested = false;
                OnLayoutPass();
            });
        }

        internal virtual void OnLayoutPass()
        {
        }

        internal void SetIdFromXml(string reference)
        {
            var parsed = ResourceMap.Parse(reference);
            if (parsed == null || parsed.Value.Kind != "id")
            {
                return;
            }

            var id = ResourceMap.Resolve(reference);
            _id = id == 0 ? NoId : id;
            _xmlIdName = id == 0 ? parsed.Value.Name : null;
        }

        internal static ViewStates VisibilityOf(string value) => value switch
        {
            "invisible" => ViewStates.Invisible,
            "gone" => ViewStates.Gone,
            _ => ViewStates.Visible
        };

        internal static string Attr(IAttributeSet attrs, string name) => attrs.GetAttributeValue(XmlAttributeSet.AndroidNs.NamespaceName, name);

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }

        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
    }
}
