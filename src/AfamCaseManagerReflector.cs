using System;
using System.Reflection;

namespace BelneLia.AspenFeaststockAssayManager.AFAMInterface
{
    /// <summary>
    /// Process-wide singleton that wraps the case manager type from the assay data assembly. Every
    /// call goes through reflection, so nothing here refers to that type at compile time.
    /// </summary>
    internal class AfamCaseManagerReflector : IDisposable
    {
        LazyMethodInfo GetCaseManagerMethod;
        LazyPropertyInfo CurrentCase;
        LazyMethodInfo ImportCase;

        static AfamCaseManagerReflector theInstance = null;
        public static AfamCaseManagerReflector GetInstance()
        {
            // Created on the first call and kept for the life of the process. Dispose does not
            // clear this reference.
            if (theInstance == null)
            {
                theInstance = new AfamCaseManagerReflector();
            }

            return theInstance;
        }

        /// <summary>
        /// Returns an reflection interface to the AfamCaseManager object
        /// </summary>
        private AfamCaseManagerReflector()
        {
            GetCaseManagerMethod = null;
            CurrentCase = null;
            ImportCase = null;

            // must use the static member rather than typeof(AfamCaseManager).Assembly to avoid
            // loading the assembly in the GC frame.
            Assembly afamData = AFAMDLLS.GetAfamDataAssembly();

            // Without the assembly, all three members stay null, so GetCaseManager and
            // GetCurrentCase return null.
            if (afamData != null)
            {
                Type afamCaseManagerType = afamData.GetType("BelneLia.AspenFeedstockAssayManager.AfamData.AfamCaseManager");

                GetCaseManagerMethod = new LazyMethodInfo("GetCaseManager", afamCaseManagerType);
                CurrentCase = new LazyPropertyInfo("CurrentCase", afamCaseManagerType);
                ImportCase = new LazyMethodInfo("ImportCaseWithGuids", afamCaseManagerType);
            }
        }

        public static void ImportIntoActiveCase(string fileName)
        {
            var manager = AfamCaseManagerReflector.GetInstance();
            var caseManager = manager.GetCaseManager();
            var currentCase = manager.GetCurrentCase();
            // Does nothing when either lookup yields null, and no error is reported.
            if (caseManager != null && currentCase != null)
            {
                // Passes the current case first and the file name second.
                manager.ImportCase.Invoke(caseManager, new object[] { currentCase, fileName });
            }
        }

        public object GetCaseManager()
        {
            if (GetCaseManagerMethod == null) return null;
            // The target is null and there are no arguments, so GetCaseManager is called as a
            // static method.
            return GetCaseManagerMethod.GetMethod().Invoke(null, new object[0]);
        }

        public object GetCurrentCase()
        {
            if (GetCaseManagerMethod == null) return null;  // Can happen if CaseMan already unloaded
            object caseMan = GetCaseManager();
            if (caseMan == null) return null;  // No case manager yet, so no current case
            // The CurrentCase getter is invoked on the case manager instance returned above.
            return CurrentCase.GetterMethod().Invoke(caseMan, null);
        }

        #region Standard IDisposable boilerplate

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
