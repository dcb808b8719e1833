// Stand-in for the host platform's data model: MPAdapterAmplitudeCorrections (BriroDor.Types).
namespace BriroDor.Types
{
    public class MPAdapterAmplitudeCorrections
    {
        public double GetMPAdapterAmplitudeCorrection(double frequency, global::BriroDor.Types.MultiportAdapterInputPort inputPort) { return default; }
    }
}
