/*
 * Fills the noise-source frequency list and the ENR uncertainty and match tables for the N4001A
 * model. It writes only the protected arrays inherited from NoiseSourceSpecBase.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Represents a UI specification specific to the N4001A
    /// </summary>
    public class N4001A : NoiseSourceSpecBase
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public N4001A()
        {
            // Same 18-point grid as the N4000A, from 1.0e9 to 18.0e9 in steps of 1.0e9.
            m_FreqList = new double[] { 1.0e9, 2.0e9, 3.0e9, 4.0e9, 5.0e9, 6.0e9, 7.0e9, 8.0e9, 9.0e9, 10.0e9, 11.0e9, 12.0e9, 13.0e9, 14.0e9, 15.0e9, 16.0e9, 17.0e9, 18.0e9 };
            // One ENR uncertainty value per frequency point, 18 in all, in the order of
            // m_FreqList.
            m_EnrUncertaintyTable = new float[] 
                { 0.084f, 0.104f, 0.081f, 0.08f, 0.102f, 0.082f, 0.083f, 0.084f,
                  0.078f, 0.075f, 0.079f, 0.107f, 0.085f, 0.112f, 0.085f, 0.103f, 0.098f, 0.146f };
            // Match values, 18 of them, aligned by position with m_FreqList.
            m_MatchTable = new float[] 
                { 0.015f, 0.019f, 0.026f, 0.027f, 0.030f, 0.026f, 0.016f, 0.021f, 
                  0.021f, 0.017f, 0.020f, 0.027f, 0.025f, 0.030f, 0.035f, 0.034f, 0.047f, 0.051f };
        }
    }
}
