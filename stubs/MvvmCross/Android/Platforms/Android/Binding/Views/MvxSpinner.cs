// Stand-in for MvvmCross's bindable spinner: an MvxAdapter with the MvxItemTemplate layout, and the selected item of ItemsSource (MvvmCross is not served here).
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter)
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

        public object SelectedItem
        {
            get => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? Adapter.GetRawItem(SelectedItemPosition) : null;
            set
            {
                var position = Adapter.GetPosition(value);
                if (position >= 0)
                {
                    SetSelection(position);
                }
            }
        }
    }
}
