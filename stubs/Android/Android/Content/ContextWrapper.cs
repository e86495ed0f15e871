// Stand-in for Android.Content.ContextWrapper, the base of activities and the application.
namespace Android.Content
{
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base)
        {
            BaseContext = @base;
        }

        protected ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context BaseContext { get; }
    }
}
