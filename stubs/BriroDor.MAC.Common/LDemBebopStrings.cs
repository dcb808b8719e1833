// Stand-in for the host platform's measurement engines and signal processing: LDemBebopStrings (BriroDor.MAC.Common).
namespace BriroDor.MAC.Common
{
    public class LDemBebopStrings
    {
    }
}
