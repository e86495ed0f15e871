// Stand-in for MvvmCross's fragment: its binding context inflates with the inflater the fragment is given, bound to its view model, which it tells of the lifecycle (MvvmCross is not served here).
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public class MvxFragment : Fragment, IMvxFragmentView, IMvxBindingContextOwner
    {
        private IMvxViewModel _viewModel;

        public virtual IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                if (BindingContext != null)
                {
                    BindingContext.DataContext = value;
                }
            }
        }

        public IMvxBindingContext BindingContext { get; set; }

        // Without a view model given, one of the type paired with this fragment is made.
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel ??= Mvx.IoCProvider.Resolve<IMvxAndroidViewsContainer>().Load(null, GetType());
            ViewModel?.ViewCreated();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (BindingContext is IMvxAndroidBindingContext androidContext)
            {
                androidContext.LayoutInflater = inflater;
            }
            else
            {
                BindingContext = new MvxAndroidBindingContext(inflater, ViewModel);
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext?.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy();
        }
    }
}
