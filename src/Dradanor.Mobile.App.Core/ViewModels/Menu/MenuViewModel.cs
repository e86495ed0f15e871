/*
 * Menu entry view models. Each holds an id, a title and a section, and raises change notification
 * so the values can be bound; the Link, Login and Logout subclasses add nothing but their type.
 * UserMenuViewModel also resolves the AppSession from the IoC container and builds the signed-in
 * member's display name and contract text from it.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.Menu
{
    public class MenuViewModel : MvxViewModel
    {
        private int _id;
        private string _title;
        private BaseViewModel.Section _section;

        public MenuViewModel()
        {
        }

        public MenuViewModel(BaseViewModel.Section section, string textKey)
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Localization.IMvxTextProvider>();
            Section = section;
            // Title stores the text key exactly as passed; nothing here replaces it with localized
            // text.
            Title = textKey;
        }

        public int Id
        {
            get => _id;
            set { _id = value; RaisePropertyChanged(() => Id); }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public BaseViewModel.Section Section
        {
            get => _section;
            set { _section = value; RaisePropertyChanged(() => Section); }
        }
    }

    public class LinkMenuViewModel : MenuViewModel
    {
        public LinkMenuViewModel()
        {
        }

        public LinkMenuViewModel(BaseViewModel.Section section, string textKey) : base(section, textKey)
        {
        }
    }

    public class LoginMenuViewModel : MenuViewModel
    {
        public LoginMenuViewModel()
        {
        }

        public LoginMenuViewModel(BaseViewModel.Section section, string textKey) : base(section, textKey)
        {
        }
    }

    public class LogoutMenuViewModel : MenuViewModel
    {
        public LogoutMenuViewModel()
        {
        }

        public LogoutMenuViewModel(BaseViewModel.Section section, string textKey) : base(section, textKey)
        {
        }
    }

    public class UserMenuViewModel : MenuViewModel
    {
        #region Fields

        private readonly AppSession _app;

        #endregion

        #region Constructors

        public UserMenuViewModel()
        {
            _app = Mvx.IoCProvider.Resolve<AppSession>();
        }

        public UserMenuViewModel(BaseViewModel.Section section, string textKey)
            : base(section, textKey)
        {
            _app = Mvx.IoCProvider.Resolve<AppSession>();
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get
            {
                // A session with no active member, or whose member has no active coverage, shows
                // "Inactive Account". Otherwise this shows the summary's display name, or
                // "Unknown" when that name is null or empty.
                if (_app.ActiveMember == null || !_app.ActiveMember.HasActiveCoverage)
                {
                    return "Inactive Account";
                }

                if (!string.IsNullOrEmpty(_app.MemberSummary.DisplayName))
                {
                    return _app.MemberSummary.DisplayName;
                }

                return "Unknown";
            }
        }

        /// <summary>
        /// Reads MemberSummary without a null check, so this property and the ones built on it need
        /// a member summary in the session. For example, prefix "AB" and identifier "123" give
        /// "AB123".
        /// </summary>
        public string Contract => _app.MemberSummary.ContractPrefix + _app.MemberSummary.ContractIdentifier;

        public string MedicalNetworkName => _app.MemberSummary.MedicalNetworkName;

        public string ContractInformation
        {
            get
            {
                // With a network name the text is, for example, "Net // AB123"; without one it is
                // "Member ID: AB123".
                if (!string.IsNullOrEmpty(MedicalNetworkName))
                {
                    return MedicalNetworkName + " // " + Contract;
                }
                return ("Member ID: " + Contract);
            }
        }
        #endregion
    }
}
