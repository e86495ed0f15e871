// Stand-in for MvvmCross's application interface (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();

        Task Startup();
    }
}
