// Stand-in for MvvmCross's bindable list view: an MvxAdapter with the MvxItemTemplate layout; a new adapter takes over the items and template of the old one (MvvmCross is not served here).
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Unlike MvvmCross's MvxListView, this one has no ItemClick command property. Row taps reach a
    /// command only through the ItemClick target binding.
    /// </summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            adapter.ItemTemplateId = attrs?.GetAttributeResourceValue(null, "MvxItemTemplate", 0) ?? 0;
            Adapter = adapter;
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                MvxAdapter.TakeOver(value, Adapter);
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }
    }
}
