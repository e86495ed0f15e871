/*
 * Handler shapes with and without a result; when there is a result, its type comes first.
 */
namespace Dradanor.Mobile.App.Core.Handlers
{
    public interface IHandler<TRequest>
    {
        void Handle(TRequest request);
    }

    public interface IHandler<TResponse, TRequest>
    {
        TResponse Handle(TRequest request);
    }
}
