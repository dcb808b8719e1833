// Stand-in for the host platform's services: AcpChannelParametersConverter (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class AcpChannelParametersConverter
    {
        public void Execute() { }
        public global::System.Collections.ArrayList ChannelParametersTable { get; set; }
        public object ManualPowerReference { get; set; }
        public object ManualPsdReference { get; set; }
        public object PowerRefType { get; set; }
        public bool UseCarrierAsReference { get; set; }
    }
}
