// Stand-in for AndroidX.AppCompat.App.AppCompatActivity: an activity with an action bar.
using Android.Runtime;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// SupportActionBar is never null here, unlike AppCompat, where it can be.
    /// </summary>
    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _actionBar;

        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ActionBar SupportActionBar => _actionBar ??= new ActionBar(this);
    }
}
