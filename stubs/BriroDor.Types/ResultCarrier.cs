// Stand-in for the host platform's data model: ResultCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public class ResultCarrier
    {
        public object Power { get; set; }
        public object Psd { get; set; }
        public double PeakPower { get; set; }
    }
}
