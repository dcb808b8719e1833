using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Steps through the three allowed frame capture intervals, clamping at both ends.
    /// </summary>
    [DesignerCategory("")]
	public class FrameCaptureIntervalSequenceProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        #region Data Member
        private readonly double[] m_CaptureInterval = new double[3];
        #endregion

        #region Constructor
        
        /// <summary>
        /// FrameCaptureIntervalSequenceProvider constructor
        /// </summary>
        public FrameCaptureIntervalSequenceProvider()
        {
            // These must stay ascending and match the quantizer's snap points so stepping and
            // entry agree.
            m_CaptureInterval[0] = .067;
            m_CaptureInterval[1] = .2;
            m_CaptureInterval[2] = 1.0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method provides FrameCaptureInterval acceptable values by user
        /// This method is needed by RPG 
        /// </summary>
        /// <param name="currentValue">double <see cref="Double"/>the current 
        /// FrameCaptureInterval value by user</param>
        /// <param name="stepCount">int <see cref="Int32"/>the position index of the 
        /// current FrameCaptureInterval value in its sequence</param>
        /// <returns> double <see cref="Double"/>the FrameCaptureInterval value in its acceptable value sequence</returns>
        public double GetNextValue(double currentValue, int stepCount)
        {
            int _index;

            // 1. Find the index value
            double minIntervalDifference = double.PositiveInfinity;
            int minIntervalIndex = 0;
            for (int index = 0; index < m_CaptureInterval.Length; index++)
            {
                double interval = m_CaptureInterval[index] - currentValue;

                // A strict less-than means a tie between two neighbours resolves to the lower
                // index.
                if (Math.Abs(interval) < minIntervalDifference)
                {
                    minIntervalDifference = Math.Abs(interval);
                    minIntervalIndex = index;
                }
            }

            // 2. step count
            _index = minIntervalIndex + stepCount;

            // 3. to make sure the new value is in the range
            if (_index < 0)
                _index = 0;
            else if (_index >= m_CaptureInterval.Length)
                _index = (m_CaptureInterval.Length - 1);

            return m_CaptureInterval[_index];
        }
        #endregion
    }
}
