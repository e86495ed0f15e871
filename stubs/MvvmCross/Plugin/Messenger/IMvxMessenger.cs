// Stand-in for MvvmCross's messenger interface (MvvmCross is not served here).
namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Declares only part of MvvmCross's interface; SubscribeOnThreadPoolThread, for one, is absent
    /// here.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak)
            where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak)
            where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId)
            where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message)
            where TMessage : MvxMessage;
    }
}
