using System;
using System.Collections.Generic;
using Android.Content;
using GalaSoft.MvvmLight.Views;

namespace WLCP.Android.Adapter.Views
{
    /// <summary>
    /// Navigation between the app's activities: each page key is configured with its activity
    /// type; navigating starts that activity from the current one and hands it the parameter
    /// through its intent.
    /// </summary>
    public class WlcpAndroidNavigationService : INavigationService
    {
        /// <summary>
        /// Key of the first activity, which was started by the system and not navigated to.
        /// </summary>
        public const string RootPageKey = "-- ROOT --";

        /// <summary>
        /// Name of the intent extra holding the key of the parameter stored for the new activity.
        /// </summary>
        private const string ParameterKeyName = "ParameterKey";

        private readonly Dictionary<string, Type> _pagesByKey = new Dictionary<string, Type>();
        private readonly Dictionary<string, object> _parametersByKey = new Dictionary<string, object>();

        /// <summary>
        /// The key of the page being navigated to, until its activity resumes; then the key of the
        /// resumed activity.
        /// </summary>
        public string CurrentPageKey => WlcpActivityBase.NextPageKey ?? WlcpActivityBase.CurrentActivity?.ActivityKey ?? RootPageKey;

        /// <summary>
        /// Maps the page key to the activity that shows it.
        /// </summary>
        public void Configure(string key, Type activityType)
        {
            lock (_pagesByKey)
            {
                _pagesByKey[key] = activityType;
            }
        }

        /// <summary>
        /// The parameter passed to NavigateTo for the activity started with this intent, or null;
        /// it is handed out once.
        /// </summary>
        public object GetAndRemoveParameter(Intent intent)
        {
            if (intent == null)
            {
                throw new ArgumentNullException(nameof(intent));
            }

            var key = intent.GetStringExtra(ParameterKeyName);
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            lock (_parametersByKey)
            {
                if (!_parametersByKey.TryGetValue(key, out var parameter))
                {
                    return null;
                }

                _parametersByKey.Remove(key);
                return parameter;
            }
        }

        public void GoBack()
        {
            WlcpActivityBase.GoBack();
        }

        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        public void NavigateTo(string pageKey, object parameter)
        {
            var current = WlcpActivityBase.CurrentActivity ?? throw new InvalidOperationException("No current activity to navigate from");
            Type activityType;
            lock (_pagesByKey)
            {
                if (!_pagesByKey.TryGetValue(pageKey, out activityType))
                {
                    throw new ArgumentException($"No such page: {pageKey}. Did you forget to call NavigationService.Configure?", nameof(pageKey));
                }
            }

            var intent = new Intent(current, activityType);
            if (parameter != null)
            {
                var key = Guid.NewGuid().ToString();
                lock (_parametersByKey)
                {
                    _parametersByKey.Add(key, parameter);
                }

                intent.PutExtra(ParameterKeyName, key);
            }

            current.StartActivity(intent);
            WlcpActivityBase.NextPageKey = pageKey;
        }
    }
}
