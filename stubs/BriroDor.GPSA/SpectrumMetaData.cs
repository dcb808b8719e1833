// Stand-in for the host platform's services: SpectrumMetaData (BriroDor.GPSA), the settings a spectrum trace was measured with; it keeps what it is given.
namespace BriroDor.GPSA
{
    public class SpectrumMetaData
    {

        public double atten { get; set; }
        public BriroDor.Types.AverageType averType { get; set; }
        public BriroDor.Types.Detector detector { get; set; }
        public double extAmpGain { get; set; }
        public double extRefFreq { get; set; }
        public BriroDor.GPSA.FftIfGainUI fftIfGain { get; set; }
        public double fftWidth { get; set; }
        public BriroDor.Dsp.FftWindow fftWindowType { get; set; }
        public bool forceTimeDomain { get; set; }
        public BriroDor.Types.InputCoupling inputCoupling { get; set; }
        public BriroDor.Types.PhaseNoiseOpt phaseNoiseOpt { get; set; }
        public BriroDor.Types.PreampBand preampBand { get; set; }
        public bool preampState { get; set; }
        public double rbw { get; set; }
        public BriroDor.GPSA.RbwFilterBw rbwFilterBW { get; set; }
        public BriroDor.GPSA.RbwShape rbwShape { get; set; }
        public double rflOffset { get; set; }
        public BriroDor.Types.RFSignalInput signalInput { get; set; }
        public double startFreq { get; set; }
        public double stopFreq { get; set; }
        public double sweepTime { get; set; }
        public BriroDor.Types.AcquisitionTech sweepType { get; set; }
        public Keysight.SA.Data.LowHigh sweptIfGain { get; set; }
        public double triggerDelay { get; set; }
        public double triggerLevel { get; set; }
        public BriroDor.Types.Slope triggerSlope { get; set; }
        public BriroDor.Types.TriggerSource triggerSource { get; set; }
        public double vbw { get; set; }
        public BriroDor.Types.ScaleType xscaleType { get; set; }
    }
}
