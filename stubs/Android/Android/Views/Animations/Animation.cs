// Stand-in for Android.Views.Animations.Animation (named after its resource; nothing moves on the text screen).
namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        internal Animation(string name)
        {
            Name = name;
        }

        internal string Name { get; }
    }
}
