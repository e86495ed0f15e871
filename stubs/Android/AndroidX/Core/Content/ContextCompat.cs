// Stand-in for AndroidX.Core.Content.ContextCompat: colours and drawables from the app's resources; the device's user has granted the app's permissions.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using AndroidHost;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.ColorValue(id);

        public static ColorStateList GetColorStateList(Context context, int id) => new ColorStateList(context.Resources.ColorValue(id));

        /// <summary>
        /// Always Granted, unlike Android, which returns Denied for a permission the user has not
        /// granted.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;

        public static Drawable GetDrawable(Context context, int id)
        {
            return new ResourceDrawable(ResourceMap.NameOf(id) ?? throw new Resources.NotFoundException($"Resource ID #0x{id:x}"));
        }
    }
}
