// Stand-in for the host platform's services: MaxTransformer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class MaxTransformer
    {
        public void Transform(object inTrace, int a1, int a2, object outTrace, int overlap, double ampOffset, bool a6) { }
    }
}
