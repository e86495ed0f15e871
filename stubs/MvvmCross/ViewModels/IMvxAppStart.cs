// Stand-in for MvvmCross's app start interface (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        /// <summary>
        /// StartAsync takes no hint here, unlike MvvmCross, which accepts an optional one.
        /// </summary>
        Task StartAsync();
    }
}
