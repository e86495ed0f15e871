// Stand-in for Android.Widget.IListAdapter.
namespace Android.Widget
{
    public interface IListAdapter : IAdapter
    {
    }
}
