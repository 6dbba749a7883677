// The stand-in's own host side: the one UI thread. Work for it (RunOnUiThread from other
// threads, Handler.Post, await continuations through its SynchronizationContext, activity and
// fragment transitions) goes into one queue that the device pumps until idle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.App
{
    public static partial class Host
    {
        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static readonly List<KeyValuePair<long, Action>> delayed = new List<KeyValuePair<long, Action>>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly UiSynchronizationContext context = new UiSynchronizationContext();
        static Thread uiThread;
        static int pendingOperations;
        static long lastActivity;

        /// <summary>How long the queue must stay empty, with no background work seen, to count as idle.</summary>
        public static int QuietMilliseconds = 250;

        /// <summary>The longest one Pump call runs.</summary>
        public static int PumpLimitMilliseconds = 15000;

        /// <summary>True on the UI thread.</summary>
        public static bool IsUiThread
        {
            get { return Thread.CurrentThread == uiThread; }
        }

        /// <summary>The UI thread's SynchronizationContext (await continuations come back through it).</summary>
        public static SynchronizationContext UiContext
        {
            get { return context; }
        }

        static void ResetQueue()
        {
            lock (gate)
            {
                queue.Clear();
                delayed.Clear();
                pendingOperations = 0;
            }
            BecomeUiThread();
        }

        static void BecomeUiThread()
        {
            uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>
        /// Queues work for the UI thread.
        /// </summary>
        public static void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                lastActivity = clock.ElapsedMilliseconds;
                Monitor.PulseAll(gate);
            }
        }

        internal static void PostDelayed(Action action, long delayMillis)
        {
            lock (gate)
            {
                delayed.Add(new KeyValuePair<long, Action>(clock.ElapsedMilliseconds + delayMillis, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Runs the action now when on the UI thread, else queues it.
        /// </summary>
        internal static void RunOnUiThread(Action action)
        {
            if (IsUiThread)
                Run(action);
            else
                Post(action);
        }

        /// <summary>
        /// Runs an action of the device on the UI thread (the calling thread becomes it), with
        /// the UI SynchronizationContext current, reporting what escapes as a crash.
        /// </summary>
        public static void RunOnUi(Action action)
        {
            BecomeUiThread();
            Run(action);
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                ReportError(e);
            }
        }

        /// <summary>
        /// Runs the UI queue on the calling thread until it is idle: nothing queued, no async
        /// method of the UI thread in flight, no progress dialog showing and no background work
        /// seen for QuietMilliseconds; or until PumpLimitMilliseconds have passed. Delayed posts
        /// that fall due meanwhile run too. Returns true when it became idle.
        /// </summary>
        public static bool Pump()
        {
            return Pump(PumpLimitMilliseconds);
        }

        public static bool Pump(int limitMilliseconds)
        {
            BecomeUiThread();
            long deadline = clock.ElapsedMilliseconds + limitMilliseconds;
            long completed = ThreadPool.CompletedWorkItemCount;
            lastActivity = clock.ElapsedMilliseconds;
            while (true)
            {
                Action next = null;
                bool busy;
                lock (gate)
                {
                    long now = clock.ElapsedMilliseconds;
                    for (int i = 0; i < delayed.Count; i++)
                    {
                        if (delayed[i].Key <= now)
                        {
                            queue.Enqueue(delayed[i].Value);
                            delayed.RemoveAt(i);
                            i--;
                        }
                    }
                    if (queue.Count > 0)
                        next = queue.Dequeue();
                    busy = pendingOperations > 0;
                }
                if (next != null)
                {
                    Run(next);
                    lastActivity = clock.ElapsedMilliseconds;
                    continue;
                }
                long nowMs = clock.ElapsedMilliseconds;
                long done = ThreadPool.CompletedWorkItemCount;
                if (done != completed || ThreadPool.PendingWorkItemCount > 0)
                {
                    completed = done;
                    lastActivity = nowMs;
                }
                if (!busy && !AnyProgressShowing() && nowMs - lastActivity >= QuietMilliseconds)
                    return true;
                if (nowMs >= deadline)
                    return false;
                lock (gate)
                {
                    if (queue.Count == 0)
                        Monitor.Wait(gate, 10);
                }
            }
        }

        /// <summary>
        /// Runs the UI queue for the given time (the device's "wait").
        /// </summary>
        public static void Wait(int milliseconds)
        {
            BecomeUiThread();
            long until = clock.ElapsedMilliseconds + milliseconds;
            while (clock.ElapsedMilliseconds < until)
            {
                Pump((int)Math.Max(1, until - clock.ElapsedMilliseconds));
                Thread.Sleep(10);
            }
        }

        static bool AnyProgressShowing()
        {
            foreach (Dialog dialog in dialogs)
            {
                if (dialog is ProgressDialog)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The UI thread's SynchronizationContext: posts go to the queue; async void methods
        /// started on it count as pending work until they finish.
        /// </summary>
        sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                Host.Post(delegate { d(state); });
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread)
                {
                    d(state);
                    return;
                }
                using (ManualResetEventSlim done = new ManualResetEventSlim())
                {
                    Host.Post(delegate
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
            }

            public override void OperationStarted()
            {
                lock (gate)
                    pendingOperations++;
            }

            public override void OperationCompleted()
            {
                lock (gate)
                {
                    pendingOperations--;
                    lastActivity = clock.ElapsedMilliseconds;
                    Monitor.PulseAll(gate);
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
