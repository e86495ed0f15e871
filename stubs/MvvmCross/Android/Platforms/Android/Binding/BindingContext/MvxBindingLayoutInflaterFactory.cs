// Stand-in for MvvmCross's binding layout inflater factory: creates each view (MvvmCross views by their short names too) and keeps its MvxBind attribute (MvvmCross is not served here).
using Android.Content;
using Android.Util;
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    internal sealed class MvxBindingLayoutInflaterFactory : LayoutInflater.IFactory2
    {
        private readonly LayoutInflater _inflater;
        private readonly MvxAndroidViewTypeResolver _viewTypes = Mvx.IoCProvider.Resolve<MvxAndroidViewTypeResolver>();

        public MvxBindingLayoutInflaterFactory(LayoutInflater inflater)
        {
            _inflater = inflater;
        }

        public List<(View View, string Bind)> Bindings { get; } = new List<(View, string)>();

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var view = _inflater.CreateView(parent, _viewTypes.Resolve(name), context, attrs);
            var bind = attrs.GetAttributeValue(null, "MvxBind");
            if (!string.IsNullOrWhiteSpace(bind))
            {
                Bindings.Add((view, bind));
            }

            return view;
        }
    }
}
