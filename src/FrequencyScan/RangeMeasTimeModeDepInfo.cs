/*
 * Copies one range's measure time mode onto its scan time mode whenever the measure time mode
 * changes, so both flags hold the same value.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeMeasTimeModeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_rangeScanTimeMode, m_rangeMeasTimeMode;
        private int _index;
        public RangeMeasTimeModeDepInfo(IDataDictionary info, int index) :
            base((IParameter)((IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode])[index], new string[] { }, NameStrings.RangeMeasTimeMode + "[" + index.ToString() + "]")
        {
            _data = info;
            _index = index;
            m_rangeScanTimeMode = ((IBooleanParameterArray)info[NameStrings.RangeScanTimeMode])[index];
            m_rangeMeasTimeMode = ((IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode])[index];
        }

        override public void FirstChange()
        {
            // Range settings are stored and enabled before the write and restored afterwards, so
            // the write happens with them enabled.
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);
            m_rangeScanTimeMode.Value = m_rangeMeasTimeMode.Value;
            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }
}
