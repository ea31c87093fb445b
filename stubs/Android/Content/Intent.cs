// Stands in for Android.Content.Intent, IntentFilter, ActivityFlags and DialogClickEventArgs of Mono.Android.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    /// <summary>A request to start an activity or a message to broadcast receivers, with its extras.</summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>An explicit intent for the activity class.</summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        /// <summary>The activity class an explicit intent opens.</summary>
        internal Type ComponentType { get; }

        internal string MimeType { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>The extras by key.</summary>
        internal IReadOnlyDictionary<string, object> Extras => _extras;

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string : null;

        public IParcelable GetParcelableExtra(string name) => _extras.TryGetValue(name, out var value) ? value as IParcelable : null;

        public IList<IParcelable> GetParcelableArrayListExtra(string name) => _extras.TryGetValue(name, out var value) ? value as IList<IParcelable> : null;

        public bool HasExtra(string name) => _extras.ContainsKey(name);

        public Intent SetType(string type)
        {
            MimeType = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>An intent that lets the user pick the app that handles target.</summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser._extras[ExtraIntent] = target;
            chooser._extras[ExtraTitle] = title;
            return chooser;
        }

        /// <summary>
        /// This lists every extra as key=value, where Android's Intent only notes that extras
        /// exist; with no action, the activity class name is shown after act=.
        /// </summary>
        public override string ToString()
        {
            var text = "Intent { act=" + (Action ?? ComponentType?.Name);
            if (MimeType != null)
                text += " typ=" + MimeType;
            foreach (var extra in _extras)
                text += " " + extra.Key + "=" + extra.Value;
            return text + " }";
        }
    }

    /// <summary>The actions a broadcast receiver listens for.</summary>
    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            _actions.Add(action);
        }

        public void AddAction(string action) => _actions.Add(action);

        /// <summary>
        /// In this stub a filter matches by action alone, whereas Android's IntentFilter also
        /// checks categories and data.
        /// </summary>
        internal bool Matches(string action) => _actions.Contains(action);

        internal IReadOnlyList<string> Actions => _actions;
    }

    /// <summary>Receives broadcast intents.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>Flags of an activity start.</summary>
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    /// <summary>Arguments of a dialog button or list item click.</summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>The item index, or -1/-2/-3 for the positive/negative/neutral button.</summary>
        public int Which { get; }
    }
}
