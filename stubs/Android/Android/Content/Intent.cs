// Stand-in for Mono.Android's Android.Content.Intent, BroadcastReceiver and the manifest
// attributes ([Activity], [Application], [BroadcastReceiver], [IntentFilter]).
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// What to start (an activity or receiver type, or an action with data) and its extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        Bundle extras;

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Component = other.Component;
            Flags = other.Flags;
            if (other.extras != null)
                extras = new Bundle(other.extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ComponentName Component { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// A copy of the extras, or null when there are none.
        /// </summary>
        public Bundle Extras
        {
            get { return extras == null ? null : new Bundle(extras); }
        }

        Bundle Values
        {
            get
            {
                if (extras == null)
                    extras = new Bundle();
                return extras;
            }
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, int value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, long value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, float value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, double value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { Values.PutRaw(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { Values.PutRaw(name, value == null ? null : value.ToString()); return this; }
        public string GetStringExtra(string name) { return extras == null ? null : extras.GetRaw(name) as string; }
        public Bundle GetBundleExtra(string name) { return extras == null ? null : extras.GetRaw(name) as Bundle; }
        T Get<T>(string name, T defaultValue)
        {
            object value = extras == null ? null : extras.GetRaw(name);
            return value is T ? (T)value : defaultValue;
        }

        /// <summary>
        /// An intent that asks the user to pick an app for target.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title)
        {
            return CreateChooser(target, title == null ? null : title.ToString());
        }

        public Intent PutExtra(string name, Intent value)
        {
            Values.PutRaw(name, value);
            return this;
        }

        /// <summary>
        /// Returns only the component's class name, or else the action followed by the data, unlike
        /// Android's Intent.toString, which gives an "Intent { act=... }" description.
        /// </summary>
        public override string ToString()
        {
            if (Component != null)
                return Component.ClassName;
            return (Action ?? "") + (Data == null ? "" : " " + Data);
        }
    }

    /// <summary>
    /// Receives broadcasts (here: alarms delivered by the device, and SendBroadcast).
    /// </summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Permission { get; set; }
        public string Process { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; private set; }
    }
}
