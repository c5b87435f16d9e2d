/*
 * Runs the reflectors against the AfamData classes under stubs. It checks and imports with no case
 * open, then opens a case and imports every argument. It prints the full-path keys of the imported
 * case, then sets and reads three AfamProperty members through reflected accessors.
 */
using System;
using BelneLia.AspenFeaststockAssayManager.AFAMInterface;
using BelneLia.AspenFeedstockAssayManager.AfamData;

namespace Example
{
    /// <summary>
    /// Plays the host: opens a case in the stand-in, then drives the reflectors.
    /// Usage: dotnet run --project example -- FILE...
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            PropertyReflector properties = PropertyReflector.GetInstance();
            Console.WriteLine(properties.CanExecuteAFAMMethods());
            // With no case open this import adds nothing. With no arguments, args[0] throws
            // IndexOutOfRangeException here.
            AfamCaseManagerReflector.ImportIntoActiveCase(args[0]);

            AfamCaseManager.GetCaseManager().CurrentCase = new AfamCase();
            Console.WriteLine(properties.CanExecuteAFAMMethods());
            Console.WriteLine(properties.TestAllMethods());

            // This imports args[0] a second time. The case keys files by full path, so a repeated
            // file only replaces its text.
            foreach (string file in args)
            {
                AfamCaseManagerReflector.ImportIntoActiveCase(file);
            }
            AfamCase current = (AfamCase)AfamCaseManagerReflector.GetInstance().GetCurrentCase();
            Console.WriteLine(string.Join(Environment.NewLine, current.Imported.Keys));

            AfamProperty property = new AfamProperty();
            properties.GetNameProperty().SetterMethod().Invoke(property, new object[] { "Sulfur" });
            // Per the tests, this accessor reaches UseEmpty, and FParam1 reaches F1Param.
            properties.GetTreatmentOfEmptyValuesProperty().SetterMethod().Invoke(property, new object[] { true });
            properties.GetFParam1Property().SetterMethod().Invoke(property, new object[] { 0.5 });
            Console.WriteLine(properties.GetNameProperty().GetterMethod().Invoke(property, null));
            Console.WriteLine(properties.GetTreatmentOfEmptyValuesProperty().GetterMethod().Invoke(property, null));
            Console.WriteLine(properties.GetFParam1Property().GetterMethod().Invoke(property, null));

            // Dispose comes last because it nulls the Name accessor, among others, on the instance
            // that GetInstance shares.
            properties.Dispose();
        }
    }
}
