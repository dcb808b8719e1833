// Stand-in for the host platform's services: DataObjectNames (BriroDor.Platform).
namespace BriroDor.Platform
{
    public class DataObjectNames
    {
    }
}
