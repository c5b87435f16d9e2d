using System;
using System.Reflection;

namespace BelneLia.AspenFeaststockAssayManager.AFAMInterface
{
    /// <summary>
    /// The public property of a name on a type, looked up on first use and kept.
    /// </summary>
    internal class LazyPropertyInfo
    {
        string name;
        Type type;
        PropertyInfo property;

        public LazyPropertyInfo(string name, Type type)
        {
            this.name = name;
            this.type = type;
        }

        PropertyInfo GetProperty()
        {
            if (property == null && type != null)
            {
                property = type.GetProperty(name);
            }
            return property;
        }

        /// <summary>
        /// Returns null when the type, the property or its public getter is missing.
        /// </summary>
        public MethodInfo GetterMethod()
        {
            PropertyInfo info = GetProperty();
            return info == null ? null : info.GetGetMethod();
        }

        /// <summary>
        /// Returns null when the type, the property or its public setter is missing.
        /// </summary>
        public MethodInfo SetterMethod()
        {
            PropertyInfo info = GetProperty();
            return info == null ? null : info.GetSetMethod();
        }
    }
}
