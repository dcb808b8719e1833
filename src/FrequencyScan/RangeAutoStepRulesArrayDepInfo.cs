/*
 * Keeps each range's auto step rule consistent with two boolean flags per range: span/RBW ratio
 * and log percentage. When a rule element is first changed, the step mode flag for that range is
 * switched on. When the resolver calls Adjust with an array wrapper as instigator, the rule at the
 * instigator's changed index is set from whichever of the two flags is on. If the flags agree, no
 * rule is written.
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
    public class RangeAutoStepRulesArrayDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray _rangeStepModes;
        private IEnumParameterArray _rangeAutoStepRules;
        private IBooleanParameterArray _rangePprbwModes;
        private IBooleanParameterArray _rangeLogPercentModes;
        private ISAResourceManagerFactory factory;

        private static Type[] _superiors = new Type[] { typeof(RangePprbwModeArrayDepInfo), typeof(RangeLogPercentModeArrayDepInfo) };

        public RangeAutoStepRulesArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeAutoStepMode], _superiors)
        {
            _data = info;

            _rangeStepModes = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            _rangeAutoStepRules = info.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);

            _rangePprbwModes = info.SafeGet<IBooleanParameterArray>("RangePprbwMode");
            _rangeLogPercentModes = info.SafeGet<IBooleanParameterArray>("RangeLogPercentMode");

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Any first edit of a range's rule turns that range's step mode on, whatever rule was
            // chosen.
            _rangeStepModes[indexThatChanged].Value = true;
        }

        public override void Adjust()
        {
            // Only an array wrapper instigator carries a changed index. Any other instigator
            // leaves every rule untouched.
            var pds = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (pds == null) return;
            int changedIndex = pds.ChangedIndex;

            // The rule can be chosen only when exactly one flag is on. For example, pprbw true and
            // log percent false gives SpanRBWRatio, and the reverse gives LogPercentage.
            if (!_rangePprbwModes[changedIndex].Value.Equals(_rangeLogPercentModes[changedIndex].Value))
            {
                if (_rangePprbwModes[changedIndex].Value)
                {
                    _rangeAutoStepRules[changedIndex].Value = RangeAutoStepMode.SpanRBWRatio;
                }
                else
                {
                    _rangeAutoStepRules[changedIndex].Value = RangeAutoStepMode.LogPercentage;
                }
            }
            else
            {
                // Both flags are equal, so the rule cannot be chosen. This node is marked not
                // visited and no value is written.
                Visited = false;
            }
        }
    }
}
