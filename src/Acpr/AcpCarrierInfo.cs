/*
 * Holds a carrier's center frequency, spacing and center-to-block-edge frequency distance.
 */
namespace BriroDor.Measurements.Acpr
{
    public class AcpCarrierInfo      
    {
        public double CenterFrequency { get; set; }
        public double Spacing { get; set; }
        public double FreqFromCenterToBlockEdge { get; set; }
    }
}
