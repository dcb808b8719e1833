// Stand-in for the host platform's measurement engines and signal processing: ModulationModes (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ModulationModes
    {
        QPSK,
        QAM16,
        QAM64,
    }
}
