// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineLteAdv (BriroDor.MAC.LteAdv).
namespace BriroDor.MAC.LteAdv
{
    public class BebopCalcEngineLteAdv
    {
    }
}
