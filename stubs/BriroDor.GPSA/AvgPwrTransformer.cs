// Stand-in for the host platform's services: AvgPwrTransformer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class AvgPwrTransformer
    {
        public void Transform(object inTrace, int a1, int a2, object outTrace, int averageCount, double ampOffset, bool a6) { }
    }
}
