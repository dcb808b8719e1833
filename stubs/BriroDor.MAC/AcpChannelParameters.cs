// Stand-in for the host platform's measurement engines and signal processing: AcpChannelParameters (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AcpChannelParameters
    {
        public System.Collections.Generic.List<System.Collections.Generic.IList<int?>> BlockInformationsTable { get; set; }
        public int? CarrierIndex { get; set; }
        public double CenterFrequency { get; set; }
        public bool ContributeToCarrierTotalPower { get; set; }
        public BriroDor.MAC.AclrEnum.FilterType FilterType { get; set; }
        public double InfoBW { get; set; }
        public bool InfoBwMode { get; set; }
        public double IntegBW { get; set; }
        public bool IsCarrier { get; set; }
        public bool IsCarrierPowerPresent { get; set; }
        public bool IsEnable { get; set; }
        public bool IsLeftSideOffset { get; set; }
        public bool IsLeftmostCarrier { get; set; }
        public bool IsReference { get; set; }
        public bool IsRightSideOffset { get; set; }
        public bool IsRightmostCarrier { get; set; }
        public string Name { get; set; }
        public System.Collections.Generic.List<int> ReferenceBlockIndices { get; set; }
        public System.Collections.Generic.List<int?> ReferenceCarrierIndices { get; set; }
        public double ReferenceManualPowerInDbm { get; set; }
        public double ReferenceManualPsdInDbmPerHz { get; set; }
        public int ReferenceToIndex { get; set; }
        public BriroDor.MAC.AcpReferencePowerKeeper.SpecifyReferenceType ReferenceType { get; set; }
        public double RrcFilterAlpha { get; set; }
        public bool RrcFilterState { get; set; }
        public double VideoBW { get; set; }
        public AcpChannelParameters() { }
    }
}
