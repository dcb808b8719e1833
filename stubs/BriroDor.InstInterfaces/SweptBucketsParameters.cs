// Stand-in for the host platform's data model: SweptBucketsParameters (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SweptBucketsParameters
    {
    }
}
