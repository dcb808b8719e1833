// Stand-in for the host platform's measurement engines and signal processing: RfPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class RfPower : MacSweptMeasBase
    {
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public bool RfInputRanging { get; set; }
        public BriroDor.GpsaEngine.Trace Trace { get; set; }
        public double TracePeak { get; set; }
        public bool UsePowerMeter { get; set; }
    }
}
