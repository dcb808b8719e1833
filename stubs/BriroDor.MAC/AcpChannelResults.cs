// Stand-in for the host platform's measurement engines and signal processing: AcpChannelResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AcpChannelResults
    {
        public double AbsolutePower { get; set; }
        public double AbsolutePsd { get; set; }
        public bool Enabled { get; set; }
        public double IntegBw { get; set; }
        public bool IsCarrier { get; set; }
        public bool IsCarrierPowerPresent { get; set; }
        public string Name { get; set; }
        public System.Collections.Generic.List<int> ReferenceBlockIndices { get; set; }
        public System.Collections.Generic.List<int?> ReferenceCarrierIndices { get; set; }
        public double ReferencePowerInDbm { get; set; }
        public double ReferencePsdInDbmPerHz { get; set; }
        public double RelativePower { get; set; }
        public double RelativePsd { get; set; }
    }
}
