// Stand-in for MvvmCross's property-change notification base (MvvmCross is not served here).
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            return RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        public virtual Task RaisePropertyChanged(string whichProperty = "")
        {
            // Raised on the calling thread in this stub. MvvmCross can marshal the notification to
            // the main thread first.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
            return Task.CompletedTask;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
