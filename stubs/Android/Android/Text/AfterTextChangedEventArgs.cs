// Stand-in for Android.Text.AfterTextChangedEventArgs.
namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}
