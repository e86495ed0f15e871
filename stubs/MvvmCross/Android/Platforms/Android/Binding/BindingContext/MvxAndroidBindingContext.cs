// Stand-in for MvvmCross's Android binding context: inflates with a copy of its inflater whose factory collects the MvxBind attributes, then binds them (MvvmCross is not served here).
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(LayoutInflater layoutInflater, object dataContext = null)
            : base(dataContext)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; set; }

        // Attaches the layout to viewGroup when one is given, as LayoutInflater.Inflate does.
        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            var inflater = LayoutInflater.CloneInContext(LayoutInflater.Context);
            var factory = new MvxBindingLayoutInflaterFactory(inflater);
            inflater.Factory2 = factory;
            var view = inflater.Inflate(resourceId, viewGroup);
            foreach (var (target, bind) in factory.Bindings)
            {
                foreach (var description in MvxBindingDescription.Parse(bind))
                {
                    AddBinding(target, description);
                }
            }

            return view;
        }
    }
}
