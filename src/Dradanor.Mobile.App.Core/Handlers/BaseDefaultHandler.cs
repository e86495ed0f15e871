namespace Dradanor.Mobile.App.Core.Handlers
{
    /// <summary>
    /// Meant for the end of a chain, so it accepts every request.
    /// </summary>
    public abstract class BaseDefaultHandler<TRequest>
    {
        /// <summary>
        /// Message passed to ArgumentOutOfRangeException when nothing earlier handled the request.
        /// </summary>
        protected const string NoAvailableHandler = "No available handler.";

        /// <summary>
        /// Is this the handler that can handle the request?
        /// </summary>
        /// <param name="request">The request</param>
        public bool CanHandleRequest(TRequest request) => true;
    }
}
