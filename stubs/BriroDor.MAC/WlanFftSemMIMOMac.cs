// Stand-in for the host platform's measurement engines and signal processing: WlanFftSemMIMOMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanFftSemMIMOMac : WlanFftSemMac
    {
        public int AccumulationCount { get; set; }
        public BriroDor.MAC.AccumulationMode AccumulationMode { get; set; }
        public bool FFTSemMBurstDetect { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.Types.WlanMimoType SemMIMOType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] SemSpectrumMIMOChanV { get; set; }
    }
}
