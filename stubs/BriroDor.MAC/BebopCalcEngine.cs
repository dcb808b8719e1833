// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngine (BriroDor.MAC), the
// base of the standards' calculation engines whose output a multi-standard measurement collects.
namespace BriroDor.MAC
{
    public class BebopCalcEngine : BriroDor.MAC.Msr.CalcEngineBase
    {
    }
}
