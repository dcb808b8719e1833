/*
 * Gate delay and gate length dependency infos for LTE-Adv TDD. Each runs its base adjustment
 * first, then hands the dictionary and resolver to TddlteGateParamsDepInfoHelper with the flags
 * true and false. Both are re-run when time slot, PRACH format, CP length, DwGPUp, UL/DL
 * allocation or TDD carrier configuration changes.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;
using LteMeasureCommon;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// TDD LTE-Adv Gate Delay DependencyInfo
    /// </summary>
    public class TddLteAdvGateDelayDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TddLteAdvGateDelayDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(LteDefinitions.GateDelay), data, m_superiors)
        {
            // Registered under GateDelayDepInfo's type name instead of its own.
            _name = typeof(GateDelayDepInfo).Name;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The helper runs after the base adjustment, using the same resolver and dictionary.
            TddlteGateParamsDepInfoHelper.AdjustGateDelay(_data, _dependencyResolver, true, false);
        }

        private static Type[] m_superiors = new Type[]
        {
            typeof(LteAnalysisTimeSlotDepInfo),
            typeof(LtePrachFormatDepInfo),
            typeof(TddLteAdvPredefCpLengthDepInfo),
            typeof(TddLteAdvDwGPUpConfigDepInfo),
            typeof(TddLteAdvUlDlAllocationDepInfo),
            typeof(TddConfigRelativeToComponentCarrierDepInfo),
            typeof(TddlteLinkDirectionDepInfo),
        };
    }

    /// <summary>
    /// Gate length counterpart. Its superiors are given as type names, and it depends on the
    /// measure interval instead of the link direction.
    /// </summary>
    public class TddLteAdvGateLengthDepInfo : SOAppsGateLengthDepInfo
    {
        public TddLteAdvGateLengthDepInfo(IDataDictionary dict)
            : base(dict, m_superiors)
        {
        }

        public override void Adjust()
        {
            base.Adjust();
            // Same helper and flag pair as the delay info, applied to the gate length.
            TddlteGateParamsDepInfoHelper.AdjustGateLength(_data, _dependencyResolver, true, false);
        }

        private static string[] m_superiors = new string[]
        {
            typeof(LteAnalysisTimeSlotDepInfo).Name,
            typeof(LtePrachFormatDepInfo).Name,
            typeof(LteMeasureIntervalDepInfo).Name,
            typeof(TddLteAdvUlDlAllocationDepInfo).Name,
            typeof(TddLteAdvDwGPUpConfigDepInfo).Name,
            typeof(TddLteAdvPredefCpLengthDepInfo).Name,
            typeof(TddConfigRelativeToComponentCarrierDepInfo).Name,
        };
    }
}
