// Stand-in for Android.Views.ActionProvider (declared only here, not in AndroidX.Core.View, so the app's imports stay unambiguous).
using Android.Content;

namespace Android.Views
{
    public abstract class ActionProvider : Java.Lang.Object
    {
        protected ActionProvider(Context context)
        {
            Context = context;
        }

        internal Context Context { get; }

        public virtual bool HasSubMenu => false;

        public abstract View OnCreateActionView();

        public virtual void OnPrepareSubMenu(ISubMenu subMenu)
        {
        }
    }
}
