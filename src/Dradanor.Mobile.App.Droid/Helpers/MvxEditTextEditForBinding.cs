/*
 * Two-way MvvmCross target binding for an EditText's text. Values from the view model are written
 * in, and each finished edit is reported back.
 */
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class MvxEditTextEditForBinding : MvxTargetBinding<EditText, string>
    {
        public MvxEditTextEditForBinding(EditText target)
            : base(target)
        {
            target.AfterTextChanged += OnAfterTextChanged;
        }

        protected override void SetValueImpl(EditText target, string value)
        {
            // Skips unchanged text, since setting it would fire AfterTextChanged and send the same
            // value back.
            if (target.Text != value)
            {
                target.Text = value;
            }
        }

        private void OnAfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            FireValueChanged(Target.Text);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Unsubscribes on dispose, so the EditText no longer calls into this binding.
                Target.AfterTextChanged -= OnAfterTextChanged;
            }

            base.Dispose(isDisposing);
        }
    }
}
