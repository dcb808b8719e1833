// Stand-in for the host platform's data model: Asset (BriroDor.Data).
namespace BriroDor.Data
{
    public class Asset
    {
    }
}
