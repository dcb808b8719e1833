// Stand-in for the host platform's services: FftBucketProviderEmcTime (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class FftBucketProviderEmcTime
    {
    }
}
