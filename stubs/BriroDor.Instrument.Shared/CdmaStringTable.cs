// Stand-in for the host platform's physics and hardware layer: CdmaStringTable (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class CdmaStringTable
    {
        public static string RL_MS_ScpiSuffix { get; set; }
    }
}
