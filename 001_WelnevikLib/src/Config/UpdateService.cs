/*
 * Takes a one-time snapshot of the update service when constructed: whether it is installed, its
 * status, whether only the older service name was found, and whether the notifier process is
 * running. The newer service name is checked first; the older one is looked up only when the newer
 * is absent.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class UpdateService
    {
        public bool Exist { get; private set; }
        public ServiceControllerStatus Status { get; private set; }
        public bool OldService { get; private set; }
        public bool NotifyActive { get; private set; }

        public UpdateService()
        {
            string serviceNameOld = "WelnevikUpdateService";
            string serviceName = "WelnevikUpdateServiceV2";

            this.Exist = ServiceExists(serviceName);
            // Stopped is the value reported when neither service exists.
            this.Status = ServiceControllerStatus.Stopped;
            if (Exist)
            {
                ServiceController sc = new ServiceController(serviceName);
                if (sc != null)
                {
                    this.Status = sc.Status;
                    sc.Close();
                }
            }
            else
            {
                this.Exist = ServiceExists(serviceNameOld);
                if (Exist)
                {
                    ServiceController sc = new ServiceController(serviceNameOld);
                    if (sc != null)
                    {
                        this.Status = sc.Status;
                        sc.Close();
                    }
                    // Set only on the fallback path, so it stays false whenever the newer service
                    // is present.
                    this.OldService = true;
                }
            }

            // Matches the process name case-insensitively. Any instance of the notifier sets
            // NotifyActive; a process that ends while the list is read is skipped.
            this.NotifyActive = Process.GetProcessesByName("welnevik_updateserviceV2Notify").Length > 0;
        }

        /// <summary>
        /// Scans all installed services and accepts a case-insensitive match on either the service
        /// name or the display name.
        /// </summary>
        private bool ServiceExists(string serviceName)
        {
            bool result = false;
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController sc in services)
            {
                if (String.Compare(sc.ServiceName, serviceName, true) == 0)
                {
                    result = true;
                    break;
                }
                if (String.Compare(sc.DisplayName, serviceName, true) == 0)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
