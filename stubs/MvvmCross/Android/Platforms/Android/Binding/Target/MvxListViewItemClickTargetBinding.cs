// Stand-in for MvvmCross's "ItemClick" target binding: a tapped row runs the bound command with the row's item (MvvmCross is not served here).
using System.Windows.Input;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    internal sealed class MvxListViewItemClickTargetBinding : MvxTargetBinding<MvxListView, ICommand>
    {
        private ICommand _command;

        public MvxListViewItemClickTargetBinding(MvxListView target)
            : base(target)
        {
            target.ItemClick += OnItemClick;
        }

        protected override void SetValueImpl(MvxListView target, ICommand value)
        {
            _command = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            Target.ItemClick -= OnItemClick;
        }

        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var item = Target.Adapter.GetRawItem(e.Position);
            if (_command?.CanExecute(item) == true)
            {
                _command.Execute(item);
            }
        }
    }
}
