// Stand-in for the host platform's data model: LteEvmMeasDescriptorBase (BriroDor.Data).
namespace BriroDor.Data
{
    public class LteEvmMeasDescriptorBase
    {
    }
}
