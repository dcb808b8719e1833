/*
 * Contract for a factory whose CreateRquest method returns an ISweptBucketRequestWrapper.
 */
namespace BriroDor.Measurements
{
    public interface ISweptBucketRequestWrapperFactory
    {
        ISweptBucketRequestWrapper CreateRquest();
    }
}
