// Stand-in for the host platform's data model: MsrPresetCarrierConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MsrPresetCarrierConstants
    {
    }
}
