/*
 * Wraps a client's WCF callback channel so the device service can push image, settings and start
 * or stop events. Each call is forwarded under a lock, and any exception it throws is logged and
 * swallowed, so a failing client cannot break the code that raised the event.
 */
using System;
using System.Linq;
using System.ServiceModel;
using ValsaVik.Common.Logging;

namespace ValsaVik.Service
{
    /// <summary>
    /// This object represents the WCF callback for the device service. It can be used by clients to receive events from the server
    /// </summary>
    internal class DeviceServiceCallback : IDeviceServiceCallback
    {
        /// <summary>
        /// The client's own callback channel, which every event is forwarded to.
        /// </summary>
        IDeviceServiceCallback callback = null;
        /// <summary>
        /// Lets only one call at a time reach the channel through this wrapper, even when events
        /// are raised from several threads.
        /// </summary>
        private object syncRoot = new object();

        public DeviceServiceCallback(IDeviceServiceCallback callback)
        {
            this.callback = callback;
        }

        #region IDeviceServiceCallback Members

        public void ImageAdded(string name, byte[] image)
        {
            try
            {
                lock (syncRoot)
                {
                    callback.ImageAdded(name, image);
                }
            }
            catch (Exception ex)
            {
                // Logged and ignored, so the caller goes on even if this client has disconnected.
                HandleCallbackError("ImageAdded", ex);
            }
        }

        public void ImageRemoved(string name)
        {
            try
            {
                lock (syncRoot)
                {
                    callback.ImageRemoved(name);
                }
            }
            catch (Exception ex)
            {
                HandleCallbackError("ImageRemoved", ex);
            }
        }


        public void SettingsUpdated(DeviceServiceSettings settings)
        {
            try
            {
                lock (syncRoot)
                {
                    callback.SettingsUpdated(settings);
                }
            }
            catch (Exception ex)
            {
                HandleCallbackError("SettingsUpdated", ex);
            }
        }

        public void ServiceStarted()
        {
            try
            {
                lock (syncRoot)
                {
                    callback.ServiceStarted();
                }
            }
            catch (Exception ex)
            {
                HandleCallbackError("ServiceStarted", ex);
            }
        }

        public void ServiceStopped()
        {
            try
            {
                lock (syncRoot)
                {
                    callback.ServiceStopped();
                }
            }
            catch (Exception ex)
            {
                HandleCallbackError("ServiceStopped", ex);
            }
        }

        public void ExecuteCallback(string commands)
        {

        }
        #endregion

        private void HandleCallbackError(string message, Exception ex)
        {
            // Always passes true, so every failed callback through this overload is only logged.
            HandleCallbackError(message, ex, true);
        }

        private void HandleCallbackError(string message, Exception ex, bool ignoreError)
        {
            Logger.Error(ex, "Callback {0} has failed", message);
            // When ignoreError is false, the exception is logged and then thrown again.
            if (!ignoreError)
            {
                throw ex;
            }
        }
    }
}
