// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineNBIoT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopCalcEngineNBIoT : BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv
    {
        public bool IsLteEqFreqPerSlotActive { get; set; }
        public bool IsRawMainTimeActive { get; set; }
        public BebopCalcEngineNBIoT() { }
        public BebopCalcEngineNBIoT(BriroDor.MAC.ArrayManagerObserver arrayManagerObserver) { }
    }
}
