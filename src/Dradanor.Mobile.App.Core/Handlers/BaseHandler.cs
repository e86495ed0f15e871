namespace Dradanor.Mobile.App.Core.Handlers
{
    /// <summary>
    /// Base handler
    /// implemented the Previous chain of repsondability where this handler can pass a request on
    /// https://refactoring.guru/design-patterns/chain-of-responsibility#pattern-en
    /// </summary>
    public abstract class BaseHandler<TResponse, TRequest> : IHandler<TResponse, TRequest>
    {
        private readonly IHandler<TResponse, TRequest> _successorHandler;

        /// <summary>
        /// The successor is called only for declined requests. End the chain with a DefaultHandler
        /// so a request nobody claims throws.
        /// </summary>
        protected BaseHandler(IHandler<TResponse, TRequest> successorHandler)
        {
            _successorHandler = successorHandler;
        }

        public TResponse Handle(TRequest request)
        {
            // Each request is handled by exactly one link: this one if it accepts, otherwise
            // whatever the successor chain decides.
            return CanHandleRequest(request) ? HandleRequest(request) : _successorHandler.Handle(request);
        }

        /// <summary>
        /// Is this the handler that can handle the request?
        /// </summary>
        /// <param name="request">The request</param>
        public abstract bool CanHandleRequest(TRequest request);
        protected abstract TResponse HandleRequest(TRequest request);
    }
}
