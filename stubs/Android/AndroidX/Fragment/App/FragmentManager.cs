// Stand-in for AndroidX.Fragment.App.FragmentManager: the fragments added to an activity (or to a parent fragment), their
// transactions (run on the UI thread after commit, as Android does) and the back stack.
using Android.Views;
using AndroidHost;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// Runs committed transactions in order from a pending queue and moves each fragment to the
    /// host's state. Each back-stack transaction is kept as the lists it added and removed, so a
    /// pop can reverse it. Unlike AndroidX, where fragments on the back stack stay active and can
    /// still be found, here they leave the added list. As a result, FindFragmentById and
    /// FindFragmentByTag return null for them.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly Fragment _parent;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<(List<Fragment> Added, List<Fragment> Removed)> _backStack = new List<(List<Fragment>, List<Fragment>)>();
        private readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        private int _hostState;
        private bool _executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            _parent = parent;
        }

        public int BackStackEntryCount => _backStack.Count;

        public IList<Fragment> Fragments => _added.ToList();

        internal FragmentActivity Activity => _parent?.Activity ?? _activity;

        internal Fragment Parent => _parent;

        // A child manager's fragments go no further than their parent (and only to Created until it has a view).
        internal int HostState => _parent == null ? _hostState : _parent.View == null ? Math.Min(_parent.State, Fragment.Created) : _parent.State;

        internal IEnumerable<Fragment> MenuFragments => _added.ToList().SelectMany(f => f.MenuFragments);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : _added.LastOrDefault(f => f.Tag == tag);

        public void PopBackStack() => UiLoop.Instance.Post(() => PopBackStackImmediate());

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (_backStack.Count == 0)
            {
                return false;
            }

            var (added, removed) = _backStack[^1];
            _backStack.RemoveAt(_backStack.Count - 1);
            foreach (var fragment in Enumerable.Reverse(added))
            {
                Detach(fragment, false);
            }

            foreach (var fragment in removed)
            {
                Attach(fragment, fragment.Id, fragment.Tag);
            }

            return true;
        }

        public bool ExecutePendingTransactions()
        {
            if (_executing || HostState < Fragment.Created || _pending.Count == 0)
            {
                return false;
            }

            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var transaction = _pending[0];
                    _pending.RemoveAt(0);
                    Execute(transaction);
                }
            }
            finally
            {
                _executing = false;
            }

            return true;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            _pending.Add(transaction);
            UiLoop.Instance.Post(() => ExecutePendingTransactions());
        }

        /// <summary>
        /// Unlike AndroidX's commitNow, which runs only its own transaction, this also runs every
        /// transaction committed before it. While the manager is already executing, the transaction
        /// just stays queued, where AndroidX throws.
        /// </summary>
        internal void ExecuteNow(FragmentTransaction transaction)
        {
            _pending.Add(transaction);
            ExecutePendingTransactions();
        }

        internal void SetHostState(int state)
        {
            _hostState = state;
            MoveAll(null);
        }

        internal void MoveAll(int? target)
        {
            if (target == null)
            {
                ExecutePendingTransactions();
            }

            foreach (var fragment in _added.ToList())
            {
                fragment.MoveTo(target ?? HostState);
            }
        }

        internal Android.Views.ViewGroup FindContainer(int id, Fragment fragment)
        {
            var container = (_parent == null ? Activity.FindViewById(id) : _parent.View?.FindViewById(id)) as Android.Views.ViewGroup;
            return container ?? throw new InvalidOperationException(
                $"No view found for id 0x{id:x} ({AndroidHost.ResourceMap.NameOf(id) ?? "unknown"}) for fragment {fragment.GetType().Name}");
        }

        internal View AddFromLayout(Fragment fragment, int id, string tag, Android.Views.ViewGroup container, LayoutInflater inflater)
        {
            fragment.Manager = this;
            fragment.Id = id;
            fragment.Tag = tag;
            fragment.FromLayout = true;
            _added.Add(fragment);
            var view = fragment.CreateFromLayout(container, inflater.ForFragments(fragment.ChildFragmentManager));
            if (HostState > fragment.State)
            {
                fragment.MoveTo(HostState);
            }

            return view;
        }

        // The fragments kept across a recreate of the activity; retained ones will not be destroyed.
        internal List<Fragment> Save()
        {
            foreach (var fragment in _added.Where(f => f.RetainInstance))
            {
                fragment.Retaining = true;
            }

            return _added.Where(f => !f.FromLayout).ToList();
        }

        // As Android does after a recreate: the retained fragments come back as they are, the others as new instances of their type.
        internal void Restore(List<Fragment> fragments)
        {
            foreach (var fragment in fragments)
            {
                // Only the id and tag carry over to the new instance built by the parameterless
                // constructor; AndroidX also restores a recreated fragment's arguments and saved
                // state.
                Attach(fragment.RetainInstance ? fragment : (Fragment)Activator.CreateInstance(fragment.GetType()), fragment.Id, fragment.Tag);
            }
        }

        internal View AddPage(Fragment fragment, Android.Views.ViewGroup pager)
        {
            if (!_added.Contains(fragment))
            {
                fragment.Container = pager;
                Attach(fragment, pager.Id, null);
            }

            return fragment.View;
        }

        private void Execute(FragmentTransaction transaction)
        {
            var added = new List<Fragment>();
            var removed = new List<Fragment>();
            foreach (var (kind, containerId, fragment, tag) in transaction.Operations)
            {
                if (kind != FragmentTransaction.Op.Add)
                {
                    var leaving = kind == FragmentTransaction.Op.Remove ? new List<Fragment> { fragment } : _added.Where(f => f.Id == containerId && f != fragment).ToList();
                    foreach (var old in leaving.Where(_added.Contains))
                    {
                        Detach(old, transaction.AddedToBackStack);
                        removed.Add(old);
                    }
                }

                if (kind != FragmentTransaction.Op.Remove)
                {
                    Attach(fragment, containerId, tag);
                    added.Add(fragment);
                }
            }

            if (transaction.AddedToBackStack)
            {
                _backStack.Add((added, removed));
            }
        }

        private void Attach(Fragment fragment, int containerId, string tag)
        {
            if (_added.Contains(fragment))
            {
                throw new InvalidOperationException($"Fragment already added: {fragment.GetType().Name}");
            }

            fragment.Manager = this;
            fragment.Id = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            _added.Add(fragment);
            fragment.MoveTo(HostState);
            InvalidateMenuOf(fragment);
        }

        private void Detach(Fragment fragment, bool keep)
        {
            InvalidateMenuOf(fragment);
            _added.Remove(fragment);
            fragment.MoveTo(keep ? Fragment.Created : Fragment.Initializing);
            if (!keep)
            {
                fragment.Manager = null;
            }
        }

        // As Android does, adding or removing a fragment with an options menu rebuilds the activity's options menu.
        private void InvalidateMenuOf(Fragment fragment)
        {
            if (fragment.MenuFragments.Any())
            {
                Activity?.InvalidateOptionsMenu();
            }
        }
    }
}
