// Stand-in for MvvmCross's "Checked" target binding: a check box's or switch's state, both ways (MvvmCross is not served here).
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxCompoundButtonCheckedTargetBinding : MvxTargetBinding<CompoundButton, bool>
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target)
            : base(target)
        {
            target.CheckedChange += OnCheckedChange;
        }

        protected override void SetValueImpl(CompoundButton target, bool value)
        {
            target.Checked = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.CheckedChange -= OnCheckedChange;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            FireValueChanged(e.IsChecked);
        }
    }
}
