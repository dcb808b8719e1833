// Stand-in for the host platform's data model: MaxPowerReferenceCollector (Keysight.SA.Data), the
// reference taken from the strongest carrier of the blocks listed (carrier indices per block).
namespace Keysight.SA.Data
{
    public class MaxPowerReferenceCollector : IReferenceCollector
    {
        public global::System.Collections.Generic.List<global::System.Collections.Generic.List<int?>> BlockInformationTable { get; set; }
        public global::System.Collections.Generic.IList<int?> IntegratedCarrierIndices { get; set; }
        public double PowerInDBm { get; set; } = double.NaN;
        public double PsdInDBmPerHz { get; set; } = double.NaN;
    }
}
