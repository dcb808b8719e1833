// Stand-in for the host platform's measurement engines and signal processing: CalcEngineBase (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class CalcEngineBase
    {
        public int RunNumber { get; set; }
    }
}
