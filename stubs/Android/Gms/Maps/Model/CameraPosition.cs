// Stand-in for Android.Gms.Maps.Model.CameraPosition.
namespace Android.Gms.Maps.Model
{
    public class CameraPosition : Java.Lang.Object
    {
    }
}
