/*
 * Base for prompts about device services. It resolves GeneralPresenter from the MvvmCross
 * container to supply display text. It also creates one empty AlertDialog per instance; subclasses
 * fill it before calling Show. IsShowing follows Show and Hide.
 */
using Android.App;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class BaseServiceDialog
    {
        protected readonly Activity Context;
        protected readonly AlertDialog Dialog;
        protected readonly GeneralPresenter GeneralPresenter;

        public bool IsShowing;

        public BaseServiceDialog(Activity context)
        {
            Context = context;
            GeneralPresenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();
            // The same dialog instance is reused every time Show is called.
            Dialog = new AlertDialog.Builder(Context).Create();
            IsShowing = false;
        }

        public void Hide()
        {
            Dialog.Hide();
            IsShowing = false;
        }

        public void Show()
        {
            Dialog.Show();
            IsShowing = true;
        }
    }
}
