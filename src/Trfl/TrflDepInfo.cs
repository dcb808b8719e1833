/*
 * Recomputes derived tuned RF level values whenever the parameters they depend on change. The
 * first class derives a relative level by subtracting a reference from the tuned level. The
 * second, run for abort and restart, first decides from the instigating parameter whether to clear
 * the three cal factors and two switching levels. It then reloads SNR threshold, range 2
 * attenuation, window margin and sensor insertion loss from band-indexed tables. Finally it either
 * sets power-valid flags or clears results and status flags, stores the current center frequency
 * as the previous one, and calls the base Adjust.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.NoiseFigure;
using Common.DR;
using System;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using System.Collections;


namespace BriroDor.Measurements.Trfl
{
    /// <summary>
    /// Writes RelativeTunedRfLevel only while MeasurementMode is Relative; in any other mode the
    /// last computed value is left as it was.
    /// </summary>
    public class RelativeTunedRFLevelDepInfo : SADepInfo
    {
        IEnumParameter<FmtAmplitudeType> _measurementMode;
        IAmplitudeParameter _relativeReference;
        IAmplitudeParameter _tunedRfLevel;
        IRelativeAmplitudeParameter _relTunedRfLevel;
        
        IDataDictionary _data;

        /// <summary>
        /// Parameter names whose changes trigger Adjust, handed to the base constructor;
        /// MeasurementMode is read but is not in this list.
        /// </summary>
        private static string[] _sups = new string[] {"TunedRFLevel","DisplayMode", "RatioMode", "DisplayUnit", "RelativeReference"};

        public RelativeTunedRFLevelDepInfo(IDataDictionary dic)
            : base(_sups)
        {
            _measurementMode = dic.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");
            _relativeReference = dic.SafeGet<IAmplitudeParameter>("RelativeReference");
            _tunedRfLevel = dic.SafeGet<IAmplitudeParameter>("TunedRFLevel");
            _relTunedRfLevel = dic.SafeGet<IRelativeAmplitudeParameter>("RelativeTunedRfLevel");

            _data = dic;
        }

        public override void Adjust()
        {
            if (_measurementMode.Value == FmtAmplitudeType.Relative)
            {
                // A NaN reference is written through as NaN, so no relative level is reported
                // while the reference is unset.
                if (double.IsNaN(_relativeReference.Value))
                {
                    _relTunedRfLevel.Value = double.NaN;
                }
                else
                {
                    // Level minus reference, e.g. tuned -20 dBm with reference -30 dBm gives 10
                    // dB.
                    _relTunedRfLevel.Value = _tunedRfLevel.Value - _relativeReference.Value;
                }
            }
        }
    }

    /// <summary>
    /// This class is the dependency info class for abort and restart keys of TR/FL
    /// </summary>
    public class TrflAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        //input keys
        protected IFrequencyParameter _centFreq;
        /// <summary>
        /// Center frequency saved at the end of the last full Adjust; the frequency-change test
        /// compares against it.
        /// </summary>
        private IFrequencyParameter _prevCentFreq;
        /// <summary>
        /// When true, a center-frequency change alone never clears the cal factors.
        /// </summary>
        private IBooleanParameter _calFactorsReserved;
        /// <summary>
        /// The value 1 is treated as Range 1 in the attenuation checks below.
        /// </summary>
        private IIntParameter _tunedRange;
        private IBooleanParameter _rfInputRanging;

        //output keys
        private IRelativeAmplitudeParameter _calFactor1;
        private IRelativeAmplitudeParameter _calFactor2;
        private IRelativeAmplitudeParameter _calFactor3;

        private IAmplitudeParameter _switchingLevel1;
        private IAmplitudeParameter _switchingLevel2;
        private IAmplitudeParameter _saRangeLevel;
        private IAmplitudeParameter _rfTunedLevel;

        private IAmplitudeParameter _range3Noise;
        private IAmplitudeParameter _trflResult;
        protected IRelativeAmplitudeParameter _snrThreshold;
        protected IRelativeAmplitudeParameter _range2Att;
        protected IRelativeAmplitudeParameter _windowMargin;
        private IRelativeAmplitudeParameter _sensorInsertionLoss;

        private IBooleanParameter _powerValid;
        private IBooleanParameter _range1PowerValid;
        private IBooleanParameter _range2PowerValid;
        private IBooleanParameter _pmError;
        private IBooleanParameter _pmNotReady;
        private IBooleanParameter _measUncal;
        private IBooleanParameter _measRecal;
        private IBooleanParameter _calibrating;

        /// <summary>
        /// Platform database table; GetSnrThresAtt2Margin reads its "InstrumentMmrData" entry.
        /// </summary>
        protected Hashtable _pdb;
        protected IDataDictionary _data;
        
        public TrflAbortAndRestartDepInfo(IMeasurement meas, string[] m_superiors)
            : base(meas, m_superiors)
        {
            _centFreq = meas.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _prevCentFreq = meas.DataDictionary.SafeGet<IFrequencyParameter>("PreviousCenterFreq");
            _calFactorsReserved = meas.DataDictionary.SafeGet<IBooleanParameter>("CalFactorsReserved");
            _tunedRange = meas.DataDictionary.SafeGet<IIntParameter>("TunedRange");
            _rfInputRanging = meas.DataDictionary.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
            _calFactor1 = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor1");
            _calFactor2 = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor2");
            _calFactor3 = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor3");
            // The field names and keys are offset: _switchingLevel1 is bound to "SwitchingLevel2"
            // and _switchingLevel2 to "SwitchingLevel3".
            _switchingLevel1 = meas.DataDictionary.SafeGet<IAmplitudeParameter>("SwitchingLevel2");
            _switchingLevel2 = meas.DataDictionary.SafeGet<IAmplitudeParameter>("SwitchingLevel3");
            _saRangeLevel = meas.DataDictionary.SafeGet<IAmplitudeParameter>("SaRangeLevel");
            _rfTunedLevel = meas.DataDictionary.SafeGet<IAmplitudeParameter>("RfTunedLevel");
            _range3Noise = meas.DataDictionary.SafeGet<IAmplitudeParameter>("Range3Noise");
            _snrThreshold = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SnrThreshold");
            _range2Att = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Range2Attenuation");
            _windowMargin = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("WindowMargin");
            _sensorInsertionLoss = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SensorInsertionLoss");
            // Bound to the same "TunedRFLevel" key that RelativeTunedRFLevelDepInfo subtracts its
            // reference from.
            _trflResult = meas.DataDictionary.SafeGet<IAmplitudeParameter>("TunedRFLevel");
            _powerValid = meas.DataDictionary.SafeGet<IBooleanParameter>("PowerValid");
            _range1PowerValid = meas.DataDictionary.SafeGet<IBooleanParameter>("Range1PowerValid");
            _range2PowerValid = meas.DataDictionary.SafeGet<IBooleanParameter>("Range2PowerValid");
            _pmError = meas.DataDictionary.SafeGet<IBooleanParameter>("PmError");
            _pmNotReady = meas.DataDictionary.SafeGet<IBooleanParameter>("PmNotReady");
            _measUncal = meas.DataDictionary.SafeGet<IBooleanParameter>("MeasUncal");
            _measRecal = meas.DataDictionary.SafeGet<IBooleanParameter>("MeasRecal");
            _calibrating = meas.DataDictionary.SafeGet<IBooleanParameter>("Calibrating");
            _pdb = meas.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _data = meas.DataDictionary;
        }

        public override void Adjust()
        {
            // With no instigator, the cal factors and switching levels are always reset.
            if (Instigator != null)
            {
                if (Instigator.Name.Equals("Center Frequency"))
                {
                    // A center-frequency change clears them only if it crosses a band or moves at
                    // least the limit, and only while cal factors are not reserved.
                    if (IsCentFreqChangedGreaterThanLimit() && !_calFactorsReserved.Value)
                    {
                        ResetCalFactorsAndSwLevels();
                    }
                }
                else
                {
                    // Internal attenuation changes keep the cal data. Returning here also skips
                    // the table reload, the previous-frequency update and base.Adjust.
                    if (IsInternalAttenuationChange())
                    {
                        return;
                    }
                    ResetCalFactorsAndSwLevels();
                }
            }
            else
            {
                ResetCalFactorsAndSwLevels();
            }

            // The tables are reloaded on every Adjust that gets this far, because center frequency
            // or IF bandwidth may have changed.
            GetSnrThresAtt2Margin();
            GetSensorInsertionLoss();

            // Taken when at least one cal factor survived.
            if (!double.IsNaN(_calFactor1.Value) ||
                !double.IsNaN(_calFactor2.Value) ||
                !double.IsNaN(_calFactor3.Value))
            {           
                // Each range whose cal factor is NaN gets its power-valid flag set to true; ranges
                // with a kept factor are left unchanged.
                if (double.IsNaN(_calFactor1.Value))
                {
                    _powerValid.Value = true;
                }
                if (double.IsNaN(_calFactor2.Value))
                {
                    _range1PowerValid.Value = true;
                }
                if (double.IsNaN(_calFactor3.Value))
                {
                    _range2PowerValid.Value = true;
                }
            }
            else
            {
                // All three cal factors are NaN, so the results and levels become NaN and the
                // error and calibration status flags are cleared.
                _trflResult.Value = double.NaN;
                _saRangeLevel.Value = double.NaN;
                _range3Noise.Value = double.NaN;
                _rfTunedLevel.Value = double.NaN;
                _pmError.Value = false;
                _pmNotReady.Value = false;
                _measUncal.Value = false;
                _measRecal.Value = false;
                _calibrating.Value = false;
            }

            // Must come after the comparisons above, so the next Adjust measures the change from
            // this point.
            _prevCentFreq.Value = _centFreq.Value;
            base.Adjust();
        }

        /// <summary>
        /// Check whether the event is an change of internal attenuator key,
        /// In case it is, we should not reset the met noise, cal factors and switching levels
        /// </summary>
        /// <returns></returns>
        private bool IsInternalAttenuationChange()
        {
            //  Internal attenuation is being changed via Mech/Electronic attenuator key or Range1Attenuation key
            //  and Tuned Range is set to Autorange
            if (Instigator.Name.Equals("TunedRange"))
            {
                return true;
            }

            // The mechanical attenuator counts as internal only when the tuned range is not Range
            // 1.
            if (Instigator.Name.Equals("Mechanical Atten") && _tunedRange.Value != 1 /* Range 1*/)
            {
                return true;
            }

            // Range1Attenuation counts as internal only while the tuned range is Range 1.
            if (Instigator.Name.Equals("Range1Attenuation") && _tunedRange.Value == 1 /* Range 1*/)
            {
                return true;
            }
            
            return false;
        }

        private bool IsCentFreqChangedGreaterThanLimit()
        {
            // The limit is 5% of the new center frequency, capped at 5 MHz. For example, 50 MHz
            // gives 2.5 MHz, while 1 GHz gives 50 MHz, which is capped to 5 MHz.
            double limit = 0.05*_centFreq.Value;
            if (limit > 5E6)
            {
                limit = 5E6;
            }
            // A band crossing counts as a change even when the shift is smaller than the limit.
            if ((!InSameBand(_prevCentFreq.Value, _centFreq.Value)) ||
                ((Math.Abs(_prevCentFreq.Value - _centFreq.Value)) >= limit))
            {
                return true;
            }
            return false;            
        }

        private void ResetCalFactorsAndSwLevels()
        {
            _calFactor1.Value = double.NaN;
            _calFactor2.Value = double.NaN;
            _calFactor3.Value = double.NaN;
            _switchingLevel1.Value = double.NaN;
            _switchingLevel2.Value = double.NaN;
        }

        /// <summary>
        /// Virtual so derived measurements can supply other values. The band index selects an entry
        /// from the table that matches the chosen IF bandwidth.
        /// </summary>
        protected virtual void GetSnrThresAtt2Margin()
        {
            // DetermineBand expects MHz, so the center frequency in Hz is divided by 1e6.
            NoiseFigure.NoiseFigureEnums.Band band = DetermineBand(_centFreq.Value / 1.0e6);
            InstrumentMmrDatabase pdbMmr = _pdb.SafeGet<InstrumentMmrDatabase>("InstrumentMmrData");
            IEnumParameter<TunedRfLvlIfBwMode> biasOpt = _data.SafeGet<IEnumParameter<TunedRfLvlIfBwMode>>("IfBandwidth");
            switch (biasOpt.Value)
            {
                case TunedRfLvlIfBwMode.BW10Hz:
                    _snrThreshold.Value = pdbMmr.SnrThr10Hz[(int)band];
                    _range2Att.Value = pdbMmr.Range2Attn10Hz[(int)band];
                    _windowMargin.Value = pdbMmr.WindowMargin10Hz[(int)band];
                    break;
                case TunedRfLvlIfBwMode.BW75Hz:
                    _snrThreshold.Value = pdbMmr.SnrThr75Hz[(int)band];
                    _range2Att.Value = pdbMmr.Range2Attn75Hz[(int)band];
                    _windowMargin.Value = pdbMmr.WindowMargin75Hz[(int)band];
                    break;
                case TunedRfLvlIfBwMode.BW30kHz:
                    _snrThreshold.Value = pdbMmr.SnrThr30kHz[(int)band];
                    _range2Att.Value = pdbMmr.Range2Attn30kHz[(int)band];
                    _windowMargin.Value = pdbMmr.WindowMargin30kHz[(int)band];
                    break;
                case TunedRfLvlIfBwMode.BW200kHz:
                    _snrThreshold.Value = pdbMmr.SnrThr200kHz[(int)band];
                    _range2Att.Value = pdbMmr.Range2Attn200kHz[(int)band];
                    _windowMargin.Value = pdbMmr.WindowMargin200kHz[(int)band];
                    break;
                // Any other IF bandwidth leaves the three outputs at their previous values.
                default:
                    break;
            }
        }

        private void GetSensorInsertionLoss()
        {
            NoiseFigure.NoiseFigureEnums.Band band = DetermineBand(_centFreq.Value / 1.0e6);
            // The sensor insertion loss depends only on the band, not on the IF bandwidth.
            _sensorInsertionLoss.Value = Constants.SensorInsertionLoss[(int)band];
        }

        /// <summary>
        /// Both arguments are in Hz. Each is converted to MHz and mapped to a band, so two
        /// frequencies on either side of a band edge compare as different bands.
        /// </summary>
        public static bool InSameBand(double freq1, double freq2)
        {
            NoiseFigure.NoiseFigureEnums.Band band1 = DetermineBand(freq1 / 1.0e6);
            NoiseFigure.NoiseFigureEnums.Band band2 = DetermineBand(freq2 / 1.0e6);

            return (band1 == band2);
        }

        /// <summary>
        /// The argument is in MHz. The band comes from the shared EMPxaBandTable instance through
        /// UncertCalcUtils.GetBand.
        /// </summary>
        public static NoiseFigure.NoiseFigureEnums.Band DetermineBand(double freq)
        {
            IBandTable bandtable = EMPxaBandTable.Instance;

            return UncertCalcUtils.GetBand(freq, bandtable);
        }

    }
}
