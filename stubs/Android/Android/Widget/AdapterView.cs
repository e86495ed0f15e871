// Stand-in for Android.Widget.AdapterView: shows its adapter's rows as its children (built when the screen is next laid out)
// and raises item events when the host picks a row.
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context)
            : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int Count => RowCount;

        public virtual int SelectedItemPosition { get; private set; } = -1;

        internal abstract IAdapter RawAdapter { get; }

        internal virtual int RowCount => RawAdapter?.Count ?? 0;

        internal override string ScreenText => $"({RowCount} rows)";

        internal override IReadOnlyList<View> ScreenRows => Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();

        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        public bool PerformItemClick(View view, int position, long id)
        {
            var handlers = ItemClick;
            handlers?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return handlers != null;
        }

        // A tap on a row: the list's item click, or (when nobody listens to it) the row's own clickable view.
        internal virtual void PerformRowClick(int position)
        {
            if (position < 0 || position >= RowCount)
            {
                throw new ArgumentOutOfRangeException(nameof(position), $"The list has {RowCount} rows.");
            }

            // Here every row is a child, indexed by adapter position. In Android, GetChildAt
            // counts only rows on screen, starting from FirstVisiblePosition.
            var row = GetChildAt(position);
            var clickable = ItemClick == null ? Device.VisibleViews(row).FirstOrDefault(v => v.HasClickHandlers && v.Enabled) : null;
            if (clickable != null)
            {
                clickable.PerformClick();
                return;
            }

            PerformItemClick(row, position, RawAdapter.GetItemId(position));
        }

        internal void RaiseItemSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, RawAdapter?.GetItemId(position) ?? position));
        }

        internal void DataSetChanged() => RequestLayoutPass();

        internal override void OnLayoutPass()
        {
            RemoveAllViews();
            var adapter = RawAdapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
            {
                // Each rebuild passes a null convertView. Android hands recycled row views back to
                // GetView.
                AddRow(adapter.GetView(i, null, this));
            }
        }

        internal void AddRow(View row)
        {
            if (row == null)
            {
                return;
            }

            row.ParentGroup?.RemoveView(row);
            AddView(row);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }
}
