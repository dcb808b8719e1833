// Stand-in for the host platform's services: IXYData (BriroDor.GPSA), a trace's data as
// x and y arrays of equal length.
namespace BriroDor.GPSA
{
    public interface IXYData
    {
        double XStart { get; }
        double XStop { get; }
        double[] X { get; }
        double[] Y { get; }
        int NumPoints { get; }
        double XRange { get; }
        double BucketSize { get; }
        double FindX(double x);
        double FindBucket(double x);
    }
}
