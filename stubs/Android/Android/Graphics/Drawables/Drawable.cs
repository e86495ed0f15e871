// Stand-in for Android.Graphics.Drawables.Drawable: a blank placeholder that names its resource.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        internal string Name { get; set; }

        public override string ToString() => Name ?? GetType().Name;
    }
}
