// Stand-in for the host platform's data model: BerPNDataType (BriroDor.Types).
namespace BriroDor.Types
{
    public class BerPNDataType
    {
    }
}
