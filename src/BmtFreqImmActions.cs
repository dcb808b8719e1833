using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class serves as a container for implementation of sets center frequency to
    /// "Bmt frequency" Immediate actions.
    /// </summary>
    internal class BmtFreqImmActions
    {
        private IFrequencyParameter m_centerFrequency;
        private IDoubleParameterArray m_bmtFrequencyArray;

        internal BmtFreqImmActions(IFrequencyParameter centerFrequency, IDoubleParameterArray bmtFrequencyArray)
        {
            m_centerFrequency = centerFrequency;
            m_bmtFrequencyArray = bmtFrequencyArray;
        }

        /// <summary>
        /// Index 0 of the BmtFrequency array is taken as the bottom frequency; the array must hold
        /// at least three entries for all three commands.
        /// </summary>
        internal void SetBottomFrequencyToCenter()
        {
            m_centerFrequency.Value = m_bmtFrequencyArray[0].Value;
        }

        internal void SetMiddleFrequencyToCenter()
        {
            // Index 1 is taken as the middle frequency.
            m_centerFrequency.Value = m_bmtFrequencyArray[1].Value;
        }

        internal void SetTopFrequencyToCenter()
        {
            // Index 2 is taken as the top frequency.
            m_centerFrequency.Value = m_bmtFrequencyArray[2].Value;
        }
    }
}
