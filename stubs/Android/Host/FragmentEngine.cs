// Stands in for the fragment state machine inside Android's fragment managers (android.app and support.v4): it moves fragments through their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Host
{
    /// <summary>Lifecycle states, in order.</summary>
    internal enum FragmentState
    {
        Initializing = 0,
        Created = 1,
        ActivityCreated = 2,
        Started = 3,
        Resumed = 4
    }

    /// <summary>What the engine calls on a fragment; both fragment classes implement it.</summary>
    internal interface IHostedFragment
    {
        string Tag { get; set; }

        View View { get; }

        void PerformAttach(Context context, FragmentEngine manager);

        void PerformCreate();

        View PerformCreateView(LayoutInflater inflater, ViewGroup container);

        void PerformActivityCreated();

        void PerformStart();

        void PerformResume();

        void PerformPause();

        void PerformStop();

        void PerformDestroyView();

        void PerformDestroy();

        void PerformDetach();
    }

    /// <summary>
    /// The fragments of one manager and the state they are in. Commits run later on the UI thread,
    /// as on Android; each fragment follows its host (activity or parent fragment) up to the host's state.
    /// </summary>
    internal sealed class FragmentEngine
    {
        private readonly List<Record> _records = new List<Record>();
        private readonly Func<Context> _context;
        private readonly Func<View> _rootView;

        internal FragmentEngine(Func<Context> context, Func<View> rootView)
        {
            _context = context;
            _rootView = rootView;
        }

        /// <summary>The state of the host; fragments are moved up to it.</summary>
        internal FragmentState HostState { get; private set; }

        internal bool IsDestroyed { get; private set; }

        internal IEnumerable<IHostedFragment> Fragments => _records.Select(r => r.Fragment);

        internal IHostedFragment FindByTag(string tag) => _records.FirstOrDefault(r => r.Fragment.Tag == tag)?.Fragment;

        internal bool Contains(IHostedFragment fragment) => _records.Any(r => r.Fragment == fragment);

        /// <summary>Adds now; containerId 0 means no view container (a dialog).</summary>
        internal void AddNow(IHostedFragment fragment, int containerId, ViewGroup container, string tag)
        {
            if (IsDestroyed)
                throw new Java.Lang.IllegalStateException("Activity has been destroyed");
            if (Contains(fragment))
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            if (tag != null)
                fragment.Tag = tag;
            var record = new Record { Fragment = fragment, ContainerId = containerId, Container = container };
            _records.Add(record);
            MoveTo(record, HostState);
        }

        /// <summary>
        /// Removal here always tears the fragment down to Initializing and drops its record. On
        /// Android, a fragment removed in a transaction that was added to the back stack is only
        /// stopped and loses its view, staying in the Created state.
        /// </summary>
        internal void RemoveNow(IHostedFragment fragment)
        {
            var record = _records.FirstOrDefault(r => r.Fragment == fragment);
            if (record == null)
                return;
            MoveTo(record, FragmentState.Initializing);
            _records.Remove(record);
        }

        /// <summary>Runs the transaction on the UI thread after the current work (FragmentTransaction.Commit).</summary>
        internal static void Commit(Action transaction) => MainThread.Post(transaction);

        /// <summary>The host reached a new state: every fragment follows.</summary>
        internal void Dispatch(FragmentState state)
        {
            HostState = state;
            foreach (var record in _records.ToList())
                MoveTo(record, state);
        }

        /// <summary>The host is destroyed: every fragment is torn down.</summary>
        internal void DispatchDestroy()
        {
            Dispatch(FragmentState.Initializing);
            _records.Clear();
            IsDestroyed = true;
        }

        private void MoveTo(Record record, FragmentState target)
        {
            var fragment = record.Fragment;
            while (record.State < target)
            {
                switch (record.State)
                {
                    case FragmentState.Initializing:
                        fragment.PerformAttach(_context(), this);
                        fragment.PerformCreate();
                        record.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        var container = record.Container;
                        if (container == null && record.ContainerId != 0)
                        {
                            container = _rootView()?.FindViewById(record.ContainerId) as ViewGroup;
                            if (container == null)
                                throw new ArgumentException("No view found for id 0x" + record.ContainerId.ToString("x")
                                    + " (" + ResourceTable.NameOf("id", record.ContainerId) + ") for fragment " + fragment);
                        }
                        var view = fragment.PerformCreateView(LayoutInflater.From(_context()), container);
                        if (view != null && container != null)
                        {
                            if (view.Parent is ViewGroup parent)
                                parent.RemoveView(view);
                            container.AddView(view);
                        }
                        record.Container = container;
                        fragment.PerformActivityCreated();
                        record.State = FragmentState.ActivityCreated;
                        break;
                    case FragmentState.ActivityCreated:
                        fragment.PerformStart();
                        record.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        fragment.PerformResume();
                        record.State = FragmentState.Resumed;
                        break;
                }
            }
            while (record.State > target)
            {
                switch (record.State)
                {
                    case FragmentState.Resumed:
                        fragment.PerformPause();
                        record.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        fragment.PerformStop();
                        record.State = FragmentState.ActivityCreated;
                        break;
                    case FragmentState.ActivityCreated:
                        var view = fragment.View;
                        fragment.PerformDestroyView();
                        if (view?.Parent is ViewGroup parent)
                            parent.RemoveView(view);
                        record.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        fragment.PerformDestroy();
                        fragment.PerformDetach();
                        record.State = FragmentState.Initializing;
                        break;
                }
            }
        }

        private sealed class Record
        {
            internal IHostedFragment Fragment;
            internal int ContainerId;
            internal ViewGroup Container;
            internal FragmentState State;
        }
    }
}
