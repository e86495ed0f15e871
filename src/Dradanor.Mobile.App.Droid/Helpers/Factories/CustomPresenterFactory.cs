/*
 * Picks the fragment to show for a navigation section and builds it through the MvvmCross IoC
 * container, so its constructor dependencies are injected. A null result means nothing new is
 * shown. That happens when the current fragment already has the wanted type, when the section
 * needs a login that is absent, or when the section has no fragment here.
 */
using Android.Util;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using static Dradanor.Mobile.App.Core.ViewModels.BaseViewModel;
using Dradanor.Mobile.App.Droid.Views.Account;
using Dradanor.Mobile.App.Droid.Views.Base;
using Dradanor.Mobile.App.Droid.Views.Benefits;
using Dradanor.Mobile.App.Droid.Views.Claims;
using Dradanor.Mobile.App.Droid.Views.Costs;
using Dradanor.Mobile.App.Droid.Views.Forms;
using Dradanor.Mobile.App.Droid.Views.Home;
using Dradanor.Mobile.App.Droid.Views.IdCards;
using Dradanor.Mobile.App.Droid.Views.Providers;
using Dradanor.Mobile.App.Droid.Views.UrgentCare;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Helpers.Factories;
public class CustomPresenterFactory
{
    public static BaseFragment CreateView(Section section, AndroidX.Fragment.App.Fragment fragment)
    {
        BaseFragment fragmentDisplay = null;
        // Resolved on every call, even for sections that never check the login state.
        var appSession = Mvx.IoCProvider.Resolve<AppSession>();

        switch (section)
        {
            case Section.Home:
                fragmentDisplay = LoadFragment<HomeView>(fragment);
                break;
            case Section.Provider:
                fragmentDisplay = LoadFragment<ProviderSearchView>(fragment);
                break;
            case Section.UrgentCare:
                fragmentDisplay = LoadFragment<UrgentCareView>(fragment);
                break;
            case Section.IDCards:
                fragmentDisplay = LoadFragment<IdCardsView>(fragment);
                break;
            case Section.Claims:
                // Claims, costs, benefits and account views are built only when
                // AppSession.LoggedIn is true; otherwise the caller gets null.
                fragmentDisplay = appSession.LoggedIn ? LoadFragment<ClaimsView>(fragment) : null;
                break;
            case Section.CostsAndBalances:
                fragmentDisplay = appSession.LoggedIn ? LoadFragment<CostsAndBalancesView>(fragment) : null;
                break;
            case Section.Benefits:
                fragmentDisplay = appSession.LoggedIn ? LoadFragment<BenefitsView>(fragment) : null;
                break;
            case Section.Account:
                fragmentDisplay = appSession.LoggedIn ? LoadFragment<AccountView>(fragment) : null;
                break;
            case Section.Forms:
                fragmentDisplay = LoadFragment<FormsView>(fragment);
                break;
            // NeedHelp, like any section not listed in the switch, leaves the result null.
            case Section.NeedHelp:
                break;
        }

        return fragmentDisplay;
    }

    public static T LoadFragment<T>(AndroidX.Fragment.App.Fragment fragment) where T : BaseFragment
    {
        // Comparing against the current fragment avoids rebuilding a view of the same type. For
        // example, asking for HomeView while a HomeView is displayed returns null.
        if (fragment is not T)
        {
            return Mvx.IoCProvider.IoCConstruct<T>();
        }
        return null;
    }
}
