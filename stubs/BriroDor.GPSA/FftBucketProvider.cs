// Stand-in for the host platform's services: FftBucketProvider (BriroDor.GPSA), the provider of
// FFT acquisition buckets, with its simulation and recording settings. It acquires nothing here,
// so the diagnostic list of IF gains it used is empty.
namespace BriroDor.GPSA
{
    public class FftBucketProvider
    {
        public enum SimulationMode
        {
            File,
        }

        public SimulationMode SimMode { get; set; }

        public bool RecordData { get; set; }

        public bool[] DIAGLastGainUsed()
        {
            return new bool[0];
        }
    }
}
