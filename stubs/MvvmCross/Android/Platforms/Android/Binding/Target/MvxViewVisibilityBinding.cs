// Stand-in for MvvmCross's "Visibility" and "Visible" target bindings: a view state, an MvxVisibility or a bool (false is gone) (MvvmCross is not served here).
using Android.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.UI;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxViewVisibilityBinding : MvxTargetBinding<View, object>
    {
        public MvxViewVisibilityBinding(View target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(ViewStates);

        protected override void SetValueImpl(View target, object value)
        {
            target.Visibility = value switch
            {
                ViewStates state => state,
                MvxVisibility visibility => visibility == MvxVisibility.Visible ? ViewStates.Visible : ViewStates.Gone,
                bool visible => visible ? ViewStates.Visible : ViewStates.Gone,
                _ => ViewStates.Gone
            };
        }
    }
}
