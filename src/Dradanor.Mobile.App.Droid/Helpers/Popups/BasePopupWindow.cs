/*
 * Base for popups shown over an activity. A subclass inflates its layout and passes it to
 * SetupWindow, which creates a focusable PopupWindow of the given size and shows it centred on the
 * container. Hide dismisses that window and clears it. IsShowing is set by subclasses when they
 * show and is reset by Hide.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class BasePopupWindow
    {
        protected readonly Activity Context;
        protected readonly BaseFragment FragmentContext;
        /// <summary>
        /// Holds the window currently on screen, or null when none is shown.
        /// </summary>
        protected PopupWindow Pw;

        protected bool IsShowing { get; set; }

        public BasePopupWindow(Activity context)
        {
            Context = context;
            IsShowing = false;
        }

        /// <summary>
        /// This constructor does not set IsShowing, so it keeps its default false.
        /// </summary>
        public BasePopupWindow(Activity context, BaseFragment fragmentContext)
        {
            Context = context;
            FragmentContext = fragmentContext;
        }

        protected void SetupWindow(View window, Point size, View container)
        {
            // The final true makes the popup focusable, so it takes input away from the views
            // underneath.
            Pw = new PopupWindow(window, size.X, size.Y, true);
            Pw.ShowAtLocation(container, GravityFlags.Center, 0, 0);
        }

        public void Hide()
        {
            // The null check lets Hide be called again after the popup has already closed.
            if (Pw != null)
            {
                Pw.Dismiss();
                Pw = null;
                IsShowing = false;
            }
        }
    }
}
