/*
 * Fills the noise-source frequency list and the ENR uncertainty and match tables for the N4002A
 * model. Its grid runs further than the other two models, and the base class NoiseSourceSpecBase
 * receives all three arrays.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Represents a UI specification specific to the N4002A
    /// </summary>
    public class N4002A : NoiseSourceSpecBase
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public N4002A()
        {
            // Twenty-six points, from 1.0e9 to 26.0e9 in steps of 1.0e9. Each table below must
            // keep exactly 26 entries to stay aligned.
            m_FreqList = new double[] { 1.0e9, 2.0e9, 3.0e9, 4.0e9, 5.0e9, 6.0e9, 7.0e9, 8.0e9, 9.0e9, 10.0e9, 11.0e9, 12.0e9, 13.0e9, 14.0e9, 15.0e9, 16.0e9, 17.0e9, 18.0e9, 19.0e9, 20.0e9, 21.0e9, 22.0e9, 23.0e9, 24.0e9, 25.0e9, 26.0e9 };
            // Twenty-six ENR uncertainty entries, one per frequency point.
            m_EnrUncertaintyTable = new float[] 
                { 0.082f, 0.100f, 0.080f, 0.077f, 0.099f, 0.082f, 0.081f, 0.084f,
                  0.075f, 0.072f, 0.077f, 0.105f, 0.084f, 0.109f, 0.087f, 0.102f, 0.09f, 0.097f, 0.099f, 0.100f, 0.098f, 0.11f, 0.106f, 0.106f, 0.099f, 0.11f };
            // The first 18 entries match the N4001A table. The eight entries for 19.0e9 through
            // 26.0e9 are all 0.150.
            m_MatchTable = new float[] 
                { 0.015f, 0.019f, 0.026f, 0.027f, 0.030f, 0.026f, 0.016f, 0.021f, 
                  0.021f, 0.017f, 0.020f, 0.027f, 0.025f, 0.030f, 0.035f, 0.034f, 0.047f, 0.051f, 0.150f, 0.150f, 0.150f, 0.150f, 0.150f, 0.150f, 0.150f, 0.150f };
        }
    }
}
