// Stand-in for the host platform's services: ArraySorting (BriroDor.Application).
namespace BriroDor.Application
{
    public class ArraySorting
    {
        public void StableIncremental(double[] x, double[] y) { }
    }
}
