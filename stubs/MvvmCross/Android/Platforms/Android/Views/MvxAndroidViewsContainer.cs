// Stand-in for MvvmCross's Android views container: pairs view models with views and hands a navigated view model to the activity started for it (MvvmCross is not served here).
using System.Reflection;
using Android.App;
using Android.Content;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxAndroidViewsContainer : IMvxAndroidViewsContainer
    {
        private const string ViewModelRequestExtra = "MvxViewModelRequest";

        private readonly Dictionary<Type, Type> _viewTypes = new Dictionary<Type, Type>();
        private readonly Dictionary<string, IMvxViewModel> _pending = new Dictionary<string, IMvxViewModel>();

        public void Add(Type viewModelType, Type viewType)
        {
            _viewTypes[viewModelType] = viewType;
        }

        public Type GetViewType(Type viewModelType)
        {
            return _viewTypes.TryGetValue(viewModelType, out var viewType) ? viewType : null;
        }

        // By the pairs added, else by the type of the view's own ViewModel property.
        public Type GetViewModelType(Type viewType)
        {
            return _viewTypes.FirstOrDefault(p => p.Value == viewType).Key ?? DeclaredViewModelType(viewType);
        }

        public Intent GetIntentFor(Type viewType, IMvxViewModel viewModel)
        {
            var intent = new Intent(Application.Context, viewType);
            if (viewModel != null)
            {
                var id = Guid.NewGuid().ToString("N");
                lock (_pending)
                {
                    _pending[id] = viewModel;
                }

                intent.PutExtra(ViewModelRequestExtra, id);
            }

            return intent;
        }

        // The view model handed over with the intent, else a new one of the view's view model type, built by the container and initialized.
        public IMvxViewModel Load(Intent intent, Type viewType)
        {
            var id = intent?.GetStringExtra(ViewModelRequestExtra);
            lock (_pending)
            {
                if (id != null && _pending.Remove(id, out var handedOver))
                {
                    return handedOver;
                }
            }

            var viewModelType = GetViewModelType(viewType);
            if (viewModelType == null)
            {
                return null;
            }

            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            _ = InitializeAsync(viewModel);
            return viewModel;
        }

        private static Type DeclaredViewModelType(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.PropertyType.IsClass && !property.PropertyType.IsAbstract && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType))
                {
                    return property.PropertyType;
                }
            }

            return null;
        }

        private static async Task InitializeAsync(IMvxViewModel viewModel)
        {
            try
            {
                await viewModel.Initialize();
            }
            catch (Exception e)
            {
                MvxLogHost.Default?.LogError(e, "Initializing {ViewModel} failed.", viewModel.GetType().Name);
            }
        }
    }
}
