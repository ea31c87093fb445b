/*
 * A started, non-exported service that asks to be restarted if killed, lets bound clients reach
 * its instance through a binder, and closes the device connection when the app's task is removed.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Core.Connection;

namespace WLCP.Android.Util
{
    [Service(Enabled = true, Exported = false)]
    [IntentFilter(new []{ "com.WLCP.Android.Util.KeepAliveService"})]
    public class KeepAliveService : Service
    {
        private readonly IDeviceConnection _deviceConnector = SimpleIoc.Default.GetInstance<IDeviceConnection>();
        private IBinder binder;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);
            // Sticky asks the system to recreate the service after it is killed for memory.
            return StartCommandResult.Sticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            binder = new KeepAliveServiceBinder(this);
            return binder;
        }
        
        // Closes the current device connection before the base handling when the user removes the
        // app's task.
        public override async void OnTaskRemoved(Intent rootIntent)
        {
            await _deviceConnector.ConnectedDevice.CloseConnectionAsync();
            base.OnTaskRemoved(rootIntent);
        }
    }
    
    public class KeepAliveServiceBinder : Binder
    {
        private readonly KeepAliveService service;
 
        public KeepAliveServiceBinder(KeepAliveService service)
        {
            this.service = service;
        }

        public KeepAliveService GetKeepAliveService()
        {
            return service;
        }
    }
}
