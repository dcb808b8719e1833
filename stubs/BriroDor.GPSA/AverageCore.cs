// Stand-in for the host platform's services: AverageCore (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class AverageCore
    {
    }
}
