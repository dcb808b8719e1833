/*
 * Steps a spread code length through 1, 2, 4, 8, 16 by repeating a single up or down step once for
 * each unit of stepCount; a count of zero returns the value unchanged. Unlike the RPG provider,
 * values between table entries are accepted.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;

namespace BriroDor.Measurements
{
    public class SpreadCodeLengthStepProvider : INumericSequenceProvider
    {
        static readonly double[] m_upTable = { 1, 2, 4, 8, 16 };
        static readonly double[] m_downTable = { 16, 8, 4, 2, 1 };

        public SpreadCodeLengthStepProvider() { }

        public double GetNextValue(double currentValue, int stepCount)
        {
            if (stepCount < 0)
            {
                for (int i = 0; i < (-1 * stepCount); i++)
                {
                    currentValue = GetNextValueDown(currentValue);
                }
            }
            else if (stepCount > 0)
            {
                for (int i = 0; i < stepCount; i++)
                {
                    currentValue = GetNextValueUp(currentValue);
                }
            }

            return currentValue;
        }

        private double GetNextValueUp(double currentValue)
        {                        
            int i = 0;
            for (; (i < m_upTable.Length); i++)
            {
                // Picks the first entry strictly above the value, so 3 gives 4 and 4 gives 8.
                if (currentValue < m_upTable[i])
                {
                    break;
                }
            }

            // Nothing above the value, as for 16 or 20, clamps to 16.
            if (i == m_upTable.Length)
            {
                --i;
            }

            return m_upTable[i];
        }

        private double GetNextValueDown(double currentValue)
        {            
            
            int i = 0;
            for(; (i < m_downTable.Length) ; i++)
            {
                // The descending table yields the first entry strictly below the value, so 5 gives
                // 4; at 1 or below, the check after the loop returns 1.
                if (currentValue > m_downTable[i])
                    break;
            }
            
            if (i == m_downTable.Length)
            {
                --i;
            }

            return m_downTable[i];
        }
    }
}
