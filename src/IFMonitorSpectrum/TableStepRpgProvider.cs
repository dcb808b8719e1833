using BriroDor.InstInterfaces;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// Steps through a sorted ascending table of allowed values; the data dictionary argument is
    /// not kept.
    /// </summary>
    public class TableStepRpgProvider : INumericSequenceProvider<double>
    {
        // this is the data structure that holds the table of allowed values
        double[] m_table;

        /// @brief constructor
        /// ---------------------------------------------------
        /// \n
        /// @param data is the databictionary
        /// \n
        /// @param table is the table of values contained within
        /// --------------------------------------------------------
        public TableStepRpgProvider(IDataDictionary data, double[] table)
        {
            m_table = table;
        }

        /// @brief returns the Next Value
        public double GetNextValue(double curVal, int numTicks)
        {
            int inext = 0;
            int index;

            // determine index of next value
            if (curVal > m_table[m_table.Length - 1])
            {
                index = m_table.Length - 1;
            }
            else if (curVal < m_table[0])
            {
                index = 0;
            }
            else
            {
                // search for next index
                while (curVal != m_table[inext])
                {
                    inext++;
                }
                // Example: at index 3 of a 10-entry table, +9 ticks clamps to index 9 and -5
                // clamps to index 0.
                index = inext + numTicks;
                if (index >= m_table.Length)
                {
                    index = m_table.Length - 1;
                }
                else if (index < 0)
                {
                    index = 0;
                }
            }
            return m_table[index];
        }

    }
}
