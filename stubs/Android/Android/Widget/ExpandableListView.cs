// Stand-in for Android.Widget.ExpandableListView: group rows, with the child rows of expanded groups below them.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ExpandableListView : ListView
    {
        private readonly HashSet<int> _expanded = new HashSet<int>();
        private readonly List<(int Group, int Child)> _rows = new List<(int, int)>();
        private IExpandableListAdapter _adapter;
        private IOnChildClickListener _childClickListener;

        public ExpandableListView(Context context)
            : base(context)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public interface IOnChildClickListener
        {
            bool OnChildClick(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id);
        }

        public event EventHandler<GroupClickEventArgs> GroupClick;

        internal override int RowCount => _adapter == null ? base.RowCount : _rows.Count;

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (_adapter is BaseExpandableListAdapter old)
            {
                old.Changed -= DataSetChanged;
            }

            _adapter = adapter;
            if (adapter is BaseExpandableListAdapter added)
            {
                added.Changed += DataSetChanged;
            }

            _expanded.Clear();
            RequestLayoutPass();
        }

        public void SetOnChildClickListener(IOnChildClickListener onChildClickListener) => _childClickListener = onChildClickListener;

        internal override void OnLayoutPass()
        {
            if (_adapter == null)
            {
                base.OnLayoutPass();
                return;
            }

            RemoveAllViews();
            _rows.Clear();
            for (var group = 0; group < _adapter.GroupCount; group++)
            {
                var expanded = _expanded.Contains(group);
                _rows.Add((group, -1));
                // Passes null as convertView every time, so the adapter never gets a view to
                // reuse, unlike Android's recycling.
                AddRow(_adapter.GetGroupView(group, expanded, null, this));
                var children = expanded ? _adapter.GetChildrenCount(group) : 0;
                for (var child = 0; child < children; child++)
                {
                    _rows.Add((group, child));
                    AddRow(_adapter.GetChildView(group, child, child == children - 1, null, this));
                }
            }
        }

        // A tap on a group row expands or collapses it unless a group-click handler marks it handled;
        // a tap on a child row goes to the child-click listener.
        internal override void PerformRowClick(int position)
        {
            if (_adapter == null)
            {
                base.PerformRowClick(position);
                return;
            }

            if (position < 0 || position >= _rows.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(position), $"The list has {_rows.Count} rows.");
            }

            var (group, child) = _rows[position];
            var view = GetChildAt(position);
            // Calls the child-click listener whatever IsChildSelectable says, where Android
            // ignores taps on child rows the adapter marks unselectable.
            if (child >= 0)
            {
                _childClickListener?.OnChildClick(this, view, group, child, _adapter.GetChildId(group, child));
                return;
            }

            var args = new GroupClickEventArgs(true, this, view, group, _adapter.GetGroupId(group));
            var handled = false;
            if (GroupClick != null)
            {
                GroupClick(this, args);
                handled = args.Handled;
            }

            if (!handled)
            {
                if (!_expanded.Remove(group))
                {
                    _expanded.Add(group);
                }

                RequestLayoutPass();
            }
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id)
            {
                Handled = handled;
                Parent = parent;
                ClickedView = clickedView;
                GroupPosition = groupPosition;
                Id = id;
            }

            public bool Handled { get; set; }

            public ExpandableListView Parent { get; }

            public View ClickedView { get; }

            public int GroupPosition { get; }

            public long Id { get; }
        }
    }
}
