// Stand-in for MvvmCross's messenger subscription token: keeps a weak subscription's handler alive; disposing it unsubscribes (MvvmCross is not served here).
namespace MvvmCross.Plugin.Messenger
{
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _unsubscribe;
        private readonly Delegate _deliveryAction;

        internal MvxSubscriptionToken(Guid id, Action unsubscribe, Delegate deliveryAction)
        {
            Id = id;
            _unsubscribe = unsubscribe;
            _deliveryAction = deliveryAction;
        }

        internal Guid Id { get; }

        public void Dispose()
        {
            _unsubscribe();
        }
    }
}
