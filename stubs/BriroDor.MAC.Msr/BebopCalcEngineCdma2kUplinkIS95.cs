// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineCdma2kUplinkIS95 (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class BebopCalcEngineCdma2kUplinkIS95 : global::BriroDor.MAC.BebopCalcEngine
    {
        public BebopCalcEngineCdma2kUplinkIS95() { }
    }
}
