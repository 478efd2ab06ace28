using System;
using System.Management;

namespace Pack
{
    /// <summary>
    /// Watches WMI for USB devices being plugged in or pulled out.
    /// </summary>
    public class USBMonitor
    {
        private ManagementEventWatcher insertWatcher = null;
        private ManagementEventWatcher removeWatcher = null;

        /// <summary>
        /// Starts two watchers on Win32_USBControllerDevice, polled every withinInterval: insert
        /// gets __InstanceCreationEvent, remove gets __InstanceDeletionEvent. Both handlers run on
        /// a WMI worker thread.
        /// </summary>
        public void AddUSBEventWatcher(EventArrivedEventHandler usbInsertHandler, EventArrivedEventHandler usbRemoveHandler, TimeSpan withinInterval)
        {
            ManagementScope scope = new ManagementScope("root\\CIMV2");
            scope.Options.EnablePrivileges = true;

            if (usbInsertHandler != null)
            {
                WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                insertWatcher = new ManagementEventWatcher(scope, insertQuery);
                insertWatcher.EventArrived += usbInsertHandler;
                insertWatcher.Start();
            }

            if (usbRemoveHandler != null)
            {
                WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                removeWatcher = new ManagementEventWatcher(scope, removeQuery);
                removeWatcher.EventArrived += usbRemoveHandler;
                removeWatcher.Start();
            }
        }
    }
}
