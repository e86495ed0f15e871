// Stand-in for MvvmCross's messenger: delivers each message to the live subscriptions of its type; the app has one thread here, so main-thread delivery is synchronous (MvvmCross is not served here).
namespace MvvmCross.Plugin.Messenger
{
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Func<Delegate>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Func<Delegate>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak)
            where TMessage : MvxMessage
        {
            Func<Delegate> getAction;
            if (reference == MvxReference.Strong)
            {
                getAction = () => deliveryAction;
            }
            else
            {
                var weakAction = new WeakReference<Delegate>(deliveryAction);
                getAction = () => weakAction.TryGetTarget(out var action) ? action : null;
            }

            var id = Guid.NewGuid();
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                {
                    ofType = new Dictionary<Guid, Func<Delegate>>();
                    _subscriptions[typeof(TMessage)] = ofType;
                }

                ofType[id] = getAction;
            }

            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), deliveryAction);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak)
            where TMessage : MvxMessage
        {
            return Subscribe(deliveryAction, reference);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId)
            where TMessage : MvxMessage
        {
            Remove(typeof(TMessage), mvxSubscriptionId.Id);
        }

        public void Publish<TMessage>(TMessage message)
            where TMessage : MvxMessage
        {
            List<KeyValuePair<Guid, Func<Delegate>>> current;
            lock (_subscriptions)
            {
                current = _subscriptions.TryGetValue(typeof(TMessage), out var ofType) ? ofType.ToList() : new List<KeyValuePair<Guid, Func<Delegate>>>();
            }

            foreach (var subscription in current)
            {
                if (subscription.Value() is Action<TMessage> action)
                {
                    action(message);
                }
                else
                {
                    Remove(typeof(TMessage), subscription.Key);
                }
            }
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_subscriptions)
            {
                if (_subscriptions.TryGetValue(messageType, out var ofType))
                {
                    ofType.Remove(id);
                }
            }
        }
    }
}
