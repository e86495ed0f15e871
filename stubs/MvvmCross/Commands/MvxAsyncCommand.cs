// Stand-in for MvvmCross's asynchronous command (MvvmCross is not served here).
namespace MvvmCross.Commands
{
    public class MvxAsyncCommand : MvxAsyncCommand<object>
    {
        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute())
        {
        }
    }
}
