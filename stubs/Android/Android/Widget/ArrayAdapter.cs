// Stand-in for Android.Widget.ArrayAdapter: rows over a list of items, each shown as its text.
using Android.Content;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly int _resource;
        private readonly System.Collections.IList _items;

        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IList objects)
        {
            Context = context;
            _resource = textViewResourceId;
            _items = objects ?? new List<object>();
        }

        public Context Context { get; }

        public override int Count => _items.Count;

        /// <summary>
        /// Null here, where Android's ArrayAdapter supplies a filter over its items.
        /// </summary>
        public virtual Filter Filter => null;

        public override Java.Lang.Object GetItem(int position) => ItemAt(position) switch
        {
            null => null,
            Java.Lang.Object java => java,
            string text => text,
            var other => new Java.Lang.String(other.ToString())
        };

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Android throws for resource 0 or for a layout that is not a TextView. Here resource
            // 0 gives a plain TextView, and any other view is returned unfilled.
            var view = convertView ?? (_resource == 0 ? new TextView(Context) : LayoutInflater.From(Context).Inflate(_resource, parent, false));
            if (view is TextView text)
            {
                text.Text = ItemAt(position)?.ToString();
            }

            return view;
        }

        internal object ItemAt(int position) => _items[position];
    }
}
