/*
 * Keeps the mechanical attenuation setting snapped to whole multiples of the attenuation step
 * size, and ties it to an optional signal path configuration. When the attenuation changes,
 * FirstChange rounds it to the nearest step. Outside calibration, and when the configuration is
 * non-zero, FirstChange also switches the configuration to UserDefined and records the value.
 * Adjust then overwrites the attenuation from the configuration. It uses the recorded user value
 * for UserDefined, or an entry of the attenuation results list for the other settings. The three
 * signal path parameters are fetched only when the dictionary holds a signal path configuration,
 * and the code that uses them is guarded by the same flag.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.NoiseFigure;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class AttenuationDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter m_AttenStepSize;
        private IDoubleParameter m_Attenuation;

        private IEnumParameter _signalPathConfig;
        private IListParameter _signalPathAttenResults;
        private IRelativeAmplitudeParameter _userDefinedAtten;

        /// <summary>
        /// Set once in the constructor. When false, the three signal path fields stay null, and
        /// FirstChange and Adjust skip every step that would touch them.
        /// </summary>
        private bool _supportSignalPathConfig;

        private NoiseFigureMeasurement _meas;

        /// <summary>
        /// Passes the attenuation parameter and its key to the base class along with the dictionary
        /// and the sups array. It then caches the step size, the attenuation itself and the owning
        /// noise figure measurement, which is needed for its CalInProgress flag.
        /// </summary>
        public AttenuationDepInfo(IMeasurement meas, IDataDictionary dd, string[] sups)
            : base((IParameter)dd.SafeGet<IDoubleParameter>("Mechanical Atten"), dd, sups, "Mechanical Atten")
        {
            m_AttenStepSize = dd.SafeGet<IIntParameter>("Mechanical Atten Step Size");
            m_Attenuation = dd.SafeGet<IDoubleParameter>("Mechanical Atten");
            _meas = (NoiseFigureMeasurement)meas;

            // Looks the key up in the inherited _data dictionary. The signal path parameters are
            // only fetched when that key exists, so instruments without this configuration still
            // construct.
            _supportSignalPathConfig = _data.Contains(NameStrings.SignalPathConfig);
            if (_supportSignalPathConfig)
            {
                _signalPathConfig = _data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
                _signalPathAttenResults = _data.SafeGet<IListParameter>(NameStrings.SignalPathConfigAttenResults);
                _userDefinedAtten = _data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UserDefinedAtten);
            }
        }

        public override void FirstChange()
        {
            base.FirstChange(); // notify attached data objects
            double attenValue = m_Attenuation.Value;
            double stepValue = m_AttenStepSize.Value;

            // With a step of 10 and an attenuation of 14: the floor is 1, the remainder is 4 and
            // the midpoint is 5, so the value rounds down to 10. An attenuation of 16 gives a
            // remainder of 6, which is at least 5, so it rounds up to 20. A remainder of exactly
            // half a step rounds up.
            double attenTimesSteps = Math.Floor(attenValue / stepValue);
            double attenMod = attenValue % stepValue;
            if (attenMod != 0)
            {
                double mid = m_AttenStepSize.Value / 2;
                if (attenMod >= mid)
                {
                    m_Attenuation.Value = m_AttenStepSize.Value * (attenTimesSteps + 1);
                }
                else
                {
                    m_Attenuation.Value = m_AttenStepSize.Value * attenTimesSteps;
                }
            }

            // Recording the user defined amp.
            if (_supportSignalPathConfig && !_meas.CalInProgress && 
                (int)(NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != 0)
            {
                // Runs after the rounding, so the stored user value is always a whole step. It is
                // skipped during calibration so that attenuation changes made by the calibration
                // do not replace the selected configuration.
                _signalPathConfig.Value = NoiseFigureEnums.NfigSignalPath.UserDefined;
                _userDefinedAtten.Value = m_Attenuation.Value;
            }
        }

        public override void Adjust()
        {
            base.Adjust(); // let attached data objects adjust

            if (!_supportSignalPathConfig)
            { return; }

            // A configuration value of 0 leaves the attenuation alone. Any other value replaces
            // it, so a change made by FirstChange survives only because FirstChange also switched
            // the configuration to UserDefined.
            NoiseFigureEnums.NfigSignalPath configValue = (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value;
            if ((int)configValue != 0)
            {
                int index = -1;
                bool userDefined = false;
                switch (configValue)
                {
                    case NoiseFigureEnums.NfigSignalPath.Both:
                        {
                            index = 0;
                            break;
                        }
                    case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                        {
                            index = 1;
                            break;
                        }
                    case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                        {
                            index = 2;
                            break;
                        }
                    case NoiseFigureEnums.NfigSignalPath.None:
                        {
                            index = 3;
                            break;
                        }
                    case NoiseFigureEnums.NfigSignalPath.UserDefined:
                        {
                            m_Attenuation.Value = _userDefinedAtten.Value;
                            userDefined = true;
                            break;
                        }
                    default:
                        {
                            index = 0;
                            break;
                        }
                }
                if (!userDefined)
                {
                    // The list is read by position: Both uses entry 0, UsbPaOnly entry 1,
                    // IntPaOnly entry 2 and None entry 3. Any unlisted value falls back to entry
                    // 0. The list must therefore hold at least four entries for these cases.
                    m_Attenuation.Value = (double)_signalPathAttenResults.Value[index];
                }
            }
        }
    }
}
