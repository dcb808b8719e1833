// Stand-in for the host platform's services: FftSweepSpec (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FftSweepSpec
    {
        public double cf { get; set; }
        public double chunkSpacing { get; set; }
        public int coverageSpan { get; set; }
    }
}
