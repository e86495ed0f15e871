// Stand-in for Android.Telephony.TelephonyManager: this device has no SIM, so no network operator.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        private TelephonyManager()
        {
        }

        internal static TelephonyManager Instance { get; } = new TelephonyManager();

        public string NetworkOperatorName => string.Empty;
    }
}
