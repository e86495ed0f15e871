// Stand-in for MvvmCross's command (MvvmCross is not served here).
namespace MvvmCross.Commands
{
    public class MvxCommand : MvxCommand<object>
    {
        public MvxCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute())
        {
        }
    }
}
