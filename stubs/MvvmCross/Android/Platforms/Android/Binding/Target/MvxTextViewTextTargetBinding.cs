// Stand-in for MvvmCross's "Text" target binding: a text view's text; an edit text's typing goes back to the source (MvvmCross is not served here).
using Android.Text;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxTextViewTextTargetBinding : MvxTargetBinding<TextView, string>
    {
        public MvxTextViewTextTargetBinding(TextView target)
            : base(target)
        {
            if (target is EditText)
            {
                target.TextChanged += OnTextChanged;
            }
        }

        protected override void SetValueImpl(TextView target, string value)
        {
            target.Text = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.TextChanged -= OnTextChanged;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            FireValueChanged(Target.Text);
        }
    }
}
