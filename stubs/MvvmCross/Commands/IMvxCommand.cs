// Stand-in for MvvmCross's command interface (MvvmCross is not served here).
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
    }
}
