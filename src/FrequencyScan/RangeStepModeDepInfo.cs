/*
 * Copies one range's step mode onto its scan points mode whenever the step mode changes, so both
 * flags for that range hold the same value.
 */
using Keysight.SA.Data;



namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeStepModeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_rangeScanPointsMode, m_rangeStepMode;
        private int _index;

        public RangeStepModeDepInfo(BriroDor.InstInterfaces.IDataDictionary info, int index) :
            base((IParameter)((IBooleanParameterArray)info[NameStrings.RangeStepMode])[index], new string[] { }, NameStrings.RangeStepMode + "[" + index.ToString() + "]")
        {
            _data = info;
            _index = index;
            m_rangeScanPointsMode = ((IBooleanParameterArray)info[NameStrings.RangeScanPointsMode])[index];
            m_rangeStepMode = ((IBooleanParameterArray)info[NameStrings.RangeStepMode])[index];
        }

        override public void FirstChange()
        {
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);
            // The write is wrapped in the same store-and-enable and restore calls, so it happens
            // with the range settings enabled.
            m_rangeScanPointsMode.Value = m_rangeStepMode.Value;
            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }
}
