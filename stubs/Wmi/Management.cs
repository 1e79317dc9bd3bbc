// Stand-in for WMI, the Windows Management Instrumentation host, which this machine lacks.
// It serves the instances listed in a plain text file that stands for this machine's
// hardware: the file named by WMI_STANDIN_FILE, else wmi.txt beside the program. Each
// instance is a line "[object path]" followed by "Property=Value" lines; an instance's
// class is the path's part before the first '.' or '='. Only what the client calls is here.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, string> properties;

        public ManagementObject(string path)
        {
            Instances.TryGetValue(path ?? "", out properties);
        }

        public object this[string propertyName]
        {
            get
            {
                string value = null;
                if (properties != null)
                {
                    properties.TryGetValue(propertyName, out value);
                }
                return value;
            }
        }

        public void Dispose()
        {
        }

        internal static Dictionary<string, Dictionary<string, string>> Instances
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("WMI_STANDIN_FILE")
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.txt");
                var instances = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                Dictionary<string, string> current = null;
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        instances[line.Substring(1, line.Length - 2)] = current;
                    }
                    else if (current != null && line.IndexOf('=') > 0)
                    {
                        int equals = line.IndexOf('=');
                        current[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
                return instances;
            }
        }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var paths = ManagementObject.Instances.Keys.Where(path =>
                string.Equals(path.Split('.', '=')[0], className, StringComparison.OrdinalIgnoreCase));
            return new ManagementObjectCollection(paths.Select(path => new ManagementObject(path)).ToList());
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
