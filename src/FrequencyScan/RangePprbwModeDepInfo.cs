/*
 * Holds the remaining links between each range's step settings and its auto step rule. Per-index
 * wrappers for the points-per-RBW value and the log percentage value subscribe to data-touched
 * events. On first change, each one switches that range's rule to its own mode. The log percentage
 * flag array wrapper mirrors the span/RBW flag wrapper: in stepped scans it makes the two flags
 * disagree, or sets its flag from the rule.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangePPRBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_rangeAutoStepRule;

        public RangePPRBWDepInfo(IDataDictionary info, int index)
            : base(((IIntParameterArray)info[NameStrings.RangePPRBW])[index], new string[0],
                   NameStrings.RangePPRBW + "[" + index + "]")
        {
            // Binds the rule element with the same index, so editing one range's value touches
            // only that range's rule.
            m_rangeAutoStepRule = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode)[index];
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            // For example, a rule of LogPercentage becomes SpanRBWRatio when this value is first
            // edited. A rule that is already SpanRBWRatio is not written again.
            if ((RangeAutoStepMode)m_rangeAutoStepRule.Value != RangeAutoStepMode.SpanRBWRatio)
            {
                m_rangeAutoStepRule.Value = RangeAutoStepMode.SpanRBWRatio;
            }
        }
    }

    public class RangeLogPercentModeArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _rangeAutoStepRules;
        private IBooleanParameterArray _rangePprbwModes;
        private IBooleanParameterArray _rangeLogPercentModes;
        private IEnumParameter _rangeScanType;

        private static Type[] _superiors = new Type[] { typeof(RangeAutoStepRulesArrayDepInfo), typeof(RangePprbwModeArrayDepInfo) };

        public RangeLogPercentModeArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info["RangeLogPercentMode"], _superiors)
        {
            _data = info;
            _rangeAutoStepRules = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            _rangePprbwModes = info.SafeGet<IBooleanParameterArray>("RangePprbwMode");
            _rangeLogPercentModes = info.SafeGet<IBooleanParameterArray>("RangeLogPercentMode");
            _rangeScanType = info.SafeGet<IEnumParameter>(NameStrings.ScanType);
        }

        public override void Adjust()
        {
            // Outside stepped scans the flag keeps its value.
            if (!IsSteppedScan()) return;

            var pds = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (pds == null) return;
            int changedIndex = pds.ChangedIndex;

            // if both are True or False, then set one.
            if (_rangePprbwModes[changedIndex].Value == _rangeLogPercentModes[changedIndex].Value)
            {
                // For example, both true gives log percent false, and both false gives log percent
                // true, so exactly one flag ends up on.
                _rangeLogPercentModes[changedIndex].Value = !_rangePprbwModes[changedIndex].Value;
            }
            else
            {
                // The flags already differ, so the rule decides. Any rule other than LogPercentage
                // clears this flag.
                if ((RangeAutoStepMode)_rangeAutoStepRules[changedIndex].Value == RangeAutoStepMode.LogPercentage)
                {
                    _rangeLogPercentModes[changedIndex].Value = true;
                }
                else
                {
                    _rangeLogPercentModes[changedIndex].Value = false;
                }
            }
        }

        private bool IsSteppedScan()
        {
            return (ScanType)_rangeScanType.Value == ScanType.Stepped;
        }
    }

    public class RangeLogPercentDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_rangeAutoStepRule;
        private IEnumParameter m_scanType;

        public RangeLogPercentDepInfo(IDataDictionary info, int index)
            : base(((IDoubleParameterArray)info[NameStrings.RangeLogPercent])[index], new string[0],
                   NameStrings.RangeLogPercent + "[" + index + "]")
        {
            m_rangeAutoStepRule = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode)[index]; ;
            m_scanType = info.SafeGet<IEnumParameter>(NameStrings.ScanType);
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            // Unlike the span/RBW value, this value leaves the rule alone while the scan type is
            // Swept. Every other scan type allows the switch to LogPercentage.
            if ((RangeAutoStepMode)m_rangeAutoStepRule.Value != RangeAutoStepMode.LogPercentage &&
                (ScanType)m_scanType.Value != ScanType.Swept)
            {
                m_rangeAutoStepRule.Value = RangeAutoStepMode.LogPercentage;
            }
        }
    }

}
