using System;
using System.Management;

namespace ObveVik
{
    /// <summary>
    /// Raises DeviceChanged when a device is plugged in or removed, from a WMI device change event.
    /// </summary>
    class DeviceWatcher
    {
        private ManagementEventWatcher watcher;

        public event EventHandler<EventArrivedEventArgs> DeviceChanged;

        public void Start()
        {
            try
            {
                // Event types 2 and 3 are device arrival and device removal.
                watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2 OR EventType = 3"));
                watcher.EventArrived += (sender, e) => DeviceChanged?.Invoke(this, e);
                watcher.Start();
            }
            catch (Exception ex)
            {
                // Without WMI the watcher cannot start; the 10 s polling still picks up changes.
                Console.WriteLine(ex.Message);
            }
        }

        public void Stop()
        {
            watcher?.Stop();
        }
    }
}
