// Stand-in for MvvmCross's command with a parameter (MvvmCross is not served here).
namespace MvvmCross.Commands
{
    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Never raised in this stub. MvvmCross's MvxCommand has RaiseCanExecuteChanged to raise
        /// it.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(ToParameter(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(ToParameter(parameter));
            }
        }

        private static T ToParameter(object parameter)
        {
            return parameter == null ? default : (T)parameter;
        }
    }
}
