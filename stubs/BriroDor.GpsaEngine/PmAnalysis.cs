// Stand-in for the host platform's measurement engines and signal processing: PmAnalysis (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class PmAnalysis
    {
        public enum PmMeasState
        {
        }
    }
}
