// Stand-in for the host platform's VSA engine: OActiveIDThresholdSetModeIndex (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class OActiveIDThresholdSetModeIndex
    {
    }
}
