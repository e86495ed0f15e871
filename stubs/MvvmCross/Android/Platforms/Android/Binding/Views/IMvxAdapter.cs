// Stand-in for MvvmCross's bindable adapter interface (MvvmCross is not served here).
using System.Collections;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        object GetRawItem(int position);

        int GetPosition(object item);
    }
}
