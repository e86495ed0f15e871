/*
 * Chain end for void handlers: Handle always throws ArgumentOutOfRangeException unless a subclass
 * overrides it.
 */
using System;

namespace Dradanor.Mobile.App.Core.Handlers;

public class DefaultHandler<TRequest> : BaseDefaultHandler<TRequest>, IHandler<TRequest>
{
    public virtual void Handle(TRequest request)
    {
        throw new ArgumentOutOfRangeException(nameof(request), NoAvailableHandler);
    }
}
