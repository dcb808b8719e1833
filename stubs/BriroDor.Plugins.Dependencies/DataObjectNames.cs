// Stand-in for the host platform's services: DataObjectNames (BriroDor.Plugins.Dependencies).
namespace BriroDor.Plugins.Dependencies
{
    public class DataObjectNames
    {
    }
}
