// Stand-in for Android.Content.DialogClickEventArgs: which dialog button was clicked.
namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
