using System;

namespace Dradanor.Mobile.App.Core.Handlers
{
    /// <summary>
    /// Default handler
    /// This is the final fallback if we don't find a handler in the chain
    /// </summary>
    public class DefaultHandler<TResponse, TRequest> : BaseDefaultHandler<TRequest>,
        IHandler<TResponse, TRequest>
    {
        /// <summary>
        /// Virtual so a subclass can supply a fallback result instead of throwing.
        /// </summary>
        public virtual TResponse Handle(TRequest request)
        {
            throw new ArgumentOutOfRangeException(nameof(request), NoAvailableHandler);
        }
    }
}
