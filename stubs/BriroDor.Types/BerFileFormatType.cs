// Stand-in for the host platform's data model: BerFileFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public class BerFileFormatType
    {
    }
}
