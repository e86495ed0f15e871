// Stand-in for AndroidX.Fragment.App.DialogFragment: a fragment showing a dialog while started; closing the dialog removes the fragment.
namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
        public Android.App.Dialog Dialog { get; private set; }

        public virtual Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new Android.App.Dialog(Activity);

        public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public void Dismiss()
        {
            if (IsAdded)
            {
                ParentFragmentManager.BeginTransaction().Remove(this).Commit();
            }
        }

        internal override void OnStateReached(int state)
        {
            if (state == ViewCreated && Dialog == null)
            {
                // The saved state given here is always null, whereas Android passes the saved
                // bundle when it recreates a dialog fragment.
                Dialog = OnCreateDialog(null);
                Dialog.Dismissed += Dismiss;
            }
            else if (state == Started)
            {
                Dialog?.Show();
            }
        }

        internal override void OnStateLeaving(int state)
        {
            if (state == Started)
            {
                Dialog?.Hide();
            }
            else if (state == ViewCreated && Dialog != null)
            {
                var dialog = Dialog;
                Dialog = null;
                dialog.Dismissed -= Dismiss;
                dialog.Dismiss();
            }
        }
    }
}
