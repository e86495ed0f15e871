using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.Interfaces.Factories
{
    /// <summary>
    /// T must be an MvvmCross MvxViewModel, so any other class fails to compile at the call site.
    /// </summary>
    public interface IViewModelFactory
    {
        /// <summary>
        /// Creates a new instance of the type specified by user.
        /// </summary>
        T Create<T>() where T : MvxViewModel;
    }
}
