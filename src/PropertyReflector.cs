using System;
using System.Reflection;

namespace BelneLia.AspenFeaststockAssayManager.AFAMInterface
{
    /// <summary>
    /// A factory of sorts that will return the MethodInfo for the AFAMDATA getter and/or setter
    /// for a property if it has one; otherwise NULL.  Saves TONS of messing around.
    /// </summary>
    internal class PropertyReflector : IDisposable
    {
        /// <summary>
        /// Each field maps to a property of AfamProperty. All of them stay null when the assay data
        /// assembly or that type cannot be found.
        /// </summary>
        private LazyPropertyInfo Name;
        private LazyPropertyInfo Abbreviation;
        private LazyPropertyInfo Description;
        private LazyPropertyInfo LowerLimit;
        private LazyPropertyInfo UpperLimit;
        private LazyPropertyInfo UnitDimensionName;
        private LazyPropertyInfo BlendingMethod;
        private LazyPropertyInfo MixingEquation;
        private LazyPropertyInfo TreatmentOfEmptyValues;
        private LazyPropertyInfo FParam1;
        private LazyPropertyInfo FParam2;
        private LazyPropertyInfo FParam3;
        private LazyPropertyInfo FParam4;
        private LazyPropertyInfo FParam5;
        private LazyPropertyInfo MinThreshold;

        static PropertyReflector singleton = null;
        public static PropertyReflector GetInstance()
        {
            // Created on the first call. Dispose clears fields but not this reference, so later
            // calls return the same, partly emptied, object.
            if(singleton == null)
            {
                singleton = new PropertyReflector();
            }
            return singleton;
        }

        /// <summary>
        /// Clears exactly the seven fields that TestAllMethods checks.
        /// </summary>
        private void init()
        {
            Name = null;
            Abbreviation = null;
            Description = null;
            LowerLimit = null;
            UpperLimit = null;
            UnitDimensionName = null;
            BlendingMethod = null;
        }

        /// <summary>
        /// These accessors return null when the constructor could not resolve the AfamProperty
        /// type.
        /// </summary>
        public LazyPropertyInfo GetNameProperty()
        {
            return Name;
        }

        public LazyPropertyInfo GetAbbreviationProperty()
        {
            return Abbreviation;
        }

        public LazyPropertyInfo GetDescriptionProperty()
        {
            return Description;
        }

        public LazyPropertyInfo GetLowerLimitProperty()
        {
            return LowerLimit;
        }

        public LazyPropertyInfo GetUpperLimitProperty()
        {
            return UpperLimit;
        }

        public LazyPropertyInfo GetUnitDimensionNameProperty()
        {
            return UnitDimensionName;
        }

        public LazyPropertyInfo GetBlendingMethodProperty()
        {
            return BlendingMethod;
        }

        public LazyPropertyInfo GetMixingEquationProperty()
        {
            return MixingEquation;
        }

        public LazyPropertyInfo GetTreatmentOfEmptyValuesProperty()
        {
            return TreatmentOfEmptyValues;
        }

        public LazyPropertyInfo GetFParam1Property()
        {
            return FParam1;
        }
        public LazyPropertyInfo GetFParam2Property()
        {
            return FParam2;
        }
        public LazyPropertyInfo GetFParam3Property()
        {
            return FParam3;
        }
        public LazyPropertyInfo GetFParam4Property()
        {
            return FParam4;
        }
        public LazyPropertyInfo GetFParam5Property()
        {
            return FParam5;
        }

        public LazyPropertyInfo GetMinThreshold()
        {
            return MinThreshold;
        }
        /// <summary>
        /// Returns true only if the current case can be found using reflection
        /// </summary>
        /// <returns></returns>
        public bool CanExecuteAFAMMethods()
        {
            // True only when the assembly loaded, the case manager was found and it reports a
            // current case.
            return (AfamCaseManagerReflector.GetInstance().GetCurrentCase() != null);
        }

        /// <summary>
        /// Returns true only if the getter and setter for all the above properties is found using
        /// reflection
        /// </summary>
        /// <returns></returns>
        public bool TestAllMethods()
        {
            // The constructor must have found the AfamProperty type first. Otherwise these fields
            // are null and the first check throws NullReferenceException. Only the first seven
            // properties are checked; mixing equation, empty-value treatment, the F parameters and
            // the threshold are not.
            if (Name.GetterMethod() == null) return false;
            if (Name.SetterMethod() == null) return false;
            if (Abbreviation.GetterMethod() == null) return false;
            if (Abbreviation.SetterMethod() == null) return false;
            if (Description.GetterMethod() == null) return false;
            if (Description.SetterMethod() == null) return false;
            if (LowerLimit.GetterMethod() == null) return false;
            if (LowerLimit.SetterMethod() == null) return false;
            if (UpperLimit.GetterMethod() == null) return false;
            if (UpperLimit.SetterMethod() == null) return false;
            if (UnitDimensionName.GetterMethod() == null) return false;
            if (UnitDimensionName.SetterMethod() == null) return false;
            if (BlendingMethod.GetterMethod() == null) return false;
            if (BlendingMethod.SetterMethod() == null) return false;
            return true;
        }

        /// <summary>
        /// ctor is private for a singleton
        /// </summary>
        private PropertyReflector()
        {
            // must use the static member rather than typeof(AfamProperty).Assembly to avoid
            // loading the assembly in the GC frame.
            Assembly afamData = AFAMDLLS.GetAfamDataAssembly();

            if (afamData != null)
            {
                // This class knows how to enumerate AfamData public properties
                Type afamPropertyType = afamData.GetType("BelneLia.AspenFeedstockAssayManager.AfamData.AfamProperty");

                if (afamPropertyType != null)
                {
                    Name = new LazyPropertyInfo("Name", afamPropertyType);
                    Abbreviation = new LazyPropertyInfo("Abbreviation", afamPropertyType);
                    Description = new LazyPropertyInfo("Description", afamPropertyType);
                    LowerLimit = new LazyPropertyInfo("LowerLimit", afamPropertyType);
                    UpperLimit = new LazyPropertyInfo("UpperLimit", afamPropertyType);
                    UnitDimensionName = new LazyPropertyInfo("UnitDimensionName", afamPropertyType);
                    BlendingMethod = new LazyPropertyInfo("BlendingMethod", afamPropertyType);
                    MixingEquation = new LazyPropertyInfo("MixingEquation", afamPropertyType);
                    // The field name differs from the property it reads: empty-value treatment
                    // comes from the UseEmpty property.
                    TreatmentOfEmptyValues = new LazyPropertyInfo("UseEmpty", afamPropertyType);
                    // In these property names the number comes before "Param", so FParam1 reads
                    // F1Param and FParam5 reads F5Param.
                    FParam1 = new LazyPropertyInfo("F1Param", afamPropertyType);
                    FParam2 = new LazyPropertyInfo("F2Param", afamPropertyType);
                    FParam3 = new LazyPropertyInfo("F3Param", afamPropertyType);
                    FParam4 = new LazyPropertyInfo("F4Param", afamPropertyType);
                    FParam5 = new LazyPropertyInfo("F5Param", afamPropertyType);
                    MinThreshold = new LazyPropertyInfo("MinThreshold", afamPropertyType);
                }
            }
        }


        /// <summary>
        /// Will return null if the reflector cannot find the existence of AfamCaseManager/CurrentCase
        /// </summary>
        /// <returns></returns>
        object GetCurrentCase()
        {
            return AfamCaseManagerReflector.GetInstance().GetCurrentCase();
        }

        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Runs only on explicit disposal. The singleton is still returned by GetInstance
                // afterwards.
                init();
            }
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
    }
}
