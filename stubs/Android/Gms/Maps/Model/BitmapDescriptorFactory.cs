// Stand-in for Android.Gms.Maps.Model.BitmapDescriptorFactory.
namespace Android.Gms.Maps.Model
{
    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }
}
