// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngine (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopCalcEngine
    {
        public BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public System.Collections.Hashtable CalcEngineOutputData { get; set; }
    }
}
