// Stand-in for the host platform's data model: AmplitudeCorrections (BriroDor.Types).
namespace BriroDor.Types
{
    public class AmplitudeCorrections
    {
        public double GetAmplitudeCorrection(double frequency, global::BriroDor.Types.RfInputPort inputPort) { return default; }
    }
}
