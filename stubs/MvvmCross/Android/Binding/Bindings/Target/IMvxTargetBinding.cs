// Stand-in for MvvmCross's target binding interface: sets one property of a view and, for two-way targets, tells when the user changed it (MvvmCross is not served here).
namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        void SetValue(object value);
    }
}
