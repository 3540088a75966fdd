// Stand-in for SRDebugger / SRF (SRDebugger, SRDebugger.Internal, SRF.Service, and the global
// SROptionsPropertyChanged delegate): what src/SROptions.cs registers itself with. The options
// registry keeps the containers added to it; the attributes carry their values and do nothing.
using System;
using System.Collections.Generic;

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRDebugger
{
    public class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    public class NumberRangeAttribute : Attribute
    {
        public readonly double Min;
        public readonly double Max;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    public class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }
}

namespace SRDebugger.Internal
{
    public class InternalOptionsRegistry
    {
        public readonly List<object> containers = new List<object>();

        public void AddOptionContainer(object obj)
        {
            containers.Add(obj);
        }
    }
}

namespace SRF.Service
{
    public static class SRServiceManager
    {
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static T GetService<T>() where T : class, new()
        {
            object service;
            if (!services.TryGetValue(typeof(T), out service))
            {
                service = new T();
                services[typeof(T)] = service;
            }
            return (T)service;
        }
    }
}
