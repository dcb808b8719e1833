/*
 * Limits the maximum slot number according to the trigger source, and the trigger source node is
 * its superior so a source change re-runs Adjust. The ModIQ and RfBurst sources cap the slot
 * number at 1, and every other source allows up to 9. The node itself is bound to the slot number,
 * and it is a superior of both the restart node and the X auto-scale node.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class TdMeasTimesDepInfo : global::Common.DR.DataObjDepInfo
    {
        IIntParameter m_slotNum;
        IEnumParameter m_triggerSource;

        public TdMeasTimesDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IIntParameter>("PvT_SlotNum"), data, m_superiors)
        {
            m_slotNum = data.SafeGet<IIntParameter>("PvT_SlotNum");
            m_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
        }

        public override void Adjust()
        {
            // For example, switching the source to RfBurst sets the maximum to 1; switching to any
            // other source restores 9.
            if ((TriggerSource)m_triggerSource.Value == TriggerSource.ModIQ ||
                (TriggerSource)m_triggerSource.Value == TriggerSource.RfBurst)
            {
                m_slotNum.MaxValue = 1;
                return;
            }

            m_slotNum.MaxValue = 9;
        }

        private static System.Type[] m_superiors = new System.Type[] { typeof(TdTriggerSourceDepInfo) };
    }
}
