using System;
using System.Reflection;

namespace BelneLia.AspenFeaststockAssayManager.AFAMInterface
{
    /// <summary>
    /// The public method of a name on a type, looked up on first use and kept.
    /// </summary>
    internal class LazyMethodInfo
    {
        string name;
        Type type;
        MethodInfo method;

        public LazyMethodInfo(string name, Type type)
        {
            this.name = name;
            this.type = type;
        }

        /// <summary>
        /// Returns null when the type is null or has no such method.
        /// </summary>
        public MethodInfo GetMethod()
        {
            if (method == null && type != null)
            {
                method = type.GetMethod(name);
            }
            return method;
        }

        public object Invoke(object target, object[] args)
        {
            return GetMethod().Invoke(target, args);
        }
    }
}
