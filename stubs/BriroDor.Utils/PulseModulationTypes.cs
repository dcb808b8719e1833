// Stand-in for the host platform's services: PulseModulationTypes (BriroDor.Utils).
namespace BriroDor.Utils
{
    // Codes of the pulse table's modulation column: 2 is triangular FM, 3 (Barker) and above are chip coded.
    public enum PulseModulationTypes
    {
        BarkerCode = 3,
        FsK = 3,
        TriangularFM = 2,
    }
}
