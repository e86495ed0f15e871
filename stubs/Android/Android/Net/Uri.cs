// Stand-in for Android.Net.Uri (kept as its text).
namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        /// <summary>
        /// A null string is kept as is, where Android's Uri.parse throws on null.
        /// </summary>
        public static Uri Parse(string uriString) => new StringUri(uriString);

        private sealed class StringUri : Uri
        {
            private readonly string _value;

            public StringUri(string value)
            {
                _value = value;
            }

            public override string ToString() => _value;
        }
    }
}
