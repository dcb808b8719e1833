// Stand-in for the host platform's measurement engines and signal processing: DiagHardbopCalcEngine (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class DiagHardbopCalcEngine
    {
    }
}
