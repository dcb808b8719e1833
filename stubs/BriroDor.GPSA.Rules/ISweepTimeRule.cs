// Stand-in for the host platform's services: ISweepTimeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public interface ISweepTimeRule
    {
        double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object a7);
        double CalcSweptAcqSweepTime(double startFreq, double stopFreq, double rbw, double vbw, int points, global::BriroDor.Types.Detector detector, global::BriroDor.GPSA.SwpTimeAutoRule autoRule, object gateMethod, bool gateState, double gateDelay, global::BriroDor.Types.GateControl gateControl, object loMode, bool rfPreselState, object bandLock, object signalInput, object inputPort, object mixerSetup, bool usePreselector, object chirp, object imageProtect, bool ifDithering, bool imageProtection);
    }
}
