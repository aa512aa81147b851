// Stand-in for System.Management (WMI), which 014's NetworkConnection uses and Mono leaves unimplemented.
// The WMI objects, with only the members 014 calls: a property bag, method parameters and method calls.
// Calls are answered by Wmi.cs, from this machine's interfaces and the stand-in's own state.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        internal ManagementBaseObject()
        {
        }

        public object this[string propertyName]
        {
            // An unknown property name throws KeyNotFoundException here, where System.Management
            // throws a ManagementException.
            get { return Properties[propertyName]; }
            set { Properties[propertyName] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal readonly string ClassName;

        internal ManagementObject(string className)
        {
            ClassName = className;
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            var outParameters = new ManagementBaseObject();
            outParameters["ReturnValue"] = Wmi.Invoke(this, methodName, inParameters);
            return outParameters;
        }

        /// <summary>
        /// The args array is ignored here: nothing is passed in or written back, unlike
        /// System.Management, which maps the array to the method's in and out parameters.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            return Wmi.Invoke(this, methodName, null);
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path) : base(path)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Wmi.Instances(ClassName));
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Wmi.Select(_query));
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class InvokeMethodOptions
    {
    }
}
