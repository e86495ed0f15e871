// Stand-in for MvvmCross's bindable adapter: one row per item of ItemsSource, inflated from the item template and bound to the item; follows collection changes (MvvmCross is not served here).
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private readonly ConditionalWeakTable<View, Row> _rows = new ConditionalWeakTable<View, Row>();
        private IEnumerable _itemsSource;

        /// <summary>
        /// With no binding context given, this stub makes a fresh one from the context's inflater,
        /// whereas MvvmCross takes the current binding context and throws when there is none.
        /// </summary>
        public MvxAdapter(Context context)
            : this(context, null)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext ?? new MvxAndroidBindingContext(LayoutInflater.From(context));
        }

        public Context Context { get; }

        public IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged oldCollection)
                {
                    oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                }

                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection)
                {
                    newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                }

                NotifyDataSetChanged();
            }
        }

        public virtual int ItemTemplateId { get; set; }

        // A list's new adapter takes over the items and template of the one it replaces, unless it has its own.
        internal static void TakeOver(IMvxAdapter replacement, IMvxAdapter replaced)
        {
            if (replaced == null || replacement == null)
            {
                return;
            }

            replacement.ItemsSource ??= replaced.ItemsSource;
            replacement.ItemTemplateId = replacement.ItemTemplateId == 0 ? replaced.ItemTemplateId : replacement.ItemTemplateId;
        }

        public override int Count => _itemsSource?.Count() ?? 0;

        public virtual object GetRawItem(int position)
        {
            return _itemsSource.ElementAt(position);
        }

        public int GetPosition(object item)
        {
            return _itemsSource?.GetPosition(item) ?? -1;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return new MvxJavaContainer<object>(GetRawItem(position));
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);
        }

        // A row of the template bound to the item (convertView again when it was made from the same template); without
        // a template, a text view showing the item.
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // Without a template this stub builds a new plain TextView on every call and ignores
            // convertView, whereas MvvmCross reuses convertView for its simple item view.
            if (templateId == 0)
            {
                return new TextView(Context) { Text = dataContext?.ToString() };
            }

            if (convertView != null && _rows.TryGetValue(convertView, out var reused) && reused.TemplateId == templateId)
            {
                reused.BindingContext.DataContext = dataContext;
                return convertView;
            }

            var row = new Row(templateId, new MvxAndroidBindingContext(BindingContext.LayoutInflater, dataContext));
            var view = row.BindingContext.BindingInflate(templateId, null);
            _rows.AddOrUpdate(view, row);
            return view;
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }

        private sealed class Row
        {
            public Row(int templateId, MvxAndroidBindingContext bindingContext)
            {
                TemplateId = templateId;
                BindingContext = bindingContext;
            }

            public int TemplateId { get; }

            public MvxAndroidBindingContext BindingContext { get; }
        }
    }
}
