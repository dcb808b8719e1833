// Stand-in for the host platform's data model: TdEvmMeasResultSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class TdEvmMeasResultSerializer
    {
    }
}
