// Stand-in for Android.Widget.BaseAdapter: tells the views showing it when its data changes.
using Android.Views;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        internal event Action Changed;

        public abstract int Count { get; }

        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        /// <summary>
        /// Only views subscribed to Changed hear of the change, where Android tells every observer
        /// registered through RegisterDataSetObserver.
        /// </summary>
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }
}
