/*
 * Derives the information bandwidth from the symbol rate and the RRC filter settings, but only
 * when the change came from the radio standard, symbol rate, demod type, filter state or filter
 * alpha node.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class InfoBwDepInfo : DataObjDepInfo
    {
        //Available superiors
        private static Type[] _superiors = new Type[]{
            typeof(DigitalCATVRadioStdDepInfo),
            typeof(DigitalCATVSymbolRateDepInfo),
            typeof(DigitalCATVDemodTypeDepInfo),
            typeof(RRCFilterStateDepInfo),
            typeof(RRCFilterAlphaDepInfo)
        };

        private IBooleanParameter _filterState;
        private IDoubleParameter _filterAlpha;
        private IFrequencyParameter _symbolRate;
        private IFrequencyParameter _infoBw;
        private IDataDictionary _dict;

        #region Constructors
        public InfoBwDepInfo(IFrequencyParameter infoBw, IDataDictionary dict)
            : base(infoBw, _superiors)
        {
            _dict = dict;
            _filterState = dict.SafeGet<IBooleanParameter>("RRCFilterState");
            _filterAlpha = dict.SafeGet<IDoubleParameter>("FilterAlpha");
            _symbolRate = dict.SafeGet<IFrequencyParameter>("Symbol Rate");
            // Writes in Adjust go to this dictionary entry, which is the same object as the infoBw
            // given to the base only if the caller passes that entry.
            _infoBw = dict.SafeGet<IFrequencyParameter>("SetupInfoBw");
        }
        #endregion

        public override void Adjust()
        {
            // Without an instigator the bandwidth is left as is.
            if (_dependencyResolver.Instigator == null)
                return;
            if (_dependencyResolver.Instigator is DigitalCATVSymbolRateDepInfo
                || _dependencyResolver.Instigator is DigitalCATVRadioStdDepInfo
                || _dependencyResolver.Instigator is DigitalCATVDemodTypeDepInfo
                || _dependencyResolver.Instigator is RRCFilterStateDepInfo
                || _dependencyResolver.Instigator is RRCFilterAlphaDepInfo)
            {
                // With the filter on, e.g. a 5 MHz symbol rate and alpha 0.15 give 5.75 MHz; with
                // it off the bandwidth equals the symbol rate.
                if (_filterState.Value)
                    _infoBw.Value = _symbolRate.Value * (1 + _filterAlpha.Value);
                else
                    _infoBw.Value = _symbolRate.Value;
            }
        }
    }
}
