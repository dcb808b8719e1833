/*
 * The Delay, Power, MeanAoA, MeanAoD, Phase and Enable of one fading path, all zero or false until
 * set.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    public class FadingPath
    {
        #region Public members

        public int Delay;

        public double Power = 0.0;

        public double MeanAoA = 0.0;

        public double MeanAoD = 0.0;

        public double Phase = 0.0;        

        public bool Enable;

        #endregion
    }
}
