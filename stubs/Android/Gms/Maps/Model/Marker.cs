// Stand-in for Android.Gms.Maps.Model.Marker.
namespace Android.Gms.Maps.Model
{
    /// <summary>
    /// Title and Position can only be read here; Google Maps' Marker also lets the app set them.
    /// </summary>
    public class Marker : Java.Lang.Object
    {
        internal Marker(string id, string title, LatLng position)
        {
            Id = id;
            Title = title;
            Position = position;
        }

        public string Id { get; }

        public string Title { get; }

        public LatLng Position { get; }
    }
}
