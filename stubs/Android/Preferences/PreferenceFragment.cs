// Stands in for Android.Preferences (PreferenceManager, PreferenceFragment, Preference, ListPreference and the two-state preferences) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Preferences
{
    /// <summary>Gives the default shared preferences of the app.</summary>
    public class PreferenceManager : Java.Lang.Object
    {
        internal PreferenceManager()
        {
        }

        /// <summary>
        /// The context argument is ignored, and every caller gets the one store named after the
        /// package plus "_preferences", which is the name Android also gives the default
        /// preferences.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Default;

        public ISharedPreferences SharedPreferences => Default;

        internal static Host.SharedPreferences Default => Host.SharedPreferences.Open(ResourceTable.PackageName + "_preferences");
    }

    /// <summary>A fragment showing the preferences of an XML resource, one row per preference.</summary>
    public class PreferenceFragment : App.Fragment
    {
        private readonly List<Preference> _preferences = new List<Preference>();

        public PreferenceManager PreferenceManager { get; } = new PreferenceManager();

        /// <summary>Reads Resources/xml/NAME.xml; unknown preference elements fail as on a phone.</summary>
        public void AddPreferencesFromResource(int preferencesResId)
        {
            var document = ResourceTable.LoadXml("xml", preferencesResId)
                ?? throw new Resources.NotFoundException("Resource ID #0x" + preferencesResId.ToString("x") + " has no xml file");
            foreach (var element in document.Root.DescendantsAndSelf())
            {
                var preference = Preference.Create(element);
                if (preference != null)
                    _preferences.Add(preference);
            }
        }

        public Preference FindPreference(string key) => _preferences.FirstOrDefault(p => p.Key == key);

        /// <summary>A list of the preference rows.</summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The rows sit in a LinearLayout that carries the list id, whereas Android's
            // preference fragment shows them in a ListView.
            var list = new LinearLayout(Activity) { Id = Android.Resource.Id.List };
            foreach (var preference in _preferences)
                list.AddView(new PreferenceRow(Activity, preference));
            return list;
        }
    }

    /// <summary>One setting, kept in the default shared preferences under its key.</summary>
    public class Preference : Java.Lang.Object
    {
        internal Preference(XElement element)
        {
            Key = element.Attribute(ResourceTable.AndroidNs + "key")?.Value;
            Title = Text(element.Attribute(ResourceTable.AndroidNs + "title")?.Value);
            Summary = Text(element.Attribute(ResourceTable.AndroidNs + "summary")?.Value);
            var enabled = element.Attribute(ResourceTable.AndroidNs + "enabled")?.Value;
            Enabled = enabled == null || bool.Parse(enabled);
        }

        public string Key { get; }

        public string Title { get; set; }

        public string Summary { get; set; }

        public bool Enabled { get; set; }

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        /// <summary>The preference of a preferences XML element, or null for a group.</summary>
        internal static Preference Create(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "PreferenceScreen":
                case "PreferenceCategory":
                    return null;
                case "Preference":
                    return new Preference(element);
                case "CheckBoxPreference":
                case "SwitchPreference":
                    return new TwoStatePreference(element);
                case "ListPreference":
                    return new ListPreference(element);
                // Any other element throws here, including Android preference classes such as
                // EditTextPreference that Android would inflate.
                default:
                    throw new InflateException("Error inflating class " + element.Name.LocalName);
            }
        }

        /// <summary>The user changed the value: the listeners may refuse it; otherwise it is kept.</summary>
        internal void UserChange(Java.Lang.Object newValue)
        {
            var args = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange?.Invoke(this, args);
            if (args.Handled)
                Persist(newValue);
        }

        internal virtual void Persist(Java.Lang.Object newValue)
        {
        }

        internal static string Text(string value) =>
            value != null && value.StartsWith("@string/") ? ResourceTable.Value("string", value.Substring(8)) : value;

        /// <summary>Arguments of PreferenceChange; clearing Handled refuses the new value.</summary>
        public class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            public bool Handled { get; set; }

            public Preference Preference { get; }

            public Java.Lang.Object NewValue { get; }
        }
    }

    /// <summary>An on/off preference (CheckBoxPreference, SwitchPreference).</summary>
    public class TwoStatePreference : Preference
    {
        internal TwoStatePreference(XElement element) : base(element)
        {
            var defaultValue = element.Attribute(ResourceTable.AndroidNs + "defaultValue")?.Value;
            // The default is written as soon as the element is read, not when the preference is
            // attached to a screen as on Android.
            if (Key != null && defaultValue != null && !PreferenceManager.Default.Contains(Key))
                PreferenceManager.Default.Edit().PutBoolean(Key, bool.Parse(defaultValue)).Apply();
        }

        /// <summary>
        /// This reads the shared preferences on every call, so a value changed elsewhere shows at
        /// once, whereas Android keeps the checked state in a field.
        /// </summary>
        public bool Checked => Key != null && PreferenceManager.Default.GetBoolean(Key, false);

        internal override void Persist(Java.Lang.Object newValue) =>
            PreferenceManager.Default.Edit().PutBoolean(Key, newValue.ToString() == "True").Apply();
    }

    /// <summary>A preference chosen from a list of entries; Value is one of the entry values.</summary>
    public class ListPreference : Preference
    {
        internal ListPreference(XElement element) : base(element)
        {
            Entries = Array(element, "entries");
            EntryValues = Array(element, "entryValues");
            var defaultValue = element.Attribute(ResourceTable.AndroidNs + "defaultValue")?.Value;
            if (Key != null && defaultValue != null && !PreferenceManager.Default.Contains(Key))
                PreferenceManager.Default.Edit().PutString(Key, defaultValue).Apply();
        }

        internal string[] Entries { get; }

        internal string[] EntryValues { get; }

        /// <summary>Setting the value keeps it in the shared preferences.</summary>
        public string Value
        {
            get => Key == null ? null : PreferenceManager.Default.GetString(Key, null);
            set => PreferenceManager.Default.Edit().PutString(Key, value).Apply();
        }

        /// <summary>The entry shown for the current value.</summary>
        public string Entry
        {
            get
            {
                var index = System.Array.IndexOf(EntryValues, Value);
                return index < 0 || index >= Entries.Length ? null : Entries[index];
            }
        }

        internal override void Persist(Java.Lang.Object newValue) => Value = newValue.ToString();

        private static string[] Array(XElement element, string attribute)
        {
            var value = element.Attribute(ResourceTable.AndroidNs + attribute)?.Value;
            if (value == null)
                return new string[0];
            return ResourceTable.Array(value.Substring(value.IndexOf('/') + 1))
                   ?? throw new Resources.NotFoundException("Array resource " + value);
        }
    }

    /// <summary>The row of a preference on screen; its id is the preference key.</summary>
    internal sealed class PreferenceRow : ViewGroup
    {
        internal PreferenceRow(Context context, Preference preference) : base(context)
        {
            Preference = preference;
            if (preference.Key != null)
                Id = ResourceTable.IdOf("id", preference.Key) ?? ResourceTable.GenerateId(preference.Key);
        }

        internal Preference Preference { get; }

        public override bool Enabled
        {
            get => Preference.Enabled;
            set => Preference.Enabled = value;
        }

        /// <summary>A tap flips a two-state preference.</summary>
        public override bool PerformClick()
        {
            if (Preference is TwoStatePreference twoState)
            {
                twoState.UserChange(new Java.Lang.Object.Value(!twoState.Checked));
                return true;
            }
            return base.PerformClick();
        }

        /// <summary>The user picks entry N of a list preference.</summary>
        internal void Pick(int index)
        {
            if (Preference is ListPreference list)
                list.UserChange(list.EntryValues[index]);
        }
    }
}
