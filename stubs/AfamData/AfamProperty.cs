// Stand-in for the host application's data assembly AfamData: only the properties that
// PropertyReflector reaches by name.
namespace BelneLia.AspenFeedstockAssayManager.AfamData
{
    public class AfamProperty
    {
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Description { get; set; }
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public string UnitDimensionName { get; set; }
        public string BlendingMethod { get; set; }
        public string MixingEquation { get; set; }
        public bool UseEmpty { get; set; }
        public double F1Param { get; set; }
        public double F2Param { get; set; }
        public double F3Param { get; set; }
        public double F4Param { get; set; }
        public double F5Param { get; set; }
        public double MinThreshold { get; set; }
    }
}
