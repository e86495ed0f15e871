/*
 * Builds a new view model of type T through the MvvmCross IoC container, which supplies its
 * constructor dependencies.
 */
using Dradanor.Mobile.App.Core.Interfaces.Factories;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.Factories
{
    public class ViewModelFactory : IViewModelFactory
    {
        public T Create<T>() where T : MvxViewModel
        {
            return Mvx.IoCProvider.IoCConstruct<T>();
        }
    }
}
