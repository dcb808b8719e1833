// Stand-in for the host platform's services: PulseModulationTypes (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum PulseModulationTypes
    {
        BarkerCode,
        FsK,
        TriangularFM,
    }
}
