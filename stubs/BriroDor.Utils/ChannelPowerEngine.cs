// Stand-in for the host platform's services: ChannelPowerEngine (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ChannelPowerEngine
    {
        public void AddParentArrayManagerObserver(object observer) { }
        public void Dispose() { }
        public void Execute() { }
        public void Setup() { }
        public sbyte ChannelPower { get; set; }
        public object IbwCenterFrequency { get; set; }
        public object IntegrationBW { get; set; }
        public object NoiseBW { get; set; }
        public object PowerSpectralDensity { get; set; }
        public object PsdBW { get; set; }
        public object ResolutionBW { get; set; }
        public object TraceData { get; set; }
        public object TraceDataLength { get; set; }
        public double TraceStartFrequency { get; set; }
        public double TraceStopFrequency { get; set; }
    }
}
