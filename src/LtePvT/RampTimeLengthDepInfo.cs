/*
 * Chooses the default for the "PvT_RampTimeLength" time parameter from the bandwidth setting and
 * the link type. On every Adjust it also writes that default into the value, so any value entered
 * earlier is replaced.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    public class RampTimeLengthDepInfo : DataObjDepInfo
    {
        #region Constructors

        public RampTimeLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PvT_RampTimeLength"), data, new string[] { "DemodLTELinkType", "ModeLTEPresetToStandardState" })
        {
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_radioDevice = data["DemodLTELinkType"] as IEnumParameter;
            // The parameter's default is captured once here, before any Adjust rewrites it, so the
            // last branch can restore it later.
            m_initialDefault = (_externalObj as ITimeParameter).DefaultValue;
        }

        public override void Adjust()
        {
            base.Adjust();
            var observer = _externalObj as ITimeParameter;

            // NB-IoT at 200 kHz uses 40 us and downlink uses 17 us; other cases use the
            // parameter's original default.
            if ((LteBWType)this.m_bwType.Value == LteBWType.BW_200khz && (LteLinkType)m_radioDevice.Value == LteLinkType.NB_IOT)
            {
                observer.DefaultValue = 40e-6;
            }
            else if ((LteLinkType)m_radioDevice.Value == LteLinkType.DL)
            {
                observer.DefaultValue = 17e-6;
            }
            else
            {
                observer.DefaultValue = m_initialDefault;
            }

            // For example, switching from NB_IOT at 200 kHz to UL takes the last branch and sets
            // both the default and the value back to the captured default.
            observer.Value = observer.DefaultValue;
        }

        private IEnumParameter m_bwType;
        private IEnumParameter m_radioDevice;
        private double m_initialDefault;
        #endregion
    }
}
