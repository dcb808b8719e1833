/*
 * Fills the noise-source frequency list and two per-frequency tables for the N4000A model. It sets
 * only the protected arrays of NoiseSourceSpecBase and does no lookup of its own. The values are
 * constants written at construction.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Represents a UI specification specific to the N4000A
    /// </summary>
    public class N4000A : NoiseSourceSpecBase
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public N4000A()
        {
            // Eighteen points, from 1.0e9 to 18.0e9 in steps of 1.0e9. Both tables below hold one
            // entry per point, in the same order.
            m_FreqList = new double[] { 1.0e9, 2.0e9, 3.0e9, 4.0e9, 5.0e9, 6.0e9, 7.0e9, 8.0e9, 9.0e9, 10.0e9, 11.0e9, 12.0e9, 13.0e9, 14.0e9, 15.0e9, 16.0e9, 17.0e9, 18.0e9 };
            // ENR uncertainty table with 18 entries, so that position i lines up with
            // m_FreqList[i].
            m_EnrUncertaintyTable = new float[] 
                { 0.087f, 0.106f, 0.086f, 0.081f, 0.103f, 0.087f, 0.088f, 0.092f, 
                  0.082f, 0.079f, 0.085f, 0.120f, 0.088f, 0.125f, 0.097f, 0.103f, 0.098f, 0.14f  };

            // Match table with 18 entries, also aligned with m_FreqList by position.
            m_MatchTable = new float[] 
                { 0.004f, 0.007f, 0.011f, 0.014f, 0.018f, 0.024f, 0.029f, 0.032f, 
                  0.03f,  0.025f, 0.022f, 0.023f, 0.026f, 0.030f, 0.033f, 0.03f,  0.023f, 0.023f    };    
        }
    }
}
