/*
 * Moves the GSM mask reference power type from Fixed to Max when burst sync is turned on.
 * GsmBurstSyncDepInfo is its superior, and Adjust acts only when that type is the instigator.
 * PvTRestartDepInfo also lists this type as a superior, so the change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using MeasCore;

namespace BriroDor.Measurements.PvT
{
    public class MaskRefPowerDepInfo : DataObjDepInfo
    {
        IEnumParameter m_MaskRefPowerType;
        IEnumParameter m_GsmBurstSync;
        private static System.Type[] m_superiors = new System.Type[] { typeof(GsmBurstSyncDepInfo) };
        public MaskRefPowerDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "PvT_MaskRefPowerType",
                               typeof(IEnumParameter)) as IEnumParameter, data,m_superiors)
        {
            m_MaskRefPowerType = data.SafeGet<IEnumParameter>("PvT_MaskRefPowerType");
            m_GsmBurstSync = data.SafeGet<IEnumParameter>("Burst Sync");
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instig = _dependencyResolver.Instigator.Name;

            if (instig == typeof(GsmBurstSyncDepInfo).Name)
            {
                // For example, setting sync to a non-OFF value while the type is Fixed gives Max,
                // and any other type is kept. Turning sync back to OFF leaves the type as it is,
                // so Fixed is not restored.
                if ((GsmBurstSyncType)(m_GsmBurstSync.Value) != GsmBurstSyncType.OFF)
                {
                    if ((GsmMaskRefPowerType)(m_MaskRefPowerType.Value) == GsmMaskRefPowerType.Fixed)
                    {
                        m_MaskRefPowerType.Value = GsmMaskRefPowerType.Max;
                    }
                }
            }


        }
    }
}
