/*
 * Chain link that hands its own work to another handler. When a subclass's CanHandleRequest
 * accepts a request, the separate completion handler answers it; otherwise the successor from
 * BaseHandler receives it.
 */
namespace Dradanor.Mobile.App.Core.Handlers
{
    /// <summary>
    /// Base completion handler
    /// https://refactoring.guru/design-patterns/chain-of-responsibility#pattern-en
    /// </summary>
    public abstract class BaseCompletionHandler<TResponse, TRequest> : BaseHandler<TResponse, TRequest>
    {
        private readonly IHandler<TResponse, TRequest> _completionHandler;

        protected BaseCompletionHandler(IHandler<TResponse, TRequest> successorHandler, IHandler<TResponse, TRequest> completionHandler) 
            : base(successorHandler)
        {
            _completionHandler = completionHandler;
        }

        /// <summary>
        /// The completion handler's response is returned unchanged.
        /// </summary>
        protected override TResponse HandleRequest(TRequest request)
        {
            return _completionHandler.Handle(request);
        }
    }
}
