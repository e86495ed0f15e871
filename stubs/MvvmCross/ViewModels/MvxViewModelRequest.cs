// Stand-in for MvvmCross's view-model request: what the navigation hands to the presenter (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxViewModel viewModelInstance, IDictionary<string, string> presentationValues)
        {
            ViewModelType = viewModelType;
            ViewModelInstance = viewModelInstance;
            PresentationValues = presentationValues;
        }

        public Type ViewModelType { get; }

        public IMvxViewModel ViewModelInstance { get; }

        public IDictionary<string, string> PresentationValues { get; }
    }
}
