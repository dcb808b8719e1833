// Stand-in for the host platform's data model: ISDBTAnalyzeEvmSerialized (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISDBTAnalyzeEvmSerialized
    {
    }
}
