/*
 * Keeps the combined preamp mode (Off, Low, High) in step with the separate SCPI on/off flag and
 * band. FirstChange maps a new mode onto the on flag and the band. Adjust reacts to the electrical
 * attenuator: while it is on, the mode and the on flag are forced off and both controls are
 * disabled. While it is off, the controls are re-enabled if the preamp maximum frequency is above
 * zero. When nothing instigated the change, Adjust also rebuilds the mode from the on flag and the
 * band.
 */
using System;
using Common;
using Common.DR;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info  resetting the Internal Preamp Mode
    /// </summary>
    public class PreampModeDepInfo : DataObjDepInfo
    {
        #region Private members
        private PreampModeEnumParam _preampMode;
        private IBooleanParameter _scpiPreampOn;
        private PreampBandEnumParam _scpiPreampBand;
        private IBooleanParameter _elecAttenOn;
        private IFrequencyParameter _preampMaxFreq;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PreampModeDepInfo(IDataDictionary info)
            : base(info["Internal Preamp Mode"],info,_superiors)
        {
            _preampMode = (PreampModeEnumParam)_externalObj;
            _elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            _scpiPreampOn = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            _scpiPreampBand = (PreampBandEnumParam)_data["Internal Preamp Band"];
            _preampMaxFreq = _data.SafeGet<IFrequencyParameter>("PreampMaxFreq");  
        }

        /// <summary>
        /// FirstChange operation
        /// </summary>
        public override void FirstChange()
        {
            // Off clears only the on flag and leaves the band as it was, so switching back to on
            // restores the previous band. Mode values outside these three cases change nothing.
            switch ((PreampMode)_externalObj.Value)
            {
                case PreampMode.Off :
                    _scpiPreampOn.Value = false;
                    break;

                case PreampMode.Low :
                    _scpiPreampOn.Value = true;
                    _scpiPreampBand.Value = PreampBand.Low;
                    break;

                case PreampMode.High :
                    _scpiPreampOn.Value = true;
                    _scpiPreampBand.Value = PreampBand.High;
                    break;
            }
        }

        /// <summary>
        /// Adjust operation
        /// </summary>
        public override void Adjust()
        {
            // The electrical attenuator excludes the preamp: while the attenuator is on, this
            // branch wins regardless of the current mode.
            if (_elecAttenOn.Value)
            {
                // If Electrical Atten On turn off Preamp
                if (_preampMode.Value != PreampMode.Off)
                {
                    // Make sure Pre Mode = Off
                    if (_preampMode.Value != PreampMode.Off)
                    {
                        _preampMode.Value = PreampMode.Off;
                    }
                    // Make sure the Preamp State = Off
                    if (_scpiPreampOn.Value)
                    {
                        _scpiPreampOn.Value = false;
                    }
                }

                // Disable choice of Preamp State
                _externalObj.Enabled = false;
                // Both controls are disabled even when the mode was already Off.
                _scpiPreampOn.Enabled = false;

            }
            else
            {
                // If Preamp Hardware installed and not already enabled, enable the Preamp
                if ((!_externalObj.Enabled) || (!_scpiPreampOn.Enabled))
                {
                    // A maximum frequency of zero leaves both controls disabled once they have
                    // been disabled.
                    if (_preampMaxFreq.Value > 0)
                    {
                        _externalObj.Enabled = true;
                        _scpiPreampOn.Enabled = true;
                    }
                }

                // Re-compute Preamp Mode unless depInfo was the instigator
                if (null == _dependencyResolver.Instigator)
                {
                    // The on flag and band decide the mode. If the preamp is on but the band is
                    // neither Low nor High, the mode keeps its old value.
                    if (_scpiPreampOn.Value)
                    {
                        if (_scpiPreampBand.Value == PreampBand.Low)
                        {
                            _preampMode.Value = PreampMode.Low;
                        }
                        else if (_scpiPreampBand.Value == PreampBand.High)
                        {
                            _preampMode.Value = PreampMode.High;
                        }
                    }
                    else
                    {
                        _preampMode.Value = PreampMode.Off;
                    }
                }
            }
        }

        #region Superiors
        /// <summary>
        /// A static initializer runs before any instance is built, so this array is ready when the
        /// constructor passes it to the base, even though it is declared last.
        /// </summary>
        private static Type[] _superiors = 
            {
                typeof(ElecAttenOnDepInfo),
                typeof(ScpiPreampOnDepInfo),
            };
        #endregion Superiors.
    }
}
