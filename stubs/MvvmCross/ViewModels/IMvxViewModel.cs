// Stand-in for MvvmCross's view-model interface: the lifecycle the navigation and the views drive (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        Task Initialize();

        void ViewCreated();

        void ViewAppearing();

        void ViewAppeared();

        void ViewDisappearing();

        void ViewDisappeared();

        /// <summary>
        /// ViewDestroy takes no viewFinishing flag here, unlike MvvmCross.
        /// </summary>
        void ViewDestroy();
    }
}
