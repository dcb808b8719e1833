/*
 * Pairs a carrier index with a carrier frequency as two public fields.
 */
namespace BriroDor.Measurements.Acpr
{
    public class IndexAndFreqOffset
    {
        public int index;
        public double carrierFreq;
    }
}
