// Stand-in for the host platform's services: FileHeader (Keysight.SA).
namespace Keysight.SA
{
    public class FileHeader
    {
    }
}
