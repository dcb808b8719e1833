/*
 * Locks the "Burst Sync" enum parameter to Unsychronized and disables it while the burst type is
 * EDGE, then re-enables it and restores the earlier choice once the type changes back.
 * GsmBurstTypeDepInfo is declared as this node's superior, and Adjust acts only when that node
 * instigated the pass. The earlier value is stashed in the BurstSyncTemp parameter, and the
 * BurstSyncTempFlag parameter records that a restore is pending.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class BurstSyncDepInfo : DataObjDepInfo
    {
        // "lock the burst sync as Unsychronized" between GMSK and EDGE
        // dependence and so on
        private IEnumParameter m_burstSync = null;
        private IEnumParameter m_burstType = null;
        private IEnumParameter m_burstSyncTemp = null;
        private IBooleanParameter m_burstSyncTempFlag = null;

        /// <summary>
        /// Passed to the base constructor so the resolver treats the burst-type node as upstream of
        /// this one.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(GsmBurstTypeDepInfo) };

        public BurstSyncDepInfo(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("Burst Sync"), data, m_superiors)
        {
            m_burstSync = (IEnumParameter)data.SafeGet<IEnumParameter>("Burst Sync");
            m_burstType = (IEnumParameter)data.SafeGet<IEnumParameter>("BurstType");

            m_burstSyncTemp = (IEnumParameter)data.SafeGet<IEnumParameter>("BurstSyncTemp");
            m_burstSyncTempFlag = (IBooleanParameter)data.SafeGet<IBooleanParameter>("BurstSyncTempFlag");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, no upstream change started this pass, so only the base
            // adjustment runs.
            if (_dependencyResolver.Instigator == null)
                return;

            string nInstigator = _dependencyResolver.Instigator.Name;
            if (nInstigator == typeof(GsmBurstTypeDepInfo).Name)
            {
                if ((GsmBurstType)(m_burstType.Value) == GsmBurstType.EDGE)
                {
                    if ((GsmBurstSyncType)(m_burstSync.Value) != GsmBurstSyncType.Unsychronized)
                    {
                        // The old value is saved before it is overwritten so the non-EDGE branch
                        // can put it back; if it was already Unsychronized, nothing is saved and
                        // the flag keeps its previous state.
                        m_burstSync.Enabled = true;
                        m_burstSyncTemp.Value = m_burstSync.Value;
                        m_burstSyncTempFlag.Value = true;

                        m_burstSync.Value = GsmBurstSyncType.Unsychronized;
                    }

                    // Disabled in every EDGE case, including when the value was already
                    // Unsychronized.
                    m_burstSync.Enabled = false;
                }
                else
                {
                    // A disabled parameter is taken as locked by an earlier EDGE pass; an enabled
                    // one is left exactly as set.
                    if (!m_burstSync.Enabled)
                    {
                        m_burstSync.Enabled = true;

                        // Without the flag there is no stashed value, for example when EDGE found
                        // it already Unsychronized, so the parameter is only re-enabled.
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
