// Stand-in for Android.App.Dialog: a window over the activity; the host device shows it in the screen text and routes taps and back to it.
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidHost;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        private FrameLayout _content;

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        internal string Title { get; private set; }

        internal FrameLayout Content => _content ??= new FrameLayout(Context);

        internal event Action Dismissed;

        /// <summary>
        /// Ignores the feature and returns true, unlike Android, which can refuse one.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public T FindViewById<T>(int id)
            where T : View
        {
            return Content.FindViewById<T>(id);
        }

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void SetTitle(string title) => Title = title;

        public void Show()
        {
            IsShowing = true;
            WindowStack.Show(this, Context.FindActivity());
        }

        public void Hide() => IsShowing = false;

        public void Dismiss()
        {
            IsShowing = false;
            if (WindowStack.Remove(this))
            {
                Dismissed?.Invoke();
            }
        }

        /// <summary>
        /// Only dismisses here; Android also notifies a cancel listener, which this stub cannot
        /// set.
        /// </summary>
        public void Cancel() => Dismiss();
    }
}
