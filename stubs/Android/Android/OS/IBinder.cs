// Stand-in for Android.OS.IBinder (here only a window token).
namespace Android.OS
{
    public interface IBinder
    {
    }
}
