// Stand-in for Android.Widget.ISpinnerAdapter.
using Android.Views;

namespace Android.Widget
{
    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }
}
