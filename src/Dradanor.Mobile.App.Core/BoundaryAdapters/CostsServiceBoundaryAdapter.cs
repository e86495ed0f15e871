/*
 * Fetches a member's cost data with one proxy call and spreads that single response across
 * separate mappers to fill the costs and balances model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces.Proxies;
using Dradanor.Mobile.App.Core.Mappers;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.BoundaryAdapters
{
    public class CostsServiceBoundaryAdapter : ICostsServiceBoundaryAdapter
    {
        private readonly ICostsProxy _costsProxy;
        private readonly IMapper<IList<CoinsuranceModel>, CostResponse> _coinsuranceMapper;
        private readonly IMapper<IList<CopayModel>, CostResponse> _copayMapper;
        private readonly IMapper<IList<DeductibleModel>, CostResponse, BenefitType> _deductibleMapper;
        private readonly IMapper<IList<OutOfPocketModel>, CostResponse> _outOfPocketMapper;
        private readonly IMapper<HealthReimbursementArrangementModel, CostResponse> _healthReimbursementArrangementMapper;

        /// <summary>
        /// All collaborators are injected, and none are checked for null here.
        /// </summary>
        public CostsServiceBoundaryAdapter(ICostsProxy costsProxy,
                                           IMapper<IList<CoinsuranceModel>, CostResponse> coinsuranceMapper,
                                           IMapper<IList<CopayModel>, CostResponse> copayMapper,
                                           IMapper<IList<DeductibleModel>, CostResponse, BenefitType> deductibleMapper,
                                           IMapper<IList<OutOfPocketModel>, CostResponse> outOfPocketMapper,
                                           IMapper<HealthReimbursementArrangementModel, CostResponse> healthReimbursementArrangementMapper)
        {
            _costsProxy = costsProxy;
            _coinsuranceMapper = coinsuranceMapper;
            _copayMapper = copayMapper;
            _deductibleMapper = deductibleMapper;
            _outOfPocketMapper = outOfPocketMapper;
            _healthReimbursementArrangementMapper = healthReimbursementArrangementMapper;
        }

        /// <summary>
        /// The request's Contract and MdmKey become the proxy's ContractId and CimKey, and a failed
        /// proxy call throws before any mapper runs. The same response feeds every mapper in turn,
        /// and the deductible mapper runs twice: once for medical and once for dental. A mapper
        /// that returns null leaves its list null, not empty; any other result is copied into a new
        /// List. The reimbursement arrangement is assigned as returned.
        /// </summary>
        public async Task<CostAndBalancesModel> GetCostsAsync(CostAndBalancesRequestModel requestModel)
        {
            var response = await _costsProxy.GetCostsAsync(new CostsArgument
            {
                ContractId = requestModel.Contract,
                CimKey = requestModel.MdmKey
            });

            return new CostAndBalancesModel
            {
                Coinsurances = _coinsuranceMapper.Map(response)?.ToList(),
                Copays = _copayMapper.Map(response)?.ToList(),
                MedicalDeductibles = _deductibleMapper.Map(response, BenefitType.Medical)?.ToList(),
                DentalDeductibles = _deductibleMapper.Map(response, BenefitType.Dental)?.ToList(),
                OutOfPockets = _outOfPocketMapper.Map(response)?.ToList(),
                HealthReimbursementArrangement = _healthReimbursementArrangementMapper.Map(response)
            };
        }
    }
}
