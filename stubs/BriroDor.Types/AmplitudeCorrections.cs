// Stand-in for the host platform's data model: AmplitudeCorrections (BriroDor.Types).
namespace BriroDor.Types
{
    public class AmplitudeCorrections
    {
        public double GetAmplitudeCorrection(double p0, global::BriroDor.Types.RfInputPort p1) { return default; }
    }
}
