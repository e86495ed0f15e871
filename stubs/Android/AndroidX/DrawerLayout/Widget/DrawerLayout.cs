// Stand-in for AndroidX.DrawerLayout.Widget.DrawerLayout: the first child is the content; children with a layout_gravity are drawers,
// shown instead of the content while open.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>
    /// Holds at most one open drawer, unlike AndroidX, where drawers on both sides can be open at
    /// once.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        private View _open;

        public DrawerLayout(Context context)
            : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal bool IsAnyDrawerOpen => _open != null;

        internal override IEnumerable<View> ScreenChildren => _open != null
            ? new[] { _open }
            : base.ScreenChildren.Where(v => v.LayoutGravity == null);

        public void OpenDrawer(int gravity) => _open = Drawer(gravity) ?? throw new ArgumentException($"No drawer view found with gravity {gravity}");

        /// <summary>
        /// A gravity with no drawer is silently ignored here, while AndroidX throws for it.
        /// </summary>
        public void CloseDrawer(int gravity)
        {
            if (_open != null && _open == Drawer(gravity))
            {
                _open = null;
            }
        }

        public void CloseDrawers() => _open = null;

        public bool IsDrawerOpen(int gravity) => _open != null && _open == Drawer(gravity);

        private View Drawer(int gravity)
        {
            var start = gravity == Core.View.GravityCompat.Start || gravity == 3;
            var names = start ? new[] { "start", "left" } : new[] { "end", "right" };
            return base.ScreenChildren.FirstOrDefault(v => v.LayoutGravity?.Split('|').Any(names.Contains) == true);
        }
    }
}
