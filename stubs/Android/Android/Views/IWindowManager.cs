// Stand-in for Android.Views.IWindowManager.
namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
