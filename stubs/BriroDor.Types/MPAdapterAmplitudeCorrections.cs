// Stand-in for the host platform's data model: MPAdapterAmplitudeCorrections (BriroDor.Types).
namespace BriroDor.Types
{
    public class MPAdapterAmplitudeCorrections
    {
        public double GetMPAdapterAmplitudeCorrection(double p0, global::BriroDor.Types.MultiportAdapterInputPort p1) { return default; }
    }
}
