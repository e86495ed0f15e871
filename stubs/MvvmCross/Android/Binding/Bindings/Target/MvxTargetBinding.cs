// Stand-in for MvvmCross's typed target binding base: values arrive converted to TValue; subclasses raise FireValueChanged for two-way targets and unsubscribe in Dispose(bool) (MvvmCross is not served here).
namespace MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxTargetBinding<TTarget, TValue> : IMvxTargetBinding
        where TTarget : class
    {
        protected MvxTargetBinding(TTarget target)
        {
            Target = target;
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public virtual Type TargetType => typeof(TValue);

        protected TTarget Target { get; }

        public void SetValue(object value)
        {
            SetValueImpl(Target, (TValue)MvxCoercion.To(value, typeof(TValue)));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void SetValueImpl(TTarget target, TValue value);

        protected void FireValueChanged(TValue value)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(value));
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }
}
