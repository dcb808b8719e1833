// Stand-in for the host platform's command (SCPI) and UI layer: ProcCommon (Keysight.Ccl.Lib.Common).
namespace Keysight.Ccl.Lib.Common
{
    public class ProcCommon
    {
        public static double GetSymbolRate(int a0) { return default; }
    }
}
