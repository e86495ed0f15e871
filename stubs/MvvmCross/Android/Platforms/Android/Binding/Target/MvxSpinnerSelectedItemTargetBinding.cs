// Stand-in for MvvmCross's "SelectedItem" target binding of spinners, both ways (MvvmCross is not served here).
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxSpinnerSelectedItemTargetBinding : MvxTargetBinding<MvxSpinner, object>
    {
        public MvxSpinnerSelectedItemTargetBinding(MvxSpinner target)
            : base(target)
        {
            target.ItemSelected += OnItemSelected;
        }

        protected override void SetValueImpl(MvxSpinner target, object value)
        {
            target.SelectedItem = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.ItemSelected -= OnItemSelected;
        }

        private void OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            FireValueChanged(Target.Adapter.GetRawItem(e.Position));
        }
    }
}
