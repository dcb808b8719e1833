// Stand-in for the host platform's measurement engines and signal processing: BurstInfoSel (BriroDor.MAC.SpectralFlatnessBebopHandler).
namespace BriroDor.MAC.SpectralFlatnessBebopHandler
{
    public class BurstInfoSel
    {
    }
}
