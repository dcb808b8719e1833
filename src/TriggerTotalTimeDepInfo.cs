/*
 * Sets a total-time parameter to the acquisition time times an acquisitions-per-trigger count. The
 * superiors merge the sweep-time, PVT-time and virtual-measurement dep infos with the one named
 * after the acquisitions-per-trigger key, so a change to any of them re-runs Adjust. Under the PVT
 * virtual measurement, the PVT sweep time is used when it exists.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class TriggerTotalTimeDepInfo : DataObjDepInfo
    {
        private ITimeParameter m_acqTimeParm;
        private IIntParameter m_acqsPerTrigger;
        ITimeParameter m_totalTime;
        ITimeParameter m_pvtAcqTime;
        IEnumParameter m_meas;

        private static string[] GetSuperiors(string acqPerTriggerKey)
        {
            return GenerateMergedSuperiors<string>(m_sups,
                new string[] { acqPerTriggerKey + "DepInfo" });
        }

        static string[] m_sups = new string[] { 
            "PvtCaptureTimeDepInfo", "SweepTimeDepInfo","PvtSweepTimeDepInfo", "RtsaVirtualMeasDepInfo" };

        public TriggerTotalTimeDepInfo(IDataDictionary dict, string totalTimeKey, string acqPerTriggerKey) :
            base(dict.SafeGet<IParameter>(totalTimeKey), dict,
            GetSuperiors(acqPerTriggerKey), totalTimeKey + "DepInfo")
        {
            m_totalTime = (ITimeParameter)_externalObj;
            m_acqsPerTrigger = dict.SafeGet<IIntParameter>(acqPerTriggerKey);
        }

        public override void Adjust()
        {
            m_acqTimeParm = _data["Sweep Time"] as ITimeParameter;
            // With no Sweep Time parameter, Adjust returns early, so base.Adjust is skipped and
            // the total time keeps its value.
            if (m_acqTimeParm == null) return;

            m_pvtAcqTime = _data["PvtSweepTime"] as ITimeParameter;
            m_meas = _data["RtsaVirtualMeas"] as IEnumParameter;
            base.Adjust();
            
            var acqTime = m_acqTimeParm.Value;
            if (m_meas != null && m_pvtAcqTime != null && m_meas.Value.Equals(RtsaVirtualMeas.PVT))
            {
                acqTime = m_pvtAcqTime.Value;
            }

            // For example, an acquisition time of 2 ms with 5 acquisitions per trigger gives a
            // total time of 10 ms.
            m_totalTime.Value = acqTime * (m_acqsPerTrigger.Value);
        }
    }
}
