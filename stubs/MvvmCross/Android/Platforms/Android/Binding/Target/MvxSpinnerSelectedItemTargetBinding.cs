// Stand-in for MvvmCross's "SelectedItem" target binding of spinners, both ways: the source sets the selection, and only a selection
// other than the source's item (the user's pick) goes back to the source (MvvmCross is not served here).
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxSpinnerSelectedItemTargetBinding : MvxTargetBinding<MvxSpinner, object>
    {
        private object _currentValue;

        public MvxSpinnerSelectedItemTargetBinding(MvxSpinner target)
            : base(target)
        {
            target.ItemSelected += OnItemSelected;
        }

        protected override void SetValueImpl(MvxSpinner target, object value)
        {
            _currentValue = value;
            target.SelectedItem = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.ItemSelected -= OnItemSelected;
        }

        private void OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var item = Target.Adapter.GetRawItem(e.Position);
            if (Equals(item, _currentValue) || !Target.IsUserSelection(e.Position))
            {
                return;
            }

            _currentValue = item;
            FireValueChanged(item);
        }
    }
}
