// Stand-in for Android.Views.Animations.AnimationUtils.
using Android.Content;
using AndroidHost;

namespace Android.Views.Animations
{
    /// <summary>
    /// Gives an animation that holds only the resource's name, where Android loads and parses the
    /// animation's XML.
    /// </summary>
    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            return new Animation(ResourceMap.NameOf(id) ?? throw new Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}"));
        }
    }
}
