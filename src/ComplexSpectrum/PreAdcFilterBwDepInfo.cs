/*
 * Picks the pre-ADC filter bandwidth from the pre-FFT IF bandwidth when the pre-ADC filter is on.
 * Adjust walks ascending IF bandwidth thresholds and assigns the fixed filter bandwidth of the
 * first band that contains the current value. With the filter off, or with an IF bandwidth above
 * the last band, it uses the parameter's maximum. It re-runs after changes to the IF bandwidth,
 * the IF filter type or the filter on/off state.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        #region Fields

        IFrequencyParameter _IFBW;
        IBooleanParameter _PreAdcOnOff;
        IFrequencyParameter _PreAdcFilterBw;
        ActiveIFDatabase _ActiveIFDB;

        #endregion

        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IFrequencyParameter>("SPEC_PreAdcFilterBw"),
            data,
            _superiors)
        {
            _IFBW = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            _PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("SPEC_PreAdcFilterBw");
            _PreAdcOnOff = data.SafeGet<IBooleanParameter>("SPEC_PreAdcFilterState");
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
        }

        #region DependencyInfo Overrides
        public override void Adjust()
        {
            if (!_PreAdcOnOff.Value)
            {
                // Off means the widest bandwidth the parameter allows.
                _PreAdcFilterBw.Value = _PreAdcFilterBw.MaxValue;
                return;
            }
            double IFbw = _IFBW.Value;
            // Checks run smallest first and each one returns, so an IF bandwidth exactly on a
            // threshold uses the narrower band; for example, 100 kHz fails the first two tests and
            // sets 275000.
            if (IFbw <= 3900.0)
            {
                _PreAdcFilterBw.Value = 8900.0;//(201 - 9 - 1) * 5e4 / 1024 = 8886.7 or 20M/2/1024 ~= 9.7kHz from prime.py
                return;
            }
            if (IFbw <= 27000.0)
            {
                _PreAdcFilterBw.Value = 60200.0;//(201 - 9 - 1) * 3e5 / 1024 =  56250.0 or 20M/1/1024 ~= 19531.25
                return;
            }
            if (IFbw <= 160000.0)
            {
                _PreAdcFilterBw.Value = 275000.0;//20M/2/1024*10+20M/1/1024*50 ~= 277343.75
                return;
            }
            if (IFbw <= 390000.0)
            {
                _PreAdcFilterBw.Value = 753000.0;//20M/2/1024*29+20M/1/1024*70 ~= 752929.7
                return;
            }
            // An IF bandwidth above 8 MHz, for example 10 MHz, falls through to the maximum below.
            if (IFbw <= 8e6)
            {
                _PreAdcFilterBw.Value = 1e7;// 20.48MHz from prime.py
                return;
            }
            //use ADC in the flat portion of the digital IF (0)
            _PreAdcFilterBw.Value = _PreAdcFilterBw.MaxValue;
        }
        #endregion

        static readonly Type[] _superiors = new Type[] {
            typeof(IFBwDepInfo),
            typeof(IFBWTypeDepInfo),
            typeof(PreAdcFilterOnOffDepInfo)
        };
    }
}
