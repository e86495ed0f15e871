/*
 * Exposes the count of active members and keeps the selected active member in AppSession, which is
 * shared state rather than a field here. Setting ActiveMember stores it, raises PropertyChanged,
 * then publishes an ActiveMemberMessage through the MvvmCross messenger.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.Controls
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;
    using Dradanor.Mobile.App.Core.Interfaces;
    using Dradanor.Mobile.App.Core.Interfaces.Utils;
    using Dradanor.Mobile.App.Core.Messages;
    using Dradanor.Mobile.App.Core.Models.Member;
    using MvvmCross;
    using MvvmCross.Navigation;
    using MvvmCross.Plugin.Messenger;

    public class MemberCollectionViewModel : BaseViewModel
    {
        #region Constructor

        public MemberCollectionViewModel(
            IAggregateService aggregateService,
            AppSession appSession,
            IMvxNavigationService navigationService,
            IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Reads AppSession.MemberSummary on every access, so MemberSummary must be set before this
        /// is bound.
        /// </summary>
        public int ActiveMemberCount => AppSession.MemberSummary.ActiveMemberList.Count;

        public string NameAndDateOfBirth => AppSession.MemberSummary.NameAndDateOfBirth;

        public ActiveMemberSummary ActiveMember
        {
            get => AppSession.ActiveMember;
            set
            {
                AppSession.ActiveMember = value;
                RaisePropertyChanged(() => ActiveMember);

                // Published on every set, including a repeat of the same member, with this view
                // model as sender; the messenger is resolved from the IoC container each time.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new ActiveMemberMessage(this));
            }
        }

        #endregion Properties
    }
}
