// Stand-in for the host platform's services: FftBucketProviderEmcTime (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class FftBucketProviderEmcTime
    {
        public static object GetBandLock(object centerFrequency) => default;
    }
}
