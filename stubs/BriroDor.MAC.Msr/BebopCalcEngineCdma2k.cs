// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineCdma2k (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class BebopCalcEngineCdma2k : global::BriroDor.MAC.BebopCalcEngine
    {
        public BebopCalcEngineCdma2k() { }
    }
}
