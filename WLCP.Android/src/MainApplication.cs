using System;
using Android.App;
using Android.Runtime;
using WLCP.Android.Util;

namespace WLCP.Android
{
    /// <summary>
    /// The app's process start: registers the services, view models and page keys before the
    /// first activity is created.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            ViewModelLocator.Current.Initialize(this);
        }
    }
}
