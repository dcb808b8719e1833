/*
 * Computes ratio readouts for one audio result: frequency, level, distortion or SINAD, chosen by
 * the SCPI name given at construction. AssignInitRefValue decides when the reference becomes valid
 * and hands SetRatioRef to the deferred-resolve action, which captures the current result into
 * RatioReference. AssignRatioValue then writes the result relative to that reference into the
 * matching ratio parameter, in log or linear form according to RatioMode. GetRatioValue and
 * GetRefValue return the reported values, or -999.0 in Peak display mode. HasValidRefValue is the
 * flag that gates these steps.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Audio
{
    public class AudioConversionHandler
    {
        private IAudioAveraging _averager;
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        private IEnumParameter<DisplayMode> _displayMode;
        private IEnumParameter<AudFreqDisplayUnit> _displayFreqUnit;
        private IEnumParameter<AudioLevelUnit> _displayLevelUnit;
        private IEnumParameter<AudioRatioUnit> _displayRatioUnit;
        private IEnumParameter<EnumLogLin> _ratioMode;
        private IDoubleParameter _ratioRef;
        private IBooleanParameter _ratioRefMode;
        private IFrequencyParameter _audioFreq;
        private IAmplitudeParameter _audioLevel;
        private IDoubleParameter _audioDist;
        private IDoubleParameter _audioSinad;
        private IDoubleParameter _audioRatioFreq;
        private IDoubleParameter _audioRatioLevel;
        private IDoubleParameter _audioRatioDist;
        private IDoubleParameter _audioRatioSinad;
        /// <summary>
        /// Callback runner taken from the dictionary; SetRatioRef is passed to it rather than
        /// called directly.
        /// </summary>
        private Action<Action> _deferResolveAction;
        private string _scpiName;
        /// <summary>
        /// Once true, AssignInitRefValue does nothing more and AssignRatioValue starts writing
        /// ratios.
        /// </summary>
        public bool HasValidRefValue { get; set; }

        public AudioConversionHandler(IDataDictionary data, IAudioAveraging averager, string scpiName)
        {
            _scpiName = scpiName;
            _averager = averager;

            _averageState = data.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = data.SafeGet<IIntParameter>("Average Number");
            _displayMode = data.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
            _ratioRef = data.SafeGet<IDoubleParameter>("RatioReference");
            _ratioRefMode = data.SafeGet<IBooleanParameter>("RatioReferenceMode");
            _ratioMode = data.SafeGet<IEnumParameter<EnumLogLin>>("RatioMode");
            _audioFreq = data.SafeGet<IFrequencyParameter>("AudioFreq");
            _audioLevel = data.SafeGet<IAmplitudeParameter>("AudioLevel");
            _audioDist = data.SafeGet<IDoubleParameter>("AudioDist");
            _audioSinad = data.SafeGet<IDoubleParameter>("AudioSinad");
            _audioRatioFreq = data.SafeGet<IDoubleParameter>("AudioRatioFreq");
            _audioRatioLevel = data.SafeGet<IDoubleParameter>("AudioRatioLevel");
            _audioRatioDist = data.SafeGet<IDoubleParameter>("AudioRatioDist");
            _audioRatioSinad = data.SafeGet<IDoubleParameter>("AudioRatioSinad");
            _deferResolveAction = data.SafeGet<Action<Action>>("DeferResolveAction");

            // Fills only the unit field that matches the SCPI name; the other two unit fields stay
            // unset.
            SetDisplayUnitParam(data);
        }
        /// <summary>
        /// In Peak mode nothing happens. With RatioReferenceMode off, the reference counts as valid
        /// at once and the present RatioReference is used. With it on, the current result is
        /// captured only once, after averaging is off or the counter has reached the average
        /// number. With number 10, calls at counts 1 to 9 do nothing and the call at count 10
        /// captures.
        /// </summary>
        public void AssignInitRefValue()
        {
            if (_displayMode.Value == DisplayMode.Peak)
            {
                return;
            }

            if (!_ratioRefMode.Value)
            {
                HasValidRefValue = true;
                return;
            }

            if (HasValidRefValue)
            {
                return;
            }

            bool averageEnabled = _averageState.Value
                                && _averager.AvgCounter >= _averageNumber.Value;
            bool averageDisabled = !_averageState.Value;

            if (averageEnabled || averageDisabled)
            {
                HasValidRefValue = true;
                _deferResolveAction(SetRatioRef);
            }
        }

        public void AssignRatioValue()
        {
            if (HasValidRefValue == false)
            {
                return;
            }

            // An SCPI name that is none of the four writes nothing.
            if (_scpiName == "AUDFreq")
            {
                // The frequency and level parameters are cast so that they can use the shared
                // IDoubleParameter overload.
                AssignRatioValue((IDoubleParameter)_audioFreq, _audioRatioFreq);
            }
            else if (_scpiName == "AUDLevel")
            {
                AssignRatioValue((IDoubleParameter)_audioLevel, _audioRatioLevel);
            }
            else if (_scpiName == AudioDistortionMeasurement.SCPI_NAME)
            {
                AssignRatioValue(_audioDist, _audioRatioDist);
            }
            else if (_scpiName == AudioSinadMeasurement.SCPI_NAME)
            {
                AssignRatioValue(_audioSinad, _audioRatioSinad);
            }
        }

        public double GetRatioValue(IDoubleParameter ratioParam)
        {
            if (_displayMode.Value == DisplayMode.Peak)
            {
                return -999.0;
            }

            return ratioParam.Value;
        }

        /// <summary>
        /// Reports the reference in the displayed unit. For distortion shown in Dbc, a percentage
        /// is converted to dB, so 10 becomes -20. For SINAD shown in Dbno, a dB value is converted
        /// to a percentage, so -20 becomes 10.
        /// </summary>
        public double GetRefValue(IDoubleParameter refParam)
        {
            if (_displayMode.Value == DisplayMode.Peak)
            {
                return -999.0;
            }

            if (_scpiName == AudioDistortionMeasurement.SCPI_NAME)
            {
                if (_displayRatioUnit.Value == AudioRatioUnit.Dbc)
                {
                    return PctToDb(refParam.Value);
                }
            }
            else if (_scpiName == AudioSinadMeasurement.SCPI_NAME)
            {
                if (_displayRatioUnit.Value == AudioRatioUnit.Dbno)
                {
                    return DbToPct(refParam.Value);
                }
            }
            return refParam.Value;
        }

        private void AssignRatioValue(IDoubleParameter source, IDoubleParameter target)
        {
            bool logEnable = _ratioMode.Value == EnumLogLin.Log;

            if (logEnable)
            {
                AssignLogRatioValue(source, target);
            }
            else
            {
                AssignLinRatioValue(source, target);
            }
        }

        /// <summary>
        /// Frequency uses 10*log10 of the ratio; level and distortion use 20*log10, so level 2
        /// against reference 1 gives 6.02 dB. SINAD is already in dB, so it is subtracted. A zero
        /// reference makes the division give infinity or NaN, and that value is stored as is.
        /// </summary>
        private void AssignLogRatioValue(IDoubleParameter source, IDoubleParameter target)
        {
            if (_scpiName == "AUDFreq")
            {
                target.Value = 10.0 * Math.Log10(source.Value / _ratioRef.Value);
            }
            else if (_scpiName == "AUDLevel"
                  || _scpiName == AudioDistortionMeasurement.SCPI_NAME)
            {
                target.Value = 20.0 * Math.Log10(source.Value / _ratioRef.Value);
            }
            else
            {
                target.Value = source.Value - _ratioRef.Value;
            }
        }

        /// <summary>
        /// Frequency, level and distortion become a percentage of the reference; for example, 150
        /// against 100 gives 150. For SINAD, the dB difference is turned into a percentage, so a 6
        /// dB difference gives about 199.5.
        /// </summary>
        private void AssignLinRatioValue(IDoubleParameter source, IDoubleParameter target)
        {
            if (_scpiName == "AUDFreq"
                    || _scpiName == "AUDLevel"
                    || _scpiName == AudioDistortionMeasurement.SCPI_NAME)
            {
                target.Value = source.Value / _ratioRef.Value * 100.0;
            }
            else
            {
                target.Value = DbToPct(source.Value - _ratioRef.Value);
            }
        }

        /// <summary>
        /// Copies the current value of the selected result into RatioReference. An unknown SCPI
        /// name leaves the reference unchanged.
        /// </summary>
        private void SetRatioRef()
        {
            if (_scpiName == "AUDFreq")
            {
                _ratioRef.Value = _audioFreq.Value;
                return;
            }
            else if (_scpiName == "AUDLevel")
            {
                _ratioRef.Value = _audioLevel.Value;
                return;
            }
            else if (_scpiName == AudioDistortionMeasurement.SCPI_NAME)
            {
                _ratioRef.Value = _audioDist.Value;
                return;
            }
            else if (_scpiName == AudioSinadMeasurement.SCPI_NAME)
            {
                _ratioRef.Value = _audioSinad.Value;
                return;
            }
        }

        private void SetDisplayUnitParam(IDataDictionary data)
        {
            if (_scpiName == "AUDFreq")
                _displayFreqUnit = data.SafeGet<IEnumParameter<AudFreqDisplayUnit>>("DisplayUnit");
            else if (_scpiName == "AUDLevel")
                _displayLevelUnit = data.SafeGet<IEnumParameter<AudioLevelUnit>>("DisplayUnit");
            else
                _displayRatioUnit = data.SafeGet<IEnumParameter<AudioRatioUnit>>("DisplayUnit");
        }

        /// <summary>
        /// Percent to dB, with 100 as 0 dB; for example, 1 gives -40.
        /// </summary>
        public static double PctToDb(double pct)
        {
            return 20.0 * Math.Log10(pct/100.0);
        }

        /// <summary>
        /// Inverse of PctToDb; for example, -20 gives 10.
        /// </summary>
        public static double DbToPct(double db)
        {
            return 100.0 * Math.Pow(10.0, db/20.0);
        }
    }
}
