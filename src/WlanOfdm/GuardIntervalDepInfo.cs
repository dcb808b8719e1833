/*
 * Ties a dependent parameter's lower limit to another parameter: each adjustment sets the target's
 * minimum to -100 times the superior's current value.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanOfdm
{
    internal class GuardIntervalDepInfo : VsaDepInfoBase
    {
        public GuardIntervalDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new[] { dependsOn })
        { }

        public override void Adjust()
        {
            var targetParam = _externalObj as IDoubleParameter;
            var superiorParam = _data[SuperiorList[0]] as IDoubleParameter;
            // A superior value of 0.8 gives a minimum of -80.
            targetParam.MinValue = -100 * superiorParam.Value;
        }
    }
}
