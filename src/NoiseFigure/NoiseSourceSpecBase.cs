/*
 * Base spec for a noise source, made of three parallel tables (frequencies, ENR uncertainty,
 * match) that subclasses fill. The tables are read through UncertCalcUtils.GetSpecValueFromTable,
 * which holds the end values outside the frequency range and interpolates inside it.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseSourceSpecBase : INoiseSourceSpec
    {
        #region Protected fields

        protected double[] m_FreqList;
        protected float[] m_EnrUncertaintyTable;
        protected float[] m_MatchTable;

        #endregion

        #region Methods

        public virtual float GetEnrUncertainty(double freq)
        {
            return UncertCalcUtils.GetSpecValueFromTable(freq, m_FreqList, m_EnrUncertaintyTable);
        }

        public virtual float GetMatch(double freq)
        {
            return UncertCalcUtils.GetSpecValueFromTable(freq, m_FreqList, m_MatchTable);
        }

        #endregion
    }
}
