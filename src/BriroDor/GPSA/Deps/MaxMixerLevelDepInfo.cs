/*
 * Sets the limits, default and value of "Max Mixer Level" from the "Max Mixer Level Rule" setting,
 * which is its only superior. Each non-Info adjust rewrites all of these from the rule.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class MaxMixerLevelDepInfo : DataObjDepInfo
    {
        private IEnumParameter _maxMixerLevelRule;

        public MaxMixerLevelDepInfo(IDataDictionary info)
            : base(info["Max Mixer Level"], info, _superiors)
        {
            _maxMixerLevelRule = info.SafeGet<IEnumParameter>("Max Mixer Level Rule");
        }

        public override void Adjust()
        {
            base.Adjust();
            // In Info resolution only the base adjustment runs, and the range and value stay as
            // they are.
            if (ResolveType == DependencyResolveType.Info) {
                return;
            }
            
            var rule = (MaxMixerLevelRule)_maxMixerLevelRule.Value;
            var maxMixerLevel = (IAmplitudeParameter)_externalObj;
            var defaultVal = -10.0;
            var minVal = -50.0;
            var maxVal = 0.0;
            // A rule not listed here keeps the initial -10 default and -50..0 range, the same as
            // Taking_Power.
            switch (rule)
            {
                case MaxMixerLevelRule.Taking_Power:
                    defaultVal = -10;
                    minVal = -50;
                    maxVal = 0;
                    break;
                case MaxMixerLevelRule.Input_Power:
                    defaultVal = -25;
                    minVal = -50;
                    maxVal = -10;
                    break;
                case MaxMixerLevelRule.User_Defined:
                    defaultVal = -3;
                    minVal = -10;
                    maxVal = 30;
                    break;
            }
            
            // The limits are set before the value. The value is then always reset to the rule's
            // default, so User_Defined gives a range of -10..30 and a value of -3.
            ParameterUtility.SetMinMax(maxMixerLevel, minVal, maxVal);
            maxMixerLevel.DefaultValue = defaultVal;
            maxMixerLevel.Value = defaultVal;
        }

        private static string[] _superiors = { "Max Mixer Level Rule"};
    }
}
