/*
 * Keeps the ADC dither parameter consistent with the sweep type, IF gains, span, FFTs per span,
 * RBW and FFT width. AdcDitherOnDepInfo reads these settings from the data dictionary and passes
 * its superior types to the base class. FirstChange keeps the auto flag in step with the user's
 * choice. Adjust picks Off or High when auto is on, then updates whether High can be chosen.
 * AdcDitherAutoDepInfo wraps the auto flag and declares no superiors.
 */
using System;
using System.Collections;
using Agilent.Physics.Dimensions;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    //
    // Sets the parameter value only if the current value is different.
    //
    class AdcParamSetter
    {
        public static void SetIfDifferent(AdcDitherEnumParam parm, OnOffHighAuto val)
        {
            if (parm.Value != val)
            {
                parm.Value = val;
            }
        }
    }
    
    public class AdcDitherOnDepInfo : DataObjDepInfo 
    {
        private AdcDitherEnumParam _dither;
        private IBooleanParameter _ditherAuto;
        private IEnumParameter _swpTypeHW;
        private IFrequencyParameter _span;
        private IIntParameter _fftsPerSpan;
        private IEnumParameter _sweptIFGain;
        private IEnumParameter _fftIFGain;
        private IFrequencyParameter _rbw;
        private IFrequencyParameter _fftWidthParam;
        private Hashtable _pdb;
        /// <summary>
        /// These dependency types are handed to the base constructor as the superiors of "Adc
        /// Dither".
        /// </summary>
        private static Type[] _superiors = {
                                               typeof(AdcDitherAutoDepInfo), 
                                               typeof(SweepTypeHWDepInfo), 
                                               typeof(SpanDepInfo),
                                               typeof(FftPerSpanDepInfo),
                                                typeof(FftIFGainDepInfo),
                                                typeof(SweptIFGainDepInfo),
                                                typeof(RbwDepInfo),
                                                typeof(FftWidthDepInfo),
                                           };
        
        public AdcDitherOnDepInfo(IDataDictionary info)
            : base(info["Adc Dither"], info, _superiors) 
        {
            ConnectDataTouchedEvent();
            // _externalObj is the "Adc Dither" entry passed to the base, so this cast needs that
            // entry to be an AdcDitherEnumParam.
            _dither = (AdcDitherEnumParam)_externalObj;
            _ditherAuto = _data.SafeGet<IBooleanParameter>("Adc Dither Auto");
            _swpTypeHW = _data.SafeGet<IEnumParameter>("Sweep Type");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _fftsPerSpan = _data.SafeGet<IIntParameter>("FftPerSpan");
            _sweptIFGain = _data.SafeGet<IEnumParameter>("Swept IF Gain");
            _fftIFGain = _data.SafeGet<IEnumParameter>("FftIFGain");
            _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _fftWidthParam = _data.SafeGet<IFrequencyParameter>("FftWidth");
            // CheckAdcDitherIsAvailable reads this table's "ADCDitherHighAvail" entry. That entry
            // must hold a bool, or the unboxing cast there throws.
            _pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
        }

        //
        // The order the dependant can change Adc Dither.
        //
        public override void FirstChange() 
        {
            // Choosing Auto sets the auto flag and runs Adjust at once, so a concrete value can be
            // picked from the current sweep settings.
            if (_dither.Value == OnOffHighAuto.Auto) {
                ParamSetter.SetIfDifferent(_ditherAuto, true);
                Adjust();                                                  
            } else { // Dither is On, Off or High
                // A manual On, Off or High clears the auto flag and leaves the value alone. Only
                // the availability of High is refreshed.
                ParamSetter.SetIfDifferent(_ditherAuto, false);                                                
                CheckAdcDitherIsAvailable();
            }            
        }

        //
        // This method is called after the superiors have changed.
        //
        public override void Adjust() 
        {
            //
            // The order the dependant can change Adc Dither.
            //
            if (_ditherAuto.Value.Equals(true))  {               
                // Swept mode: High IF gain gives Off, and any other gain gives High.
                if ((AcquisitionTech)_swpTypeHW.Value == AcquisitionTech.swept) {
                    if ((LowHigh)_sweptIFGain.Value == LowHigh.High) {
                        AdcParamSetter.SetIfDifferent(_dither, OnOffHighAuto.Off);
                    } else {
                        AdcParamSetter.SetIfDifferent(_dither, OnOffHighAuto.High);
                    }
                } else if ((AcquisitionTech)_swpTypeHW.Value == AcquisitionTech.fft) {                    
                    // Span divided by the number of FFTs per span. For example, a 40e6 span with 5
                    // FFTs gives 8e6, which passes the <= 8e6 test below.
                    double aVBW = _span.Value/_fftsPerSpan.Value;
                    var mode = (FftIfGainUI)_fftIFGain.Value;
                    var vbwLower = aVBW <= 8e6;
                    var modeHigh = mode == FftIfGainUI.High;
                    
                    // High needs both a narrow segment and High FFT IF gain. Anything else gives
                    // Off, for example 40e6/4 = 10e6 with High gain.
                    if (vbwLower && modeHigh)  {                                               
                        AdcParamSetter.SetIfDifferent(_dither, OnOffHighAuto.High);
                    } else {                                                
                        AdcParamSetter.SetIfDifferent(_dither, OnOffHighAuto.Off);
                    }
                }
            }

            // Runs in auto and manual mode, so High's availability follows the sweep type and FFT width.
            CheckAdcDitherIsAvailable();
        }

        /// <summary>
        /// In FFT mode, a width above 900 MHz disables High whatever the platform flag says. For
        /// example, 1e9 disables it, while exactly 9e8 follows the flag. Other sweep types always
        /// follow the flag.
        /// </summary>
        private void CheckAdcDitherIsAvailable() {
            bool ditherHighAvailable = (bool)_pdb["ADCDitherHighAvail"];           
            if ((AcquisitionTech)_swpTypeHW.Value == AcquisitionTech.fft) {
                if (_fftWidthParam.Value > 9e8) // 900MHz
                    _dither.HighEnabled = false;
                else
                    _dither.HighEnabled = ditherHighAvailable;
            } else {
                _dither.HighEnabled = ditherHighAvailable;
            }
            
        }
    }
    
    /// <summary>
    /// Wraps "Adc Dither Auto" with an empty superior array. AdcDitherOnDepInfo lists this type as
    /// a superior.
    /// </summary>
    public class AdcDitherAutoDepInfo : DataObjDepInfo {

        public AdcDitherAutoDepInfo(IDataDictionary info)
            : base(info["Adc Dither Auto"], info, new Type[0]) {}
    }
}
