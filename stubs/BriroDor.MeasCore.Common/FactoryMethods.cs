// Stand-in for the host platform's services: FactoryMethods (BriroDor.MeasCore.Common).
namespace BriroDor.MeasCore.Common
{
    public class FactoryMethods
    {
    }
}
