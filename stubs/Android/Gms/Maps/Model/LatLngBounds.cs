// Stand-in for Android.Gms.Maps.Model.LatLngBounds: the smallest box around the points included.
namespace Android.Gms.Maps.Model
{
    public class LatLngBounds : Java.Lang.Object
    {
        internal LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }

        public LatLng Northeast { get; }

        public class Builder : Java.Lang.Object
        {
            private readonly List<LatLng> _points = new List<LatLng>();

            public Builder Include(LatLng point)
            {
                _points.Add(point);
                return this;
            }

            public LatLngBounds Build()
            {
                if (_points.Count == 0)
                {
                    throw new InvalidOperationException("no included points");
                }

                // Plain minimum and maximum, so points on both sides of the 180th meridian give
                // the wide box; the Maps SDK takes the narrower span.
                return new LatLngBounds(
                    new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)),
                    new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
            }
        }
    }
}
