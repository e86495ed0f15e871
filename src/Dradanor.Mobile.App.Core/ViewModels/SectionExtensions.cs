/*
 * Maps a view-model section to the service type used for service-availability checks.
 */
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;

namespace Dradanor.Mobile.App.Core.ViewModels
{
    public static class SectionExtensions
    {
        public static ServiceType ToServiceType(this BaseViewModel.Section section)
        {
            switch (section)
            {
                // Two sections share the Provider type and two share Benefits, so the mapping
                // cannot be reversed to one section.
                case BaseViewModel.Section.FindDoctor:
                case BaseViewModel.Section.FindAProvider:
                    return ServiceType.Provider;
                case BaseViewModel.Section.Benefits:
                case BaseViewModel.Section.MyBenefits:
                    return ServiceType.Benefits;
                // The benefits search and summary sections map to their own protected types, not
                // to Benefits.
                case BaseViewModel.Section.BenefitsSearch:
                    return ServiceType.ProtectedBenefitsSearch;
                case BaseViewModel.Section.BenefitsSummary:
                    return ServiceType.ProtectedBenefitsSummary;
                case BaseViewModel.Section.Claims:
                    return ServiceType.Claims;
                case BaseViewModel.Section.Costs:
                    return ServiceType.CostsBalances;
                case BaseViewModel.Section.UrgentCare:
                    return ServiceType.UrgentCare;
                case BaseViewModel.Section.IdCard:
                    return ServiceType.IdCard;
                case BaseViewModel.Section.Forms:
                    return ServiceType.Forms;
                case BaseViewModel.Section.ContactUs:
                    return ServiceType.ContactUs;
                case BaseViewModel.Section.Help:
                    return ServiceType.Help;
                case BaseViewModel.Section.SymptomChecker:
                    return ServiceType.SymptomChecker;
                case BaseViewModel.Section.Login:
                    return ServiceType.LogIn;
                // Any section without a case here, such as Section.Unknown, gets
                // ServiceType.Unknown. A new section needs its own case or it lands in this
                // branch.
                default:
                    return ServiceType.Unknown;
            }
        }
    }
}
