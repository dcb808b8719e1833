// Stand-in for the host platform's services: AvgPwrTransformer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class AvgPwrTransformer
    {
    }
}
