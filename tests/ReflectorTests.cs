/*
 * Tests the reflectors against the AfamData classes under stubs, which the reflectors reach only
 * by name. The tests share the case manager singleton, its CurrentCase and the PropertyReflector
 * from GetInstance. Each test therefore sets CurrentCase itself before relying on it and restores
 * any manager it removes. Only a separately created reflector is disposed, so the shared one keeps
 * all its accessors.
 */
using System;
using System.IO;
using System.Reflection;
using BelneLia.AspenFeaststockAssayManager.AFAMInterface;
using BelneLia.AspenFeedstockAssayManager.AfamData;
using Xunit;

namespace AFAMInterface.Tests
{
    /// <summary>
    /// One class, so that its tests, which share the singletons and CurrentCase, run one at a time.
    /// </summary>
    public class ReflectorTests
    {
        static void OpenCase(AfamCase afamCase)
        {
            AfamCaseManager.GetCaseManager().CurrentCase = afamCase;
        }

        [Fact]
        public void ImportIntoActiveCase_ImportsOnlyWhileACaseIsOpen()
        {
            // GetTempFileName creates an empty file and returns its full path. That path equals
            // the key the import stores.
            string file = Path.GetTempFileName();
            AfamCase afamCase = new AfamCase();
            // This clears any case left open by another test.
            OpenCase(null);
            AfamCaseManagerReflector.ImportIntoActiveCase(file);
            Assert.Empty(afamCase.Imported);

            OpenCase(afamCase);
            AfamCaseManagerReflector.ImportIntoActiveCase(file);
            Assert.Equal(new[] { file }, afamCase.Imported.Keys);
            // The missing file makes the import throw inside the invoked method, and reflection
            // wraps that exception in TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => AfamCaseManagerReflector.ImportIntoActiveCase(file + ".missing"));
            File.Delete(file);
        }

        [Fact]
        public void CanExecuteAFAMMethods_TrueOnlyWithACaseOpen()
        {
            // The private static field is read and replaced by reflection to mimic a host with no
            // case manager.
            FieldInfo theManager = typeof(AfamCaseManager).GetField("theManager", BindingFlags.NonPublic | BindingFlags.Static);
            object host = theManager.GetValue(null);
            theManager.SetValue(null, null);  // no case manager yet
            try
            {
                Assert.False(PropertyReflector.GetInstance().CanExecuteAFAMMethods());
            }
            finally
            {
                // The original manager is restored in finally so that later tests still find one,
                // even if the assertion fails.
                theManager.SetValue(null, host);
            }
            OpenCase(null);
            Assert.False(PropertyReflector.GetInstance().CanExecuteAFAMMethods());
            OpenCase(new AfamCase());
            Assert.True(PropertyReflector.GetInstance().CanExecuteAFAMMethods());
        }

        [Fact]
        public void TestAllMethods_FindsEveryAccessor()
        {
            Assert.True(PropertyReflector.GetInstance().TestAllMethods());
        }

        [Fact]
        public void Accessors_ReachTheirAfamPropertyMembers()
        {
            PropertyReflector properties = PropertyReflector.GetInstance();
            AfamProperty property = new AfamProperty();
            // The accessor's name differs from the member it sets, so the test checks UseEmpty
            // directly.
            properties.GetTreatmentOfEmptyValuesProperty().SetterMethod().Invoke(property, new object[] { true });
            Assert.True(property.UseEmpty);

            LazyPropertyInfo[] fParams = { properties.GetFParam1Property(), properties.GetFParam2Property(),
                properties.GetFParam3Property(), properties.GetFParam4Property(), properties.GetFParam5Property() };
            for (int i = 0; i < fParams.Length; i++)
            {
                // i + 1.0 is a double, so the five setters receive 1.0 through 5.0 in order.
                fParams[i].SetterMethod().Invoke(property, new object[] { i + 1.0 });
            }
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 5.0 },
                new[] { property.F1Param, property.F2Param, property.F3Param, property.F4Param, property.F5Param });

            property.MinThreshold = 0.25;
            Assert.Equal(0.25, properties.GetMinThreshold().GetterMethod().Invoke(property, null));
        }

        [Fact]
        public void Dispose_ClearsTheSevenCheckedAccessorsOnly()
        {
            // This creates a separate instance rather than taking it from GetInstance, so
            // disposing it leaves the shared reflector intact.
            PropertyReflector own = (PropertyReflector)Activator.CreateInstance(typeof(PropertyReflector), true);
            own.Dispose();
            Assert.All(new[] { own.GetNameProperty(), own.GetAbbreviationProperty(), own.GetDescriptionProperty(),
                own.GetLowerLimitProperty(), own.GetUpperLimitProperty(), own.GetUnitDimensionNameProperty(),
                own.GetBlendingMethodProperty() }, Assert.Null);
            // Only a sample is checked: FParam2 to FParam4 are not asserted.
            Assert.All(new[] { own.GetMixingEquationProperty(), own.GetTreatmentOfEmptyValuesProperty(),
                own.GetFParam1Property(), own.GetFParam5Property(), own.GetMinThreshold() }, Assert.NotNull);
        }
    }
}
