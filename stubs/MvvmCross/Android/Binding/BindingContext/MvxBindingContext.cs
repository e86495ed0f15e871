// Stand-in for MvvmCross's binding context: a new data context rebinds every binding to it (MvvmCross is not served here).
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxFullBinding> _bindings = new List<MvxFullBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToList())
                {
                    binding.DataContext = value;
                }
            }
        }

        public void AddBinding(object target, MvxBindingDescription description)
        {
            var binding = new MvxFullBinding(target, description);
            _bindings.Add(binding);
            binding.DataContext = _dataContext;
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings)
            {
                binding.Dispose();
            }

            _bindings.Clear();
        }
    }
}
