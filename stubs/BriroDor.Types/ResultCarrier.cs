// Stand-in for the host platform's data model: ResultCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public class ResultCarrier
    {
        public double Power { get; set; }
        public double Psd { get; set; }
        public double PeakPower { get; set; }
    }
}
