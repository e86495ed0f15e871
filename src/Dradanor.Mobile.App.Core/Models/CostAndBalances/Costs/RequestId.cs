/*
 * Wraps a Guid so each request carries an identity that cannot be changed after construction.
 */
using System;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class RequestId
    {
        private readonly Guid value;

        /// <summary>
        /// Generates a new random Guid, so every argument created without an id gets a distinct
        /// one.
        /// </summary>
        public RequestId()
        {
            this.value = Guid.NewGuid();
        }

        public RequestId(Guid value)
        {
            this.value = value;
        }

        public Guid Value { get { return value; } }
    }
}
