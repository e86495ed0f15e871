// Stand-in for a drawable loaded from the app's resources (blank: only its name is kept).
namespace Android.Graphics.Drawables
{
    internal sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(string name)
        {
            Name = name;
        }
    }
}
