// Stand-in for Android.Gms.Maps.GoogleMap: keeps its markers (the screen text lists them; the host picks one to click its info window).
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class GoogleMap : Java.Lang.Object
    {
        private readonly List<Marker> _markers = new List<Marker>();
        private int _nextMarker;

        internal GoogleMap()
        {
        }

        public interface IOnCameraMoveListener
        {
            void OnCameraMove();
        }

        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        /// <summary>
        /// A plain flag here; the Maps SDK throws SecurityException when this is enabled without
        /// location permission.
        /// </summary>
        public bool MyLocationEnabled { get; set; }

        internal IReadOnlyList<Marker> Markers => _markers;

        internal IOnCameraMoveListener CameraMoveListener { get; private set; }

        internal CameraUpdate Camera { get; private set; }

        public void Clear() => _markers.Clear();

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker("m" + _nextMarker++, options.Title, options.Position);
            _markers.Add(marker);
            return marker;
        }

        public void SetOnCameraMoveListener(IOnCameraMoveListener listener) => CameraMoveListener = listener;

        /// <summary>
        /// Only stores the update and never calls the camera move listener, which the Maps SDK
        /// calls as the camera moves.
        /// </summary>
        public void MoveCamera(CameraUpdate update) => Camera = update;

        internal void ClickInfoWindow(int index)
        {
            if (index < 0 || index >= _markers.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), $"The map has {_markers.Count} markers.");
            }

            InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(_markers[index]));
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public Marker Marker { get; }
        }
    }
}
