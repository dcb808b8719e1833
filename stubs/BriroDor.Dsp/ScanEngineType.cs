// Stand-in for the host platform's measurement engines and signal processing: ScanEngineType (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum ScanEngineType
    {
        Stepped,
        TimeDomainScan,
        Swept,
    }
}
