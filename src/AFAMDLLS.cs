using System;
using System.Reflection;

namespace BelneLia.AspenFeaststockAssayManager.AFAMInterface
{
    /// <summary>
    /// Holds the host's assay data assembly, loaded by name, so that no type of it is named here.
    /// </summary>
    internal static class AFAMDLLS
    {
        static Assembly afamData = null;

        /// <summary>
        /// Returns the AfamData assembly, loaded on the first call; null when it cannot be loaded.
        /// </summary>
        public static Assembly GetAfamDataAssembly()
        {
            if (afamData == null)
            {
                try
                {
                    afamData = Assembly.Load("AfamData");
                }
                catch (Exception)
                {
                    // Not found or not loadable: the callers treat null as "no host".
                }
            }
            return afamData;
        }
    }
}
