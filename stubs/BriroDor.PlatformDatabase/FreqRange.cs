// Stand-in for the host platform's services: FreqRange (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FreqRange
    {
        public double Start { get; set; }
        public double Stop { get; set; }
        public FreqRange(double startFreq, double stopFreq) { }
        public FreqRange() { }
    }
}
