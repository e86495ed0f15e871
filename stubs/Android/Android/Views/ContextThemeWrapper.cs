// Stand-in for Android.Views.ContextThemeWrapper: records the theme set on an activity.
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        internal int ThemeResId { get; private set; }

        /// <summary>
        /// Only records the id; no theme is applied.
        /// </summary>
        public virtual void SetTheme(int resid) => ThemeResId = resid;
    }
}
