// Stand-in for Android.Locations.Criteria.
namespace Android.Locations
{
    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }

        public Power PowerRequirement { get; set; }
    }
}
