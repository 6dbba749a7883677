// The stand-in's own host side: the one UI thread. Work for it (RunOnUiThread from other
// threads, Handler.Post, await continuations through its SynchronizationContext, activity and
// fragment transitions) goes into one queue that the device pumps until idle. The app's
// background work counts as activity: thread-pool work that flowed from the UI thread (its
// ExecutionContext carries a marker) and HTTP requests in flight; other work in the process
// (a test runner's timers, say) does not.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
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
        static readonly object appMarker = new object();
        static readonly AsyncLocal<object> appFlow = new AsyncLocal<object>(FlowChanged);
        static int runningWork;
        static long activeRequests;
        static MeterListener requestListener;
        [ThreadStatic]
        static bool countedWork;

        /// <summary>How long the queue must stay empty, with no background work of the app seen, to count as idle.</summary>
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
            appFlow.Value = appMarker;
            ListenToRequests();
        }

        /// <summary>
        /// A thread-pool thread starts or stops running work that flowed from the UI thread.
        /// </summary>
        static void FlowChanged(AsyncLocalValueChangedArgs<object> args)
        {
            if (!args.ThreadContextChanged || !Thread.CurrentThread.IsThreadPoolThread || Thread.CurrentThread == uiThread)
                return;
            bool app = args.CurrentValue == appMarker;
            if (app == countedWork)
                return;
            countedWork = app;
            Interlocked.Add(ref runningWork, app ? 1 : -1);
            Interlocked.Exchange(ref lastActivity, clock.ElapsedMilliseconds);
        }

        /// <summary>
        /// Counts HttpClient's requests in flight (its "http.client.active_requests" meter).
        /// </summary>
        static void ListenToRequests()
        {
            if (requestListener != null)
                return;
            requestListener = new MeterListener();
            requestListener.InstrumentPublished = delegate (Instrument instrument, MeterListener listener)
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            };
            requestListener.SetMeasurementEventCallback<long>(delegate (Instrument instrument, long value, ReadOnlySpan<KeyValuePair<string, object>> tags, object state)
            {
                Interlocked.Add(ref activeRequests, value);
                Interlocked.Exchange(ref lastActivity, clock.ElapsedMilliseconds);
            });
            requestListener.Start();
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
        /// of the app (thread-pool work from the UI thread, HTTP requests) for QuietMilliseconds;
        /// or until PumpLimitMilliseconds have passed. Delayed posts that fall due meanwhile run
        /// too. Returns true when it became idle.
        /// </summary>
        public static bool Pump()
        {
            return Pump(PumpLimitMilliseconds);
        }

        public static bool Pump(int limitMilliseconds)
        {
            BecomeUiThread();
            long deadline = clock.ElapsedMilliseconds + limitMilliseconds;
            Interlocked.Exchange(ref lastActivity, clock.ElapsedMilliseconds);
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
                if (Volatile.Read(ref runningWork) > 0 || Interlocked.Read(ref activeRequests) > 0)
                    Interlocked.Exchange(ref lastActivity, nowMs);
                if (!busy && !AnyProgressShowing() && nowMs - Interlocked.Read(ref lastActivity) >= QuietMilliseconds)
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
