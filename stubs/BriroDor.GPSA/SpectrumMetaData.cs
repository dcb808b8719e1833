// Stand-in for the host platform's services: SpectrumMetaData (BriroDor.GPSA), the settings a spectrum trace was measured with; it keeps what it is given.
namespace BriroDor.GPSA
{
    public class SpectrumMetaData
    {

        public double atten;
        public BriroDor.Types.AverageType averType;
        public BriroDor.Types.Detector detector;
        public double extAmpGain;
        public double extRefFreq;
        public BriroDor.GPSA.FftIfGainUI fftIfGain;
        public double fftWidth;
        public BriroDor.Dsp.FftWindow fftWindowType;
        public bool forceTimeDomain;
        public BriroDor.Types.InputCoupling inputCoupling;
        public BriroDor.Types.PhaseNoiseOpt phaseNoiseOpt;
        public BriroDor.Types.PreampBand preampBand;
        public bool preampState;
        public double rbw;
        public BriroDor.GPSA.RbwFilterBw rbwFilterBW;
        public BriroDor.GPSA.RbwShape rbwShape;
        public double rflOffset;
        public BriroDor.Types.RFSignalInput signalInput;
        public double startFreq;
        public double stopFreq;
        public double sweepTime;
        public BriroDor.Types.AcquisitionTech sweepType;
        public Keysight.SA.Data.LowHigh sweptIfGain;
        public double triggerDelay;
        public double triggerLevel;
        public BriroDor.Types.Slope triggerSlope;
        public BriroDor.Types.TriggerSource triggerSource;
        public double vbw;
        public BriroDor.Types.ScaleType xscaleType;
    }
}
