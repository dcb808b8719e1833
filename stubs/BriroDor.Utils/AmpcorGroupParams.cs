// Stand-in for the host platform's services: AmpcorGroupParams (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AmpcorGroupParams
    {
        public int AmpcorGroupRangeNum { get; set; }
        public bool IsAmpCorOn { get; set; }
        public int Points { get; set; }
        public double StartFreq { get; set; }
        public double StopFreq { get; set; }
        public double SweepTime { get; set; }
    }
}
