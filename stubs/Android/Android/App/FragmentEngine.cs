// The stand-in's own fragment machinery, shared by Android.App and Support V4 fragments: the
// fragments of one activity, their transactions (add, replace, remove) and their lifecycle,
// which follows the activity's.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// What the engine needs of a fragment class (both fragment kinds implement it).
    /// </summary>
    internal interface IHostedFragment
    {
        FragmentRecord Record { get; }
        void PerformAttach(Activity activity);
        void PerformCreate(Bundle state);
        View PerformCreateView(LayoutInflater inflater, ViewGroup container, Bundle state);
        void PerformViewCreated(View view, Bundle state);
        void PerformActivityCreated(Bundle state);
        void PerformStart();
        void PerformResume();
        void PerformPause();
        void PerformStop();
        void PerformDestroyView();
        void PerformDestroy();
        void PerformDetach();
        void PerformActivityResult(int requestCode, Result resultCode, Intent data);
        void PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
    }

    /// <summary>
    /// A fragment's place in its activity.
    /// </summary>
    internal sealed class FragmentRecord
    {
        public FragmentEngine Engine;
        public Activity Activity;
        public int State;
        public int ContainerId;
        public string Tag;
        public View View;
        public bool Added;
        public bool Removing;
        public Bundle Arguments;
        public object TargetFragment;
        public int TargetRequestCode;
        public bool RetainInstance;
    }

    internal sealed class FragmentEngine
    {
        public const int Gone = 0;
        public const int Attached = 1;
        public const int Created = 2;
        public const int Started = 3;
        public const int Resumed = 4;

        readonly Activity activity;
        readonly List<IHostedFragment> added = new List<IHostedFragment>();
        readonly Dictionary<int, IHostedFragment> resultTargets = new Dictionary<int, IHostedFragment>();
        int state = Attached;

        public FragmentEngine(Activity activity)
        {
            this.activity = activity;
        }

        public Activity Activity
        {
            get { return activity; }
        }

        public IList<IHostedFragment> Added
        {
            get { return added; }
        }

        public enum OpKind
        {
            Add,
            Remove
        }

        public sealed class Op
        {
            public OpKind Kind;
            public IHostedFragment Fragment;
            public int ContainerId;
            public string Tag;
            public bool Replace;
        }

        public IHostedFragment FindByTag(string tag)
        {
            for (int i = added.Count - 1; i >= 0; i--)
            {
                // A null tag matches the last fragment added without a tag in this stub, whereas
                // Android's FragmentManager gives null for a null tag.
                if (added[i].Record.Tag == tag)
                    return added[i];
            }
            return null;
        }

        /// <summary>
        /// Runs a committed transaction's operations.
        /// </summary>
        public void Execute(List<Op> ops)
        {
            foreach (Op op in ops)
            {
                if (op.Kind == OpKind.Remove)
                {
                    RemoveFragment(op.Fragment);
                    continue;
                }
                if (op.Replace)
                {
                    foreach (IHostedFragment old in added.Where(f => f.Record.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                        RemoveFragment(old);
                }
                AddFragment(op.Fragment, op.ContainerId, op.Tag);
            }
            // The options menu is invalidated after every transaction in this stub, whereas
            // Android does so only when an added or removed fragment has an options menu.
            Host.InvalidateOptionsMenu(activity);
        }

        void AddFragment(IHostedFragment fragment, int containerId, string tag)
        {
            FragmentRecord record = fragment.Record;
            if (record.Added)
                return;
            record.Engine = this;
            record.ContainerId = containerId;
            record.Tag = tag;
            record.Added = true;
            record.Removing = false;
            added.Add(fragment);
            Move(fragment, state);
        }

        void RemoveFragment(IHostedFragment fragment)
        {
            FragmentRecord record = fragment.Record;
            if (!record.Added)
                return;
            record.Removing = true;
            Move(fragment, Gone);
            added.Remove(fragment);
            record.Added = false;
        }

        /// <summary>
        /// The activity finished OnCreate: fragments get their views.
        /// </summary>
        public void DispatchActivityCreated()
        {
            MoveTo(Created);
        }

        public void MoveTo(int newState)
        {
            state = newState;
            foreach (IHostedFragment fragment in added.ToArray())
                Move(fragment, newState);
        }

        /// <summary>
        /// Steps a fragment's lifecycle up or down to target.
        /// </summary>
        void Move(IHostedFragment fragment, int target)
        {
            FragmentRecord r = fragment.Record;
            if (r.State < Attached && target >= Attached)
            {
                r.Activity = activity;
                fragment.PerformAttach(activity);
                // Every lifecycle call in Move passes null saved state, so no fragment gets back
                // what it saved, unlike Android when it recreates an activity and its fragments.
                fragment.PerformCreate(null);
                r.State = Attached;
            }
            if (r.State < Created && target >= Created)
            {
                ViewGroup container = r.ContainerId == 0 ? null : activity.FindViewById(r.ContainerId) as ViewGroup;
                if (r.ContainerId != 0 && container == null)
                    throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + r.ContainerId.ToString("x") + " (" + Host.ResourceName(r.ContainerId) + ") for fragment " + fragment.GetType().Name);
                View view = fragment.PerformCreateView(LayoutInflater.From(activity), container, null);
                r.View = view;
                if (view != null)
                {
                    if (container != null)
                    {
                        ViewGroup parent = view.Parent as ViewGroup;
                        if (parent != null)
                            parent.RemoveView(view);
                        container.AddView(view);
                    }
                    fragment.PerformViewCreated(view, null);
                }
                fragment.PerformActivityCreated(null);
                r.State = Created;
            }
            if (r.State < Started && target >= Started)
            {
                fragment.PerformStart();
                r.State = Started;
            }
            if (r.State < Resumed && target >= Resumed)
            {
                fragment.PerformResume();
                r.State = Resumed;
            }
            if (r.State > Started && target <= Started)
            {
                fragment.PerformPause();
                r.State = Started;
            }
            if (r.State > Created && target <= Created)
            {
                fragment.PerformStop();
                r.State = Created;
            }
            if (r.State > Attached && target <= Attached)
            {
                fragment.PerformDestroyView();
                if (r.View != null)
                {
                    ViewGroup parent = r.View.Parent as ViewGroup;
                    if (parent != null)
                        parent.RemoveView(r.View);
                    r.View = null;
                }
                r.State = Attached;
            }
            if (r.State > Gone && target <= Gone)
            {
                fragment.PerformDestroy();
                fragment.PerformDetach();
                r.State = Gone;
            }
        }

        public void RegisterResultTarget(int requestCode, IHostedFragment fragment)
        {
            resultTargets[requestCode] = fragment;
        }

        public void DispatchActivityResult(int requestCode, Result resultCode, Intent data)
        {
            IHostedFragment fragment;
            if (resultTargets.TryGetValue(requestCode, out fragment))
            {
                resultTargets.Remove(requestCode);
                fragment.PerformActivityResult(requestCode, resultCode, data);
            }
        }
    }
}
