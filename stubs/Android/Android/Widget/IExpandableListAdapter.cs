// Stand-in for Android.Widget.IExpandableListAdapter: groups of rows, each with child rows.
using Android.Views;

namespace Android.Widget
{
    public interface IExpandableListAdapter
    {
        int GroupCount { get; }

        bool HasStableIds { get; }

        int GetChildrenCount(int groupPosition);

        Java.Lang.Object GetGroup(int groupPosition);

        Java.Lang.Object GetChild(int groupPosition, int childPosition);

        long GetGroupId(int groupPosition);

        long GetChildId(int groupPosition, int childPosition);

        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        bool IsChildSelectable(int groupPosition, int childPosition);
    }
}
