// Stand-in for Android.Gms.Maps.Model.MarkerOptions.
namespace Android.Gms.Maps.Model
{
    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }

        internal string Title { get; private set; }

        internal BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor icon)
        {
            Icon = icon;
            return this;
        }
    }
}
