/*
 * Supplies the next value for numeric step and knob controls that edit the per-offset inner
 * resolution bandwidth and video bandwidth of an ACP measurement. Each provider reads its inputs
 * from the shared data dictionary at call time, so its results follow the current filter type and
 * filter bandwidth settings. The RBW step provider walks fixed 1-3-10 tables and then fits the
 * result to the filter shape. The two knob providers index into tables from the dictionary's
 * platform database and clamp at the table ends. When the data a provider checks for is missing,
 * it returns the value it was given.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Steps the inner-offset RBW for one offset channel and device type. It starts from the RBW
    /// stored in the dictionary, not the control's value, and moves one table entry per step. It
    /// then adjusts the result for that offset's filter type and filter bandwidth.
    /// </summary>
    [DesignerCategory("")]
    public class InnerOffsetRbwStepProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider, Keysight.Ccl.Api.UI.INumericSequenceProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider
    {
        // ReSharper disable InconsistentNaming
        private static readonly double[] m_upTable =
            {
                1e0, 3e0, 10e0, 30e0, 100e0, 300e0, 1e3, 3e3, 10e3, 30e3, 100e3, 300e3, 1e6, 3e6, 8e6
            };
        /// <summary>
        /// Holds the same entries as the up table in descending order. The ends of the two tables,
        /// 8e6 and 1, bound every stepped value before the filter adjustments.
        /// </summary>
        private static readonly double[] m_downTable =
            {
                8e6, 3e6, 1e6, .3e6, .1e6, 30e3, 10e3, 3e3, 1e3, 3e2, 100.0, 30.0, 10.0, 3.0, 1.0
            };
        // ReSharper restore InconsistentNaming

        private RadioDevice m_deviceSelection;
        /// <summary>
        /// Cast to int and used as the index into each per-offset parameter array, so it must be a
        /// valid position in those arrays.
        /// </summary>
        private Offset m_channel;
        private IDataDictionary m_data;


        public InnerOffsetRbwStepProvider(RadioDevice deviceSelection, Offset channel, IDataDictionary data)
        {
            m_deviceSelection = deviceSelection;
            m_channel = channel;
            m_data = data;
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            Keysight.SA.Data.IEnumParameterArray<FilterType> innerOffsetFilterType;
            Keysight.SA.Data.IEnumParameterArray<FilterBW> innerOffsetFilterBw;
            Keysight.SA.Data.IFrequencyParameterArray innerOffsetResolutionBandwidth;

            // MS selects the MS-keyed arrays, and every other device value uses the BS keys.
            if (m_deviceSelection == RadioDevice.MS)
            {
                innerOffsetFilterType = m_data.SafeGet("AcpInnerOffsetFilterTypeArrayMS") as Keysight.SA.Data.IEnumParameterArray<FilterType>;
                innerOffsetFilterBw = m_data.SafeGet("AcpInnerOffsetFilterBandwidthArrayMS") as Keysight.SA.Data.IEnumParameterArray<FilterBW>;
                innerOffsetResolutionBandwidth = m_data.SafeGet("AcpInnerOffsetResolutionBandwidthArrayHW_MS") as Keysight.SA.Data.IFrequencyParameterArray;
            }
            else
            {
                innerOffsetFilterType = m_data.SafeGet("AcpInnerOffsetFilterTypeArrayBS") as Keysight.SA.Data.IEnumParameterArray<FilterType>;
                innerOffsetFilterBw = m_data.SafeGet("AcpInnerOffsetFilterBandwidthArrayBS") as Keysight.SA.Data.IEnumParameterArray<FilterBW>;
                innerOffsetResolutionBandwidth = m_data.SafeGet("AcpInnerOffsetResolutionBandwidthArrayHW_BS") as Keysight.SA.Data.IFrequencyParameterArray;
            }
            // A missing entry, or one of another type, becomes null through the as-casts, and the
            // caller's value is then returned unchanged.
            if (innerOffsetFilterType == null || innerOffsetFilterBw == null ||
                innerOffsetResolutionBandwidth == null)
            {
                return currentValue;
            }
            Keysight.SA.Data.IEnumParameter<FilterType> os = innerOffsetFilterType[(int)m_channel];
            Keysight.SA.Data.IEnumParameter<FilterBW> ofb = innerOffsetFilterBw[(int)m_channel];
            Keysight.SA.Data.IFrequencyParameter oRbw = innerOffsetResolutionBandwidth[(int)m_channel];
            // The incoming value is replaced by the stored hardware RBW, so steps are counted from
            // the instrument's setting.
            currentValue = oRbw.Value;

            // A zero count skips both loops, so only the filter adjustment below is applied.
            if (stepCount < 0)
            {
                for (int i = 0; i < -1 * stepCount; i++)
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

            if (os.Value == FilterType.Gaussian)
            {
                // With a Gaussian -3 dB filter the table value is used as is, capped at 8e6.
                if (ofb.Value == FilterBW.Minus3dB)
                {
                    if (currentValue > 8e6)
                    {
                        currentValue = 8e6;
                    }
                    return currentValue;
                }
                // For a -6 dB bandwidth the value is scaled by 1.407, so 1e6 gives 1.407e6, while
                // the 8e6 top entry maps to 9.7e6. Gaussian filters with any other bandwidth fall
                // through unchanged.
                if (ofb.Value == FilterBW.Minus6dB)
                {
                    if (currentValue == 8e6)
                    {
                        return 9.7e6;
                    }
                    return currentValue * 1.407;
                }
            }
            else if (os.Value == FilterType.Flattop)
            {
                // Flattop filters get a floor of 3, so stepping down from 3 gives 1, which is then
                // raised back to 3.
                if (currentValue < 3)
                {
                    currentValue = 3;
                }
                return currentValue;
            }
            return currentValue; 
        }

        private double GetNextValueUp(double curentValue)
        {
            int i;
            // Equality keeps the scan going, so the search stops at the first entry strictly above
            // the value: 30 and 40 both move to 100. A value at or beyond 8e6 runs past the end
            // and is pulled back to 8e6.
            for (i = 0; i < m_upTable.Length && curentValue >= m_upTable[i]; i++)
            {
            }


            if (i == m_upTable.Length) i--;
            return m_upTable[i];
        }

        private double GetNextValueDown(double curentValue)
        {
            int i;
            // Stops at the first entry strictly below the value, so 30 gives 10 and 40 gives 30. A
            // value at or below 1 stays at 1.
            for (i = 0; i < m_downTable.Length && curentValue <= m_downTable[i]; i++)
            {
            }
            if (i == m_downTable.Length) i--;
            return m_downTable[i];
        }
    }

    /// <summary>
    /// Moves the inner-offset RBW by a number of knob ticks through a platform-database table
    /// chosen by filter shape. Unlike the step provider, it starts from the value passed in.
    /// </summary>
    [DesignerCategory("")] 
    public class InnerOffsetRbwRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider, Keysight.Ccl.Api.UI.INumericSequenceProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private RadioDevice m_deviceSelection;
        private Offset m_channel;
        private IDataDictionary m_data;

        public InnerOffsetRbwRpgProvider(RadioDevice deviceSelection, Offset channel, IDataDictionary data)
        {
            m_deviceSelection = deviceSelection;
            m_channel = channel;
            m_data = data;
        }

        public double GetNextValue(double currentValue, int numTicks)
        {
            System.Collections.Hashtable platformDatabase = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            Keysight.SA.Data.IEnumParameterArray<FilterType> innerOffsetFilterType;
            Keysight.SA.Data.IEnumParameterArray<FilterBW> innerOffsetFilterBw;

            if (m_deviceSelection == RadioDevice.MS)
            {
                innerOffsetFilterType = m_data.SafeGet("AcpInnerOffsetFilterTypeArrayMS") as Keysight.SA.Data.IEnumParameterArray<FilterType>;
                innerOffsetFilterBw = m_data.SafeGet("AcpInnerOffsetFilterBandwidthArrayMS") as Keysight.SA.Data.IEnumParameterArray<FilterBW>;
            }
            else
            {
                innerOffsetFilterType = m_data.SafeGet("AcpInnerOffsetFilterTypeArrayBS") as Keysight.SA.Data.IEnumParameterArray<FilterType>;
                innerOffsetFilterBw = m_data.SafeGet("AcpInnerOffsetFilterBandwidthArrayBS") as Keysight.SA.Data.IEnumParameterArray<FilterBW>;
            }
            // The offset channel picks this offset's element from each per-offset array.
            Keysight.SA.Data.IEnumParameter<FilterType> os = innerOffsetFilterType[(int)m_channel];
            Keysight.SA.Data.IEnumParameter<FilterBW> ofb = innerOffsetFilterBw[(int)m_channel];

            if (platformDatabase == null || os == null || ofb == null)
			{
				return currentValue;
			}

            // The ten-percent table is the default, kept for Gaussian filters other than -6 dB and
            // for any other filter type. Gaussian -6 dB and Flattop filters use their own tables.
            double[] table = (double[])platformDatabase["RbwSetTenPercent"];
            if (os.Value == FilterType.Gaussian)
            {
                if (ofb.Value == FilterBW.Minus6dB)
                {
                    table = (double[])platformDatabase["RbwSixdBTable"];
                }
            }
            else if (os.Value == FilterType.Flattop)
            {
                table = (double[])platformDatabase["RbwFlattopTable"];
            }

            int i;
            // The search stops at the first entry not below the value, or at the last entry, so a
            // value between entries starts from the next higher entry.
            for (i = 0; i < table.Length - 1 && currentValue > table[i]; i++)
            {
            }

            // A value between entries 3 and 4 lands on 4, so +1 gives entry 5 and -1 gives entry
            // 3. Results past either end are clamped to the first or last entry.
            int newindex = i + numTicks;

            if (numTicks >= 0)
            {
                if (newindex >= table.Length)
                {
                    newindex = table.Length - 1;
                }
            }
            else
            {
                if (newindex < 0)
                {
                    newindex = 0;
                }
            }
            return table[newindex];
        }
    }

    /// <summary>
    /// Moves the inner-offset VBW by knob ticks through the platform database's VBW table. It does
    /// not depend on device, offset or filter settings.
    /// </summary>
    [DesignerCategory("")]
    public class InnerOffsetVbwRpgProvider : Keysight.Ccl.Api.UI.INumericSequenceProvider, Keysight.Ccl.Api.UI.INumericSequenceProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider<double>, Keysight.Ccl.Api.UI.INumericStepProvider
    {
        private IDataDictionary m_data;

        public InnerOffsetVbwRpgProvider(IDataDictionary dic)
        {
            m_data = dic;
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            // The dictionary's indexer and a direct cast are used here instead of SafeGet. A
            // stored value of another type would therefore throw rather than become null.
            System.Collections.Hashtable platformDatabase = (System.Collections.Hashtable)(object)m_data["PlatformDatabase"];

            if (platformDatabase == null)
            {
                return currentValue;
            }

            double[] table = (double[])platformDatabase["VbwSetRpgTenPercent"];
            int i;
            // As with RBW, the search stops at the first entry not below the current VBW, or at
            // the last entry.
            for (i = 0; i < table.Length - 1 && currentValue > table[i]; i++)
            {
            }

            // The new index is clamped to the table range, so ticks past either end keep returning
            // the first or last VBW entry.
            int newindex = i + stepCount;

            if (stepCount >= 0)
            {
                if (newindex >= table.Length)
                {
                    newindex = table.Length - 1;
                }
            }
            else
            {
                if (newindex < 0)
                {
                    newindex = 0;
                }
            }
            return table[newindex];
        }
    }
}
