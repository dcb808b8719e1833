/*
 * Keeps the waveform trigger source in step with the radio device setting. The object is built
 * from the data dictionary and names the radio-device dependency type as its superior. On each
 * Adjust it runs the base adjustment first, then rewrites both trigger source entries from the
 * current radio device.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class CDMA1XEVDO_Waveform_TriggerSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Handed to the base constructor as the dependency types this object is ranked under; it
        /// is static, so every instance shares the same list.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo) };

        IEnumParameter<TriggerSource> m_triggerSource;
        IEnumParameter<RadioDevice> m_radioDevice;

        public CDMA1XEVDO_Waveform_TriggerSourceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TriggerSource"), data, m_superiors)
        {
            m_triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            m_radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override void Adjust()
        {
            base.Adjust();

            this.AdjustTriggerSource();
        }

        void AdjustTriggerSource()
        {
            // For an MS device both entries become Immediate; for any other device both become
            // BbpSync, the same pair the measurement sets as its starting values.
            if (m_radioDevice.Value != RadioDevice.MS)
            {
                TriggerUtils.SetAllTrigSrcValues(m_triggerSource, new TriggerSource[] { TriggerSource.BbpSync, TriggerSource.BbpSync });
            }
            else
            {
                TriggerUtils.SetAllTrigSrcValues(m_triggerSource, new TriggerSource[] { TriggerSource.Immediate, TriggerSource.Immediate });
            }
        }
    }
}
