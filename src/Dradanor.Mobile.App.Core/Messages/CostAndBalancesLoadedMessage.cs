/*
 * Announces the cost display models loaded for one benefit type and can also carry an exception
 * alongside them.
 */
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class CostAndBalancesLoadedMessage : MvxMessage
{
    public BenefitType Type { get; private set; }
    public List<CostDisplayModel> Costs { get; private set; }
    public System.Exception exception { get; private set; }

    /// <summary>
    /// Leaves exception null. The cost argument can be left out, which leaves Costs null.
    /// </summary>
    public CostAndBalancesLoadedMessage(object sender, BenefitType type, List<CostDisplayModel> cost = null) : base(sender)
    {
        Type = type;
        Costs = cost;
    }
    /// <summary>
    /// The only constructor that sets exception, and Costs can still hold a list next to it.
    /// </summary>
    public CostAndBalancesLoadedMessage(object sender, BenefitType type, List<CostDisplayModel> cost, System.Exception ex) : base(sender)
    {
        Type = type;
        Costs = cost;
        exception = ex;
    }
}
