// Stand-in for Mono.Android's Android.App notifications (Notification, its Builder and styles,
// NotificationChannel, NotificationManager), PendingIntent, AlarmManager and SearchManager.
// Notifications and alarms are kept by the Host: the device shows the first and delivers the
// second when told ("alarm").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Builder fills one Notification. NotificationManager stamps it with an id and tag and queues
    /// it to Host on the UI thread, where a post replaces any notification with the same id and
    /// tag. PendingIntent keeps a static list of live instances keyed by kind, request code and
    /// target. Its Send either hands a broadcast to Host or starts an activity with NewTask.
    /// AlarmManager only forwards its calls to Host.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        internal Notification()
        {
        }

        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public string ChannelId { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public int Icon { get; internal set; }

        /// <summary>The id and tag it was posted under.</summary>
        internal int Id;
        internal string Tag;

        public override string ToString()
        {
            return Title + ": " + (BigText ?? Text);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.Icon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetChannelId(string channelId) { notification.ChannelId = channelId; return this; }
            /// <summary>
            /// SetSound, SetDefaults and SetPriority ignore their argument and only return the
            /// builder, unlike Android, where they set the notification's sound, defaults and
            /// priority.
            /// </summary>
            public Builder SetSound(Android.Net.Uri sound) { return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { return this; }
            public Builder SetPriority(int priority) { return this; }
            public Builder SetStyle(Style style)
            {
                BigTextStyle big = style as BigTextStyle;
                if (big != null)
                    notification.BigText = big.Text;
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            internal string Text;

            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }
        }
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance)
        {
            Id = id;
            Name = name == null ? null : name.ToString();
            Importance = importance;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public NotificationImportance Importance { get; private set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager()
        {
        }

        public void Notify(int id, Notification notification)
        {
            Notify(null, id, notification);
        }

        public void Notify(string tag, int id, Notification notification)
        {
            notification.Id = id;
            notification.Tag = tag;
            Host.RunOnUiThread(delegate { Host.Notify(notification); });
        }

        public void Cancel(int id)
        {
            Host.RunOnUiThread(delegate { Host.CancelNotification(null, id); });
        }

        public void Cancel(string tag, int id)
        {
            Host.RunOnUiThread(delegate { Host.CancelNotification(tag, id); });
        }

        /// <summary>
        /// The channel is not recorded anywhere, unlike Android, which registers it with the
        /// system; ChannelId stays a plain string.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        NoCreate = 536870912,
        CancelCurrent = 268435456,
        UpdateCurrent = 134217728,
        Immutable = 67108864
    }

    /// <summary>
    /// An intent to send later (an activity start or a broadcast). Two requests for the same
    /// kind, request code and intent target give the same PendingIntent, as on Android.
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly List<PendingIntent> live = new List<PendingIntent>();

        readonly Context context;

        PendingIntent(Context context, bool broadcast, int requestCode, Intent intent)
        {
            this.context = context;
            IsBroadcast = broadcast;
            RequestCode = requestCode;
            Intent = intent;
        }

        internal bool IsBroadcast { get; private set; }
        internal int RequestCode { get; private set; }
        internal Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(context, false, requestCode, intent, flags);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(context, true, requestCode, intent, flags);
        }

        static PendingIntent Get(Context context, bool broadcast, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (live)
            {
                PendingIntent existing = live.Find(p => p.IsBroadcast == broadcast && p.RequestCode == requestCode && SameTarget(p.Intent, intent));
                if (existing != null && (flags & PendingIntentFlags.CancelCurrent) != 0)
                {
                    existing.Cancel();
                    existing = null;
                }
                if (existing != null)
                {
                    if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                        existing.Intent = intent;
                    return existing;
                }
                // OneShot and Immutable have no effect in this stub, unlike Android, where a
                // OneShot PendingIntent can be sent only once.
                if ((flags & PendingIntentFlags.NoCreate) != 0)
                    return null;
                PendingIntent created = new PendingIntent(context, broadcast, requestCode, intent);
                live.Add(created);
                return created;
            }
        }

        static bool SameTarget(Intent a, Intent b)
        {
            string ca = a.Component == null ? null : a.Component.ClassName;
            string cb = b.Component == null ? null : b.Component.ClassName;
            // Only the component class, action and data string are compared. Android's
            // Intent.filterEquals also compares type, package and categories, so intents that
            // differ only in those share one PendingIntent here.
            return ca == cb && a.Action == b.Action && Equals(a.Data == null ? null : a.Data.ToString(), b.Data == null ? null : b.Data.ToString());
        }

        internal static void Reset()
        {
            lock (live)
                live.Clear();
        }

        public void Cancel()
        {
            lock (live)
                live.Remove(this);
            Host.CancelAlarms(this);
        }

        /// <summary>
        /// Sends the intent: a broadcast to its receiver, or an activity start.
        /// </summary>
        public void Send()
        {
            if (IsBroadcast)
                Host.DeliverBroadcast(Intent);
            else
            {
                Intent start = new Intent(Intent);
                start.AddFlags(ActivityFlags.NewTask);
                Host.StartActivity(Host.Application, start, -1, null);
            }
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3
    }

    /// <summary>
    /// Keeps the alarms the app sets; the device's "alarm" command delivers them.
    /// </summary>
    public class AlarmManager : Java.Lang.Object
    {
        public const long IntervalFifteenMinutes = 900000L;
        internal AlarmManager()
        {
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Host.SetAlarm(type, triggerAtMillis, 0, operation);
        }

        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            Host.SetAlarm(type, triggerAtMillis, intervalMillis, operation);
        }

        public void Cancel(PendingIntent operation)
        {
            Host.CancelAlarms(operation);
        }
    }

    public class SearchManager : Java.Lang.Object
    {
        internal SearchManager()
        {
        }

        public Android.App.SearchableInfo GetSearchableInfo(ComponentName componentName)
        {
            return new SearchableInfo();
        }
    }

    public class SearchableInfo : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException()
        {
        }

        public AndroidException(string message) : base(message)
        {
        }
    }
}
