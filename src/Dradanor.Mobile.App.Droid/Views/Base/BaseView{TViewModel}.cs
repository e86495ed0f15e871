/*
 * Gives BaseView subclasses a ViewModel typed as TViewModel, casting the inherited value on get
 * and storing it unchanged on set.
 */
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Droid.Views.Base
{
    public abstract class BaseView<TViewModel> : BaseView
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
