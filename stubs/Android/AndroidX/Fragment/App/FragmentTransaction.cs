// Stand-in for AndroidX.Fragment.App.FragmentTransaction: operations run when the UI thread next runs after Commit.
namespace AndroidX.Fragment.App
{
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        internal enum Op
        {
            Add,
            Replace,
            Remove
        }

        internal List<(Op Kind, int ContainerId, Fragment Fragment, string Tag)> Operations { get; } = new List<(Op, int, Fragment, string)>();

        internal bool AddedToBackStack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => With(Op.Add, containerViewId, fragment, tag);

        public FragmentTransaction Add(Fragment fragment, string tag) => With(Op.Add, 0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => With(Op.Replace, containerViewId, fragment, tag);

        public FragmentTransaction Remove(Fragment fragment) => With(Op.Remove, fragment.Id, fragment, null);

        /// <summary>
        /// The name is dropped here; AndroidX keeps it on the back stack entry.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name)
        {
            AddedToBackStack = true;
            return this;
        }

        /// <summary>
        /// Ignored here; AndroidX plays these animations when the transaction runs.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public int Commit()
        {
            MarkCommitted();
            _manager.Enqueue(this);
            // Always 0 here; AndroidX returns the back stack entry's identifier, or a negative
            // number when not added to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            MarkCommitted();
            _manager.ExecuteNow(this);
        }

        private FragmentTransaction With(Op kind, int containerId, Fragment fragment, string tag)
        {
            Operations.Add((kind, containerId, fragment, tag));
            return this;
        }

        private void MarkCommitted()
        {
            if (_committed)
            {
                throw new InvalidOperationException("commit already called");
            }

            _committed = true;
        }
    }
}
