// Stand-in for MvvmCross's source property chain: reads and writes "A.B.C" of a data context and follows PropertyChanged on every step, watching the new object when a step changes (MvvmCross is not served here).
using System.ComponentModel;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding.Bindings
{
    internal sealed class MvxSourcePath : IDisposable
    {
        private readonly string[] _names;
        private readonly Step[] _steps;
        private readonly Action _changed;
        private object _dataContext;

        public MvxSourcePath(string path, Action changed)
        {
            // Only dots split the path here, so an indexer step such as Items[0] stays one name
            // that no property matches. MvvmCross's source parser reads indexers as steps of their
            // own.
            _names = string.IsNullOrWhiteSpace(path) || path.Trim() == "." ? Array.Empty<string>() : path.Split('.').Select(n => n.Trim()).ToArray();
            _steps = _names.Select((_, i) => new Step(this, i)).ToArray();
            _changed = changed;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                Watch(0, value);
            }
        }

        // The value at the end of the path, or null when a step on the way is null or lacks the property.
        public object GetValue()
        {
            var value = _dataContext;
            foreach (var name in _names)
            {
                value = value == null ? null : MvxPropertyLookup.Find(value.GetType(), name)?.GetValue(value);
            }

            return value;
        }

        public bool TrySetValue(object value)
        {
            if (_names.Length == 0)
            {
                return false;
            }

            var owner = _dataContext;
            foreach (var name in _names.Take(_names.Length - 1))
            {
                owner = owner == null ? null : MvxPropertyLookup.Find(owner.GetType(), name)?.GetValue(owner);
            }

            var property = owner == null ? null : MvxPropertyLookup.Find(owner.GetType(), _names[^1]);
            if (property?.CanWrite != true)
            {
                return false;
            }

            property.SetValue(owner, MvxCoercion.To(value, property.PropertyType));
            return true;
        }

        public void Dispose()
        {
            foreach (var step in _steps)
            {
                step.Watch(null);
            }
        }

        private void Watch(int from, object source)
        {
            for (var i = from; i < _steps.Length; i++)
            {
                _steps[i].Watch(source);
                if (source == null)
                {
                    continue;
                }

                var property = MvxPropertyLookup.Find(source.GetType(), _names[i]);
                if (property == null)
                {
                    MvxLogHost.Default?.LogWarning("Binding: {Type} has no property {Property}.", source.GetType().Name, _names[i]);
                }

                source = property?.GetValue(source);
            }
        }

        private void OnStepChanged(int index)
        {
            if (index + 1 < _steps.Length)
            {
                var source = _steps[index].Source;
                Watch(index + 1, MvxPropertyLookup.Find(source.GetType(), _names[index])?.GetValue(source));
            }

            _changed();
        }

        private sealed class Step
        {
            private readonly MvxSourcePath _owner;
            private readonly int _index;
            private IDisposable _subscription;

            public Step(MvxSourcePath owner, int index)
            {
                _owner = owner;
                _index = index;
            }

            public object Source { get; private set; }

            public void Watch(object source)
            {
                _subscription?.Dispose();
                _subscription = null;
                Source = source;
                if (source is INotifyPropertyChanged notifying)
                {
                    _subscription = notifying.WeakSubscribe(OnPropertyChanged);
                }
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _owner._names[_index])
                {
                    _owner.OnStepChanged(_index);
                }
            }
        }
    }
}
