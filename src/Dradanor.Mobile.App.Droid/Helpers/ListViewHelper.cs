/*
 * Sets an MvxListView's height to the full height of all its rows plus dividers. It measures each
 * row against the list's current width and sums the results.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    internal class ListViewHelper
    {
        public static void SetListViewHeightBasedOnChildren(MvxListView listView)
        {
            var adapter = listView.Adapter;

            if (adapter == null)
                return;

            // AtMost lets each row take any width up to the list's width.
            var desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.AtMost);
            var totalHeight = 0;

            for (var i = 0; i < adapter.Count; i++)
            {
                var listItem = adapter.GetView(i, null, listView);
                // A height spec of 0 encodes the UNSPECIFIED mode, so each row reports its natural
                // height.
                listItem.Measure(desiredWidth, 0);
                totalHeight += listItem.MeasuredHeight;
            }

            var par = listView.LayoutParameters;
            // Adds one divider between each pair of rows; three 50px rows with a 2px divider give
            // 150 + 2×2 = 154.
            par.Height = totalHeight + (listView.DividerHeight * (adapter.Count - 1));
            listView.LayoutParameters = par;
            listView.RequestLayout();
        }
    }
}
