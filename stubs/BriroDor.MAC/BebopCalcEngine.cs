// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopCalcEngine : BriroDor.MAC.Msr.CalcEngineBase
    {
    }
}
