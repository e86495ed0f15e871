/*
 * Describes one service's availability, with a header and body message.
 */
namespace Dradanor.Mobile.App.Core.Models.ServiceAvailability;

public class Service
{
    public ServiceType ServiceType { get; set; }

    public bool Available { get; set; }

    public string MessageHeader { get; set; }

    public string MessageBody { get; set; }

    /// <summary>
    /// Returns true only for Benefits, Claims, CostsBalances, IdCard, ProtectedBenefitsSearch and
    /// ProtectedBenefitsSummary. Every other ServiceType gives false.
    /// </summary>
    public bool IsProtected()
    {
        return ServiceType is ServiceType.Benefits
            or ServiceType.Claims
            or ServiceType.CostsBalances
            or ServiceType.IdCard
            or ServiceType.ProtectedBenefitsSearch
            or ServiceType.ProtectedBenefitsSummary;
    }
}
