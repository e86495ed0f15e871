// Stand-in for MvvmCross's asynchronous command interface (MvvmCross is not served here).
namespace MvvmCross.Commands
{
    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }
}
