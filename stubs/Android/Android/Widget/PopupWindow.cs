// Stand-in for Android.Widget.PopupWindow: a window of content over the activity until dismissed.
using Android.Graphics.Drawables;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
            Focusable = focusable;
        }

        public View ContentView { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Focusable { get; set; }

        public bool OutsideTouchable { get; set; }

        public bool IsShowing { get; private set; }

        internal Drawable Background { get; private set; }

        public event EventHandler DismissEvent;

        /// <summary>
        /// Ignores gravity and offsets, which place the popup on Android; here the popup only goes
        /// onto the window stack.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(parent);

        public void ShowAsDropDown(View anchor) => Show(anchor);

        public void Dismiss()
        {
            var wasShowing = IsShowing;
            IsShowing = false;
            WindowStack.Remove(this);
            if (wasShowing)
            {
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        private void Show(View anchor)
        {
            IsShowing = true;
            WindowStack.Show(this, (anchor?.Context ?? ContentView?.Context)?.FindActivity());
        }
    }
}
