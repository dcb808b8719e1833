// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineNBIoT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopCalcEngineNBIoT
    {
    }
}
