// Stand-in for MvvmCross's "Click" target binding: a tap runs the bound command when it can execute (MvvmCross is not served here).
using System.Windows.Input;
using Android.Views;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxViewClickBinding : MvxTargetBinding<View, ICommand>
    {
        private ICommand _command;

        public MvxViewClickBinding(View target)
            : base(target)
        {
            target.Click += OnClick;
        }

        protected override void SetValueImpl(View target, ICommand value)
        {
            _command = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.Click -= OnClick;
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (_command?.CanExecute(null) == true)
            {
                _command.Execute(null);
            }
        }
    }
}
