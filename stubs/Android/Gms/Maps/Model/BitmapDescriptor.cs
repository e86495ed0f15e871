// Stand-in for Android.Gms.Maps.Model.BitmapDescriptor.
namespace Android.Gms.Maps.Model
{
    public class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId)
        {
            ResourceId = resourceId;
        }

        internal int ResourceId { get; }
    }
}
