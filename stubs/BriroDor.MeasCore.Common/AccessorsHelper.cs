// Stand-in for the host platform's services: AccessorsHelper (BriroDor.MeasCore.Common).
namespace BriroDor.MeasCore.Common
{
    public class AccessorsHelper
    {
    }
}
