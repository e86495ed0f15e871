// Stand-in for MvvmCross's bindable spinner: an MvxAdapter with the MvxItemTemplate layout, and the selected item of ItemsSource;
// it tells a selection made through SetSelection (the user's) from one it took itself or was given (MvvmCross is not served here).
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxSpinner : Spinner
    {
        private int _picked = -1;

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
            set
            {
                _picked = -1;
                Adapter.ItemsSource = value;
            }
        }

        public object SelectedItem
        {
            get => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? Adapter.GetRawItem(SelectedItemPosition) : null;
            set
            {
                _picked = -1;
                var position = Adapter.GetPosition(value);
                if (position >= 0)
                {
                    base.SetSelection(position);
                }
            }
        }

        public override void SetSelection(int position)
        {
            base.SetSelection(position);
            _picked = position;
        }

        internal bool IsUserSelection(int position) => position == _picked;
    }
}
