namespace Dradanor.Mobile.App.Core.Handlers;

public abstract class BaseHandler<TRequest> : IHandler<TRequest>
{
    private readonly IHandler<TRequest> _successorHandler;

    /// <summary>
    /// The successor is called only for declined requests, so the chain needs a terminating
    /// DefaultHandler.
    /// </summary>
    protected BaseHandler(IHandler<TRequest> successorHandler)
    {
        _successorHandler = successorHandler;
    }

    public void Handle(TRequest request)
    {
        // Return early so an accepted request never reaches the successor as well.
        if (CanHandleRequest(request))
        {
            HandleRequest(request);
            return;
        }

        _successorHandler.Handle(request);
    }

    protected abstract void HandleRequest(TRequest request);

    /// <summary>
    /// Is this the handler that can handle the request?
    /// </summary>
    /// <param name="request">The request</param>
    public abstract bool CanHandleRequest(TRequest request);
}
