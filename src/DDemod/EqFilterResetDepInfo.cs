/*
 * Resets the equalizer coefficients when a filter-related setting changes. The base gets
 * EqualizerReset as its object and eight superior names. Adjust acts only when the resolver's
 * instigator is one of those names, the equalizer state is on, and
 * DDemodMeasUtils.IsSupportEqualizer accepts the dictionary. It then asks the measurement to reset
 * the coefficients.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class EqFilterResetDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static string[] _sups = new string[8] { "SymbolRate", "PointsPerSymbol", "MeasFilterType",
                "RefFilterType", "FilterAlpha", "FilterBT", "ClockAdjustInSymbol", "EqualizerLength" };
        private IDDemodMeasInfoProvider _meas;
        private IDataDictionary _dict;
        private IBooleanParameter _eqFilterState;
        public EqFilterResetDepInfo(IDDemodMeasInfoProvider meas, IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("EqualizerReset"), _sups, "EqualizerReset")
        {
            _meas = meas;
            _dict = dict;
            _eqFilterState = dict.SafeGet<IBooleanParameter>("EqualizerState");
        }
        public override void Adjust()
        {
            // With no instigator there is nothing to match against, so no reset happens.
            if (_dependencyResolver.Instigator != null)
            {
                // This name list repeats _sups. A name added to one list but not the other is
                // either never seen as an instigator or is seen and ignored.
                if (_dependencyResolver.Instigator.Name == "SymbolRate" || _dependencyResolver.Instigator.Name == "PointsPerSymbol"
               || _dependencyResolver.Instigator.Name == "MeasFilterType" || _dependencyResolver.Instigator.Name == "RefFilterType" || _dependencyResolver.Instigator.Name == "FilterAlpha"
               || _dependencyResolver.Instigator.Name == "FilterBT" || _dependencyResolver.Instigator.Name == "ClockAdjustInSymbol" || _dependencyResolver.Instigator.Name == "EqualizerLength")
                {
                    if (_eqFilterState.Value == true && DDemodMeasUtils.IsSupportEqualizer(_dict))
                    {
                        _meas.DoResetEqualizerCoeffs();
                    }
                }
            }
        }
    }
}
