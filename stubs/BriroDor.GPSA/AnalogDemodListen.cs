// Stand-in for the host platform's services: AnalogDemodListen (BriroDor.GPSA), the audio
// demodulation ("listen") of the analyzer: it keeps its settings; Execute starts the audio
// output, which has no speaker here.
namespace BriroDor.GPSA
{
    public class AnalogDemodListen
    {
        public AnalogDemodListen(Agilent.Physics.PhysicsRequestFactory physics)
        {
        }

        public bool Active { get; set; }
        public bool AnalogOut { get; set; }
        public bool AnalogOutConflict { get; set; }
        public bool AudioEnable { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelBandwidth { get; set; }
        public bool Continuous { get; set; }
        public double DeEmphasis { get; set; }
        public bool DeEmphasisEnable { get; set; }
        public double DemodTime { get; set; }
        public BriroDor.Types.DemodType DemodType { get; set; }
        public object HighPass { get; set; }
        public object IFBandwidth { get; set; }
        public bool IsEnforced { get; set; }
        public object LowPass { get; set; }
        public BriroDor.GPSA.RbwShape RbwShape { get; set; }
        public double ScaleFactor { get; set; }

        public void Execute()
        {
        }
    }
}
