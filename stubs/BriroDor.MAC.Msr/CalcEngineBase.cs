// Stand-in for the host platform's measurement engines and signal processing: CalcEngineBase (BriroDor.MAC.Msr),
// the settings that every calculation engine of a capture carries: its parameters, where its output goes,
// the bebop configuration it runs and the averaging of its runs.
namespace BriroDor.MAC.Msr
{
    public class CalcEngineBase
    {
        public int AverageNumber { get; set; }
        public BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public System.Collections.Hashtable ParameterData { get; set; }
        public int RunNumber { get; set; }
        public BriroDor.Types.MsrBopConfiguration ThreadOutputDataKey { get; set; }
    }
}
