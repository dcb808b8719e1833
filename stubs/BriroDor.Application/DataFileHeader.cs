// Stand-in for the host platform's services: DataFileHeader (BriroDor.Application).
namespace BriroDor.Application
{
    public class DataFileHeader
    {
    }
}
