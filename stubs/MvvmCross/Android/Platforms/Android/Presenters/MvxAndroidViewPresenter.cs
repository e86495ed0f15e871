// Stand-in for MvvmCross's Android view presenter: starts an activity view by intent with its view model, or puts a fragment view in its host activity's container; closing finishes the activity or removes the fragment (MvvmCross is not served here).
using System.Reflection;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters
{
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        public MvxAndroidViewPresenter(IEnumerable<Assembly> viewAssemblies)
        {
            ViewAssemblies = viewAssemblies.ToList();
        }

        protected IReadOnlyList<Assembly> ViewAssemblies { get; }

        // The MvvmCross activity created or resumed last and not yet destroyed.
        protected Activity CurrentActivity => MvxActivityTracker.Current;

        protected IMvxAndroidViewsContainer ViewsContainer => Mvx.IoCProvider.Resolve<IMvxAndroidViewsContainer>();

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType) ?? throw new MvxException($"No view is paired with {request.ViewModelType.Name}.");
            if (typeof(Activity).IsAssignableFrom(viewType))
            {
                OnUiThread(() => ShowActivity(viewType, request.ViewModelInstance));
            }
            else if (typeof(Fragment).IsAssignableFrom(viewType))
            {
                OnUiThread(() => ShowFragment(viewType, request.ViewModelInstance));
            }
            else
            {
                // Only activity and fragment views are shown here. MvvmCross's presenter also
                // shows dialog fragments marked with MvxDialogFragmentPresentationAttribute.
                throw new MvxException($"{viewType.Name} is neither an activity nor a fragment.");
            }

            return Task.FromResult(true);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            foreach (var activity in MvxActivityTracker.Activities.Reverse())
            {
                if (activity is IMvxAndroidView view && view.ViewModel == viewModel)
                {
                    OnUiThread(activity.Finish);
                    return Task.FromResult(true);
                }

                var fragment = (activity as FragmentActivity)?.SupportFragmentManager.Fragments.LastOrDefault(f => (f as IMvxFragmentView)?.ViewModel == viewModel);
                if (fragment != null)
                {
                    OnUiThread(() => CloseFragment(fragment));
                    return Task.FromResult(true);
                }
            }

            return Task.FromResult(false);
        }

        // The view paired in the views container, else a view of the view assemblies whose own ViewModel property has this type.
        protected virtual Type GetViewType(Type viewModelType)
        {
            var container = ViewsContainer;
            return container.GetViewType(viewModelType)
                ?? ViewAssemblies.SelectMany(a => a.CreatableTypes())
                    .FirstOrDefault(t => (typeof(Activity).IsAssignableFrom(t) || typeof(Fragment).IsAssignableFrom(t)) && container.GetViewModelType(t) == viewModelType);
        }

        // A null view model: the activity makes a new one of its paired type.
        protected virtual void ShowActivity(Type viewType, IMvxViewModel viewModel)
        {
            var intent = ViewsContainer.GetIntentFor(viewType, viewModel);
            if (CurrentActivity is Activity current)
            {
                current.StartActivity(intent);
                return;
            }

            Application.Context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
        }

        // In the current activity when it is the host, else once a newly started host activity is created.
        protected virtual void ShowFragment(Type viewType, IMvxViewModel viewModel)
        {
            var attribute = viewType.GetCustomAttribute<MvxFragmentPresentationAttribute>()
                ?? throw new MvxException($"{viewType.Name} has no [MvxFragmentPresentation].");
            var fragment = (Fragment)Mvx.IoCProvider.IoCConstruct(viewType);
            if (fragment is IMvxFragmentView view)
            {
                view.ViewModel = viewModel;
            }

            var hostType = GetHostActivityType(attribute);
            var current = CurrentActivity;
            if (hostType == null || (hostType.IsInstanceOfType(current) && !current.IsFinishing))
            {
                ShowFragmentIn((FragmentActivity)(current ?? throw new MvxException($"No activity to host {viewType.Name}.")), fragment, attribute);
                return;
            }

            MvxActivityTracker.WhenCreated(hostType, host => ShowFragmentIn((FragmentActivity)host, fragment, attribute));
            ShowActivity(hostType, null);
        }

        protected virtual void ShowFragmentIn(FragmentActivity host, Fragment fragment, MvxFragmentPresentationAttribute attribute)
        {
            var tag = fragment.GetType().Name;
            var transaction = host.SupportFragmentManager.BeginTransaction().Replace(attribute.FragmentContentId, fragment, tag);
            if (attribute.AddToBackStack)
            {
                transaction.AddToBackStack(tag);
            }

            transaction.Commit();
        }

        // Pops the back stack when the fragment is its last change, else removes the fragment.
        protected virtual void CloseFragment(Fragment fragment)
        {
            var manager = fragment.ParentFragmentManager;
            if (manager.BackStackEntryCount > 0 && manager.Fragments.LastOrDefault() == fragment)
            {
                manager.PopBackStack();
                return;
            }

            manager.BeginTransaction().Remove(fragment).Commit();
        }

        // The attribute names the host by its activity type or by its view model type (null: the current activity).
        private Type GetHostActivityType(MvxFragmentPresentationAttribute attribute)
        {
            var host = attribute.ActivityHostViewModelType;
            return host == null || typeof(Activity).IsAssignableFrom(host) ? host : GetViewType(host);
        }

        private void OnUiThread(Action action)
        {
            if (CurrentActivity is Activity activity)
            {
                activity.RunOnUiThread(action);
                return;
            }

            action();
        }
    }
}
