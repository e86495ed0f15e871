/*
 * Presenter contract that adds a way for the main view to show a deferred section.
 */
using Dradanor.Mobile.App.Droid.Views.Main;
using MvvmCross.Platforms.Android.Presenters;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public interface ICustomPresenter : IMvxAndroidViewPresenter
    {
        void ShowPendingSection(MainView mainView);
    }
}
