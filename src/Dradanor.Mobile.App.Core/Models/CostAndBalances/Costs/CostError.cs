/*
 * A cost entry that carries the exception raised while its cost was being produced.
 */
using System;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class CostError : Cost
    {
        public Exception Exception { get; set; }
    }
}
