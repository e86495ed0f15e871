/*
 * Exposes the session's complete member list and keeps the selected member in AppSession, which is
 * shared state rather than a field of this view model. Setting CompleteMember stores it, raises
 * PropertyChanged, then publishes a CompleteMemberMessage through the MvvmCross messenger so
 * subscribers elsewhere can react.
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
    using System.Collections.Generic;

    public class CompleteMemberCollectionViewModel : BaseViewModel
    {
        #region Constructor

        public CompleteMemberCollectionViewModel(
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
        /// These getters read AppSession.MemberSummary on every access, so they need MemberSummary
        /// to be set, and they raise no change notifications of their own.
        /// </summary>
        public int CompleteMemberCount => AppSession.MemberSummary.CompleteMemberList.Count;

        public string NameAndDateOfBirth => AppSession.MemberSummary.NameAndDateOfBirth;

        public List<CompleteMemberSummary> CompleteMemberList => AppSession.MemberSummary.CompleteMemberList;

        public CompleteMemberSummary CompleteMember
        {
            get => AppSession.CompleteMember;
            set
            {
                AppSession.CompleteMember = value;
                RaisePropertyChanged(() => CompleteMember);

                // The messenger is resolved from the IoC container on each set, and the message
                // names this view model as sender. It is published even when the same member is
                // assigned again, because there is no equality check.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new CompleteMemberMessage(this));
            }
        }

        #endregion Properties
    }
}
