// Stand-in for the host platform's measurement engines and signal processing: EVDOMacUitilities (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EVDOMacUitilities
    {
        public static double SpreadingCodeLevelToSymbolRate(int codeLevel) { return default; }
    }
}
