// Stand-in for Android.Text.ISpanned.
namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }
}
