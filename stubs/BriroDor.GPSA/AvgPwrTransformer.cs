// Stand-in for the host platform's services: AvgPwrTransformer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class AvgPwrTransformer
    {
        public void Transform(object a0, int a1, int a2, object a3, int a4, double a5, bool a6) { }
    }
}
