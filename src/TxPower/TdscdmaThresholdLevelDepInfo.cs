/*
 * Clamps the TD-SCDMA threshold level after the base dependency info handles it: at most 60 when
 * the threshold type is Absolute, and at most 0 otherwise. FirstChange and Adjust both run the
 * base behaviour first and then the clamp, so the clamp always has the final say on the value.
 */
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Misc;
namespace BriroDor.Measurements.TxPower
{
    public class TdscdmaThresholdLevelDepInfo : ThresholdLevelDepInfo
    {
        private IAmplitudeParameter m_thresholdLevel = null;
        private IEnumParameter m_thresholdType = null;

        public TdscdmaThresholdLevelDepInfo(IDataDictionary data)
            :base(data)
        {
            // _externalObj comes from the base constructor and is the amplitude parameter being
            // clamped; the threshold type is looked up separately by key.
            m_thresholdLevel = (IAmplitudeParameter)_externalObj;
            m_thresholdType = (IEnumParameter)_data["TXP_ThresholdType"];
            // Reports the base class name rather than this type's name, so name-based lookups in
            // the resolver find this instance under ThresholdLevelDepInfo.
            _name = typeof(ThresholdLevelDepInfo).Name;
        }
        public override void FirstChange()
        {
            base.FirstChange();
            SelfAdjust();
        }

        private void SelfAdjust()
        {
            // The threshold is limited to 0dB for Relative and 60dBm for Absolute.              
            if ((eThresholdType)(object)m_thresholdType.Value == eThresholdType.Absolute)
            {
                // Only values above the limit change: in Absolute, 75 becomes 60; in Relative, 3
                // becomes 0; -20 stays unchanged in either mode.
                if (m_thresholdLevel.Value > 60.0)
                {
                    m_thresholdLevel.Value = 60.0;
                }
            }
            else if (m_thresholdLevel.Value > 0.0)
            {
                m_thresholdLevel.Value = 0.0;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            SelfAdjust();
        }
    }//end of TdscdmaThresholdLevelDepInfo
}//end of namespace  BriroDor.Measurements.TxPower
