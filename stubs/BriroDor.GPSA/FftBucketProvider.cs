// Stand-in for the host platform's services: FftBucketProvider (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class FftBucketProvider
    {
        public enum SimulationMode
        {
        }
    }
}
