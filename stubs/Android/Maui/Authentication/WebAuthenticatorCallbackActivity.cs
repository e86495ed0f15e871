// Stand-in for Maui's WebAuthenticatorCallbackActivity: the activity the sign-in redirect lands on; it hands over and finishes.
using Android.App;
using Android.OS;

namespace Microsoft.Maui.Authentication
{
    public class WebAuthenticatorCallbackActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Finish();
        }
    }
}
