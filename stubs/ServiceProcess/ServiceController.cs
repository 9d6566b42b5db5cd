// Stand-in for the Windows service manager (System.ServiceProcess) under Mono, whose own
// ServiceController throws NotImplementedException on Linux. Not the service manager: the
// services are the ones the environment variable WELNEVIK_SERVICES names, as
// "Name[=Status];Name[=Status]", e.g. "WelnevikUpdateServiceV2=Running"; no status means Running.
using System.Collections.Generic;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        public ServiceController(string name)
        {
            ServiceName = name;
            DisplayName = name;
            Status = ServiceControllerStatus.Stopped;
            foreach (ServiceController service in GetServices())
            {
                if (string.Compare(service.ServiceName, name, true) == 0)
                    Status = service.Status;
            }
        }

        private ServiceController(string name, ServiceControllerStatus status)
        {
            ServiceName = name;
            DisplayName = name;
            Status = status;
        }

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        /// <summary>
        /// Releases the service manager handle; the stand-in holds none.
        /// </summary>
        public void Close()
        {
        }

        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            string list = Environment.GetEnvironmentVariable("WELNEVIK_SERVICES") ?? "";
            foreach (string entry in list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(new[] { '=' }, 2);
                ServiceControllerStatus status = ServiceControllerStatus.Running;
                if (parts.Length == 2)
                    status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), parts[1].Trim(), true);
                services.Add(new ServiceController(parts[0].Trim(), status));
            }
            return services.ToArray();
        }
    }
}
