// Stand-in for Android.Locations.Accuracy.
namespace Android.Locations
{
    public enum Accuracy
    {
        Fine = 1,
        Coarse = 2
    }
}
