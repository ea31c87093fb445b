/*
 * This is the launcher activity. On API 23 and later it colours the status bar, and it sets the
 * current thread's UI culture from the settings language. It then hands resume and pause on to
 * SplashViewModel, logging any failure instead of letting it escape. NoHistory keeps it off the
 * back stack once the user leaves it.
 */
using System.Diagnostics.Contracts;
using Android.App;
using Android.Content.PM;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Core.Logger;
using WLCP.Common.Source.ViewModels;
using Android.OS;
using Style = WLCP.Android.Resource.Color;
using System.Globalization;
using System.Threading;
using System;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Splashscreen Activity
    /// </summary>
    [Activity(
        Label = "@string/ApplicationName",        
        MainLauncher = true,
        Icon = "@drawable/ic_launcher",
        NoHistory = true,
        LaunchMode = LaunchMode.SingleTop,
        Theme = "@style/SplashTheme")]
    public class SplashActivity : WlcpActivityBase
    {
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(SplashActivity), true);

        SplashViewModel _splashVm;
        /// <summary>
        /// Both view models are taken from ViewModelLocator on first use and cached.
        /// </summary>
        SplashViewModel SplashVm => _splashVm ?? (_splashVm = ViewModelLocator.Current.Splash);

        SettingsViewModel _settingsVm;
        SettingsViewModel SettingsVm => _settingsVm ?? (_settingsVm = ViewModelLocator.Current.SettingsVm);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // SetStatusBarColor is called only on API level 23 or higher.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 23)
            {
                Window.SetStatusBarColor(new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(this, Style.colorDefaultBackground)));
            }

            // Underscores become hyphens so CultureInfo accepts the name, for example "de_DE"
            // becomes "de-DE"; only the UI culture of the thread running OnCreate changes.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(SettingsVm.CurrentLanguage.Replace("_", "-"));
        }

        
        /// <summary>
        /// The void async method lets the lifecycle continue before ResumeAsync finishes; any
        /// exception it throws is caught and logged.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");

            try
            {
                await SplashVm.ResumeAsync();
            }
            catch (Exception e)
            {
                // An AggregateException is flattened so nested task failures give one message; any
                // other exception logs its own message.
                _logger?.Error((e as AggregateException)?.Flatten().Message ?? e.Message);
            }

            // This runs after ResumeAsync finishes or fails, and applies fade animations to the
            // pending activity transition.
            OverridePendingTransition(Resource.Animation.anim_fade_in, Resource.Animation.anim_fade_out);
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");

            try
            {
                await SplashVm.PauseAsync();
            }
            catch (Exception e)
            {
                _logger?.Error((e as AggregateException)?.Flatten().Message ?? e.Message);
            }
        }
    }
}
