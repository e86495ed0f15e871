/*
 * Lets a view model expose a single parameterless callback action.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.ViewModel
{
    public interface ICallbackViewModel
    {
        void CallbackAction();
    }
}
