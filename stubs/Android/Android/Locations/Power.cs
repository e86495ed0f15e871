// Stand-in for Android.Locations.Power.
namespace Android.Locations
{
    public enum Power
    {
        Low = 1,
        Medium = 2,
        High = 3
    }
}
