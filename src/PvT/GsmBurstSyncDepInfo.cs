/*
 * Forces GSM burst sync off and disables it while the burst type is All, then brings back the
 * earlier setting when another type is chosen. GsmBurstTypeDepInfo is its superior, and Adjust
 * acts only when that type is the instigator. The earlier sync value is kept in
 * "PvT_BurstSyncTemp", and "PvT_BurstSyncTempFlag" marks that a value is waiting to be restored.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using MeasCore;

namespace BriroDor.Measurements.PvT
{
    public class GsmBurstSyncDepInfo:DataObjDepInfo
    {
        IEnumParameter m_burstSync;
        IEnumParameter m_burstType;
        private static System.Type[] m_superiors = new System.Type[] { typeof(GsmBurstTypeDepInfo) };
        IEnumParameter m_burstSyncTemp;
        IBooleanParameter m_burstSyncTempFlag;

        public GsmBurstSyncDepInfo(IDataDictionary data) : base(DicUtil.SafeBind(data, "Burst Sync",
                                                               typeof(IEnumParameter)) as IEnumParameter, data, m_superiors)
        {
            m_burstSync = data.SafeGet<IEnumParameter>("Burst Sync");
            m_burstType = data.SafeGet<IEnumParameter>("BurstType");
            m_burstSyncTemp = data.SafeGet<IEnumParameter>("PvT_BurstSyncTemp");
            m_burstSyncTempFlag = data.SafeGet<IBooleanParameter>("PvT_BurstSyncTempFlag");
 
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instig = _dependencyResolver.Instigator.Name;

            if (instig == typeof(GsmBurstTypeDepInfo).Name)
            {
                if ((GsmBurstType)(m_burstType.Value) == GsmBurstType.All)
                {
                    // Only a non-OFF value is saved. For example, when the type is set to All
                    // while sync is non-OFF, temp gets that value, the flag becomes true, sync
                    // becomes OFF, and sync is then disabled.
                    if ((GsmBurstSyncType)(m_burstSync.Value) != GsmBurstSyncType.OFF)
                    {
                        m_burstSync.Enabled = true;
                        m_burstSyncTemp.Value = m_burstSync.Value;
                        m_burstSyncTempFlag.Value = true;
                        m_burstSync.Value = GsmBurstSyncType.OFF; 
                    }
                    m_burstSync.Enabled = false;
                }
                else
                {
                    // This runs only while sync is still disabled from an earlier All, so
                    // switching between other types does nothing here. The saved value comes back
                    // only if the flag is set; if sync was already OFF when All was chosen,
                    // nothing was saved.
                    if (!m_burstSync.Enabled)
                    {
                        m_burstSync.Enabled = true;
                        if (m_burstSyncTempFlag.Value)
                        {
                            m_burstSync.Value = m_burstSyncTemp.Value;
                            m_burstSyncTempFlag.Value = false;
                        }
                    }
                }
            }


        }
    }
}
