// Stand-in for the host platform's measurement engines and signal processing: NonContiguousRegion (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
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
}
