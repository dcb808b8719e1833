// Stand-in for the host platform's data model: LteAdvSemAcquisitionNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteAdvSemAcquisitionNames
    {
        public const string AllocationBreakPoint = "AllocationBreakPoint";
        public const string CarrierAllocation = "CarrierAllocation";
        public const string CarrierIndex = "CarrierIndex";
        public const string CarrierRefFreq = "CarrierRefFreq";
        public const string ComponentCarrierFreqOffsetArray = "ComponentCarrierFreqOffsetArray";
        public const string MeasAllRefCarriers = "MeasAllRefCarriers";
        public const string MeasureCarrier = "MeasureCarrier";
        public const string NumComponentCarriers = "NumComponentCarriers";
        public const string PowerReferenceType = "PowerReferenceType";
        public const string SweepTypeRule = "SweepTypeRule";
    }
}
