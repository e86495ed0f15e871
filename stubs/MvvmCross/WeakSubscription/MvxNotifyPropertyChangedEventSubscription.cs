// Stand-in for MvvmCross's weak PropertyChanged subscription: the source does not keep the handler's owner alive; disposing it unsubscribes (MvvmCross is not served here).
using System.ComponentModel;
using System.Reflection;

namespace MvvmCross.WeakSubscription
{
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        /// <summary>
        /// Held strongly here. MvvmCross's weak subscriptions keep only a weak reference to the
        /// source as well.
        /// </summary>
        private readonly INotifyPropertyChanged _source;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            _source = source;
            _target = eventHandler.Target == null ? null : new WeakReference(eventHandler.Target);
            _method = eventHandler.Method;
            _source.PropertyChanged += OnPropertyChanged;
        }

        public void Dispose()
        {
            _source.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var target = _target?.Target;
            if (_target != null && target == null)
            {
                Dispose();
                return;
            }

            _method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new[] { sender, e }, null);
        }
    }
}
