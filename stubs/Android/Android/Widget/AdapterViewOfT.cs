// Stand-in for Android.Widget.AdapterView<T>: holds the adapter and follows its data changes.
using Android.Content;
using Android.Util;
using AndroidHost;

namespace Android.Widget
{
    public abstract class AdapterView<T> : AdapterView
        where T : class, IAdapter
    {
        private T _adapter;

        protected AdapterView(Context context)
            : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var entries = attrs == null ? null : ResourceMap.Parse(Attr(attrs, "entries"));
            if (entries != null && ResourceValues.Array(entries.Value.Name) is IReadOnlyList<string> items)
            {
                Adapter = new ArrayAdapter<string>(context, 0, items.ToList()) as T;
            }
        }

        public virtual T Adapter
        {
            get => _adapter;
            set
            {
                // Only BaseAdapter subclasses are followed for data changes. Android registers an
                // observer on any adapter.
                if (_adapter is BaseAdapter old)
                {
                    old.Changed -= DataSetChanged;
                }

                _adapter = value;
                if (value is BaseAdapter adapter)
                {
                    adapter.Changed += DataSetChanged;
                }

                OnAdapterChanged();
                RequestLayoutPass();
            }
        }

        internal override IAdapter RawAdapter => _adapter;

        internal virtual void OnAdapterChanged()
        {
        }
    }
}
