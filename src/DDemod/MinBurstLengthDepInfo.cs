/*
 * Keeps MinBurstLengthInSymbol equal to MeasInterval while burst search is on. Adjust acts only
 * when the resolver's instigator is BurstSearchState or MeasInterval. It copies the interval into
 * the minimum burst length when burst search is enabled.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class MinBurstLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter _measInterval;
        private IIntParameter _minBurstLength;
        private IBooleanParameter _burstSearchState;

        private static string[] _sups = new string[2] { "MeasInterval", "BurstSearchState" };
        public MinBurstLengthDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("MinBurstLengthInSymbol"), _sups, "MinBurstLengthInSymbol")
        {
            _measInterval = (dict["MeasInterval"]) as IIntParameter;
            _minBurstLength = (dict["MinBurstLengthInSymbol"]) as IIntParameter;
            _burstSearchState = (dict["BurstSearchState"]) as IBooleanParameter;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (_dependencyResolver.Instigator.Name == "BurstSearchState" || _dependencyResolver.Instigator.Name == "MeasInterval")
                {
                    // With search off, or another instigator, the length keeps whatever value it
                    // had. Example: turning search on with MeasInterval 500 sets it to 500.
                    if (_burstSearchState.Value == true)
                    {
                        _minBurstLength.Value = _measInterval.Value;
                    }
                }
            }
        }
    }
}
