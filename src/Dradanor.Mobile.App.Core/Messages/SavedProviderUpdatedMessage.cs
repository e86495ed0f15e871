/*
 * Broadcasts the ProviderModel passed in as UpdatedProvider, which cannot be reassigned after
 * construction.
 */
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages
{
    public class SavedProviderUpdatedMessage : MvxMessage
    {
        public ProviderModel UpdatedProvider { get; private set; }

        public SavedProviderUpdatedMessage(object sender, ProviderModel updatedProvider) : base(sender)
        {
            UpdatedProvider = updatedProvider;
        }
    }
}
