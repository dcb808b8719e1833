// Stand-in for the host platform's services: MaxTransformer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class MaxTransformer
    {
    }
}
