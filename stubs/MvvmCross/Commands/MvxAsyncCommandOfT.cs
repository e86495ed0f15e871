// Stand-in for MvvmCross's asynchronous command with a parameter: one execution at a time (MvvmCross is not served here).
namespace MvvmCross.Commands
{
    public class MvxAsyncCommand<T> : IMvxAsyncCommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private bool _isRunning;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !_isRunning && (_canExecute == null || _canExecute(ToParameter(parameter)));
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            _isRunning = true;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                await _execute(ToParameter(parameter));
            }
            finally
            {
                _isRunning = false;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private static T ToParameter(object parameter)
        {
            return parameter == null ? default : (T)parameter;
        }
    }
}
