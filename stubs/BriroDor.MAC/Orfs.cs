// Stand-in for the host platform's measurement engines and signal processing: the Orfs engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class Orfs
    {
        public class BandInfo
        {
            public double AbsFreq { get; set; }
            public double DeltaPower { get; set; }
            public double OffsetFreq { get; set; }
            public double WorstAbsFreq { get; set; }
            public BandInfo() { }
        }
        public enum BurstType
        {
        }
        public class EarlyTermUtil
        {
        }
        public enum MeasMethod
        {
            Normal,
            Time,
            Beam,
            SINGLEBURSTSLOT,
            MULTIBURSTSYNCHOPPING,
            Swept,
            SweptSwitching,
            StandardOrfs,
            ModFilterSweep,
            MultiOffset,
            SingleOffset,
            SweptList,
            Adaptive,
            Multi,
            Single,
            Noise,
            Multiple,
            UserOffset,
            DiscreteMethod,
            SweptMethod,
            DiscreteSingleOffset,
        }
        public enum MeasType
        {
            OFFSwitching,
            Adaptive,
            Modulation,
            Offset,
            Transient,
            FullFrameMod,
            ModOnly,
            ModAndTransient,
            Both,
            Trans,
            Mod,
        }
        public class MicrowavePathStateUtility
        {
            public static object SetupLowBandSwitchBypass(Keysight.SA.Data.DataDictionary p0) { return default; }
            public static object SetupUsePreselector(Keysight.SA.Data.DataDictionary p0) { return default; }
        }
        public class ModAverage
        {
            public static BriroDor.MAC.Orfs.ModAverage RMS { get; set; }
            public static object ReplaceAverage { get; set; }
        }
        public class NonContiguousRegion
        {
            public static BriroDor.MAC.Orfs.NonContiguousRegion CONTIGUOUS { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Exclude { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Future { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion HighBand { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Inner { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion InnerAdaptiveOrfs { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Insensitive { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion InterCarrier { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Lower { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Off { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion OptimizedOrfs { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Outer { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion OuterAdaptiveOrfs { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Past { get; set; }
            public static BriroDor.MAC.Orfs.NonContiguousRegion Up { get; set; }
        }
        public class PeakSearch
        {
        }
        public enum PowRefCarrierType
        {
            Automatic,
            Highest,
            AbsoluteFrequency,
            Carrier,
        }
        public class TargetOffset
        {
            public static BriroDor.MAC.Orfs.TargetOffset Both { get; set; }
            public static BriroDor.MAC.Orfs.TargetOffset Lower { get; set; }
            public static BriroDor.MAC.Orfs.TargetOffset LowerSideband { get; set; }
            public static object Maintain { get; set; }
            public static object None { get; set; }
            public static BriroDor.MAC.Orfs.TargetOffset Upper { get; set; }
            public static BriroDor.MAC.Orfs.TargetOffset UpperSideband { get; set; }
        }
        public enum TestLimitExceptionType
        {
            MDS50,
            Off,
            Custom,
            ListSweep,
            Extended,
            Multicarrier,
            Adaptive,
        }
        public class TransRefPowerType
        {
            public static BriroDor.MAC.Orfs.TransRefPowerType PowerVsTime { get; set; }
            public static BriroDor.MAC.Orfs.TransRefPowerType RMS { get; set; }
        }
    }
}
