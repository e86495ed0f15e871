// Stand-in for Maui's DeviceIdiom.
namespace Microsoft.Maui.Devices
{
    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Only Phone exists here; Maui also defines Tablet, Desktop, TV, Watch and Unknown.
        /// </summary>
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public bool Equals(DeviceIdiom other) => _name == other._name;

        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);

        public override int GetHashCode() => _name?.GetHashCode() ?? 0;

        public override string ToString() => _name;

        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);

        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }
}
