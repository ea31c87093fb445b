// Stands in for Android.Content.ISharedPreferences, ISharedPreferencesEditor and the change listener of Mono.Android.
namespace Android.Content
{
    /// <summary>Key/value settings kept across runs.</summary>
    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        string GetString(string key, string defValue);

        int GetInt(string key, int defValue);

        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);

        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    /// <summary>Collects changes to shared preferences until Apply.</summary>
    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor Remove(string key);

        void Apply();
    }

    /// <summary>Told when a shared preference changes.</summary>
    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }
}
