// Stand-in for the host platform's data model: NdBPoint (BriroDor.Data).
namespace BriroDor.Data
{
    public class NdBPoint
    {
        public bool Active { get; set; }
        public double Threshold { get; set; }
        public bool Valid { get; set; }
        public double PulseWidth { get; set; }
        public double LeftPointX { get; set; }
        public double RightPointX { get; set; }
    }
}
