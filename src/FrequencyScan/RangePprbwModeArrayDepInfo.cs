/*
 * Keeps each range's span/RBW ratio flag consistent with its log percentage flag and its auto step
 * rule, in stepped scans only. Adjust works on the changed index of an array wrapper instigator.
 * If the two flags agree, it makes them disagree by setting this flag to the opposite of the
 * other. If they differ, it sets this flag from whether the rule is SpanRBWRatio.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangePprbwModeArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _rangeAutoStepRules;
        private IBooleanParameterArray _rangePprbwModes;
        private IBooleanParameterArray _rangeLogPercentModes;
        private IEnumParameter _rangeScanType;

        private static Type[] _superiors = new Type[] { typeof(RangeAutoStepRulesArrayDepInfo), typeof(RangeLogPercentModeArrayDepInfo) };

        public RangePprbwModeArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info["RangePprbwMode"], _superiors)
        {
            _data = info;
            _rangeAutoStepRules = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            _rangePprbwModes = info.SafeGet<IBooleanParameterArray>("RangePprbwMode");
            _rangeLogPercentModes = info.SafeGet<IBooleanParameterArray>("RangeLogPercentMode");
            _rangeScanType = info.SafeGet<IEnumParameter>(NameStrings.ScanType);
        }

        public override void Adjust()
        {
            // In any other scan type the flag keeps its value, whatever the instigator.
            if (!IsSteppedScan()) return;

            var pds = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (pds == null) return;
            int changedIndex = pds.ChangedIndex;

            // if both are True or False, then set one.
            if (_rangePprbwModes[changedIndex].Value == _rangeLogPercentModes[changedIndex].Value)
            {
                // For example, both false gives pprbw true, and both true gives pprbw false, so
                // exactly one flag ends up on.
                _rangePprbwModes[changedIndex].Value = !_rangeLogPercentModes[changedIndex].Value;
            }
            else
            {
                // The flags already differ, so the rule decides. Any rule other than SpanRBWRatio
                // clears this flag.
                if ((RangeAutoStepMode)_rangeAutoStepRules[changedIndex].Value == RangeAutoStepMode.SpanRBWRatio)
                {
                    _rangePprbwModes[changedIndex].Value = true;
                }
                else
                {
                    _rangePprbwModes[changedIndex].Value = false;
                }
            }
        }

        private bool IsSteppedScan()
        {
            return (ScanType)_rangeScanType.Value == ScanType.Stepped;
        }
    }
}
