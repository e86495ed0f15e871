// Stand-in for Android.Widget.IFilterable.
namespace Android.Widget
{
    public interface IFilterable
    {
        Filter Filter { get; }
    }
}
