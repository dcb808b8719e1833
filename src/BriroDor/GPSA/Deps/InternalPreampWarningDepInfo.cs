using System;
using System.Collections;

using Common;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{ 
    /// <summary>
    /// Keeps the preamp-unspecified warning status bit in step with the start frequency, preamp
    /// mode and preselector state.
    /// </summary>
    public class InternalPreampWarningDepInfo : DataObjDepInfo
    {
        #region Superiors
        private static Type[] _superiors = 
            { 
                typeof(StartDepInfo),
                typeof(PreampModeDepInfo),
                typeof(RFPreselStateDepInfo)
            };
        #endregion Superiors

        #region Private members
        private IFrequencyParameter _startFreq;
        private PreampModeEnumParam _preampMode;
        private double _preampMinFreq;
        private object[] _preampMinFreqObj;
        private readonly IMeasurement _meas = null;
        #endregion Private members

        #region Constructors
        /// <summary>
        /// Constructor for use with DataDictionary
        /// </summary>
        public InternalPreampWarningDepInfo(IDataDictionary info, IMeasurement meas)
            : base(info["InternalPreampWarning"],info,_superiors)
        {
            _startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            _preampMode = _data.SafeGet<PreampModeEnumParam>("Internal Preamp Mode");
            // Cached at construction; Adjust re-reads both because the minimum depends on the
            // preselector state.
            _preampMinFreq = GetPreampMinFreq(_data);
            _preampMinFreqObj = GetPreampMinFreqObj(_preampMinFreq);
            _meas = meas;
        }
        #endregion Constructors

        #region Static Members
        /// <summary>
        /// Compute preample minimum frequency based on the preamp mode information 
        /// </summary>
        public static double GetPreampMinFreq(IDataDictionary info)
        {
            Hashtable database = info.SafeGet<Hashtable>("PlatformDatabase");

            // Preselector on selects a different minimum from the platform database; a missing
            // entry makes the unboxing cast throw.
            if (((IBooleanParameter)info["EMIPreselectorState"]).Value)
            {
                return (double)database["RFPreampRFPreselMinFreq"];
            }
            else
            {
                return (double)database["PreampMinFreq"];
            }
        }

        /// <summary>
        /// Return the preamp minimum frequency in format required to use in a status bit. 
        /// </summary>
        public static Object[] GetPreampMinFreqObj(double preampMinFreq)
        {
            IFrequencyParameter preampMinFreqParam = new FrequencyParameter();
            preampMinFreqParam.Value = preampMinFreq;
            preampMinFreqParam.FormatString = "{0:A1}Hz";

            // Returned as one formatted string argument for the status message.
            return new Object[] { preampMinFreqParam.FormattedValue };
        }

        /// <summary>
        /// Sets the W4 status bit indicating that the Start freq is below preamp mode
        /// and the masurement will be unspecified.  Do nothing if the bit is already
        /// set.
        /// </summary>
        public static void SetPreampWarning(IBooleanParameter state, Object[] preampMinFreqObj)
        {
            // The boolean parameter mirrors the status bit, so the message is posted only on a
            // false-to-true edge.
            if (state.Value == false)
            {
                state.Value = true;

                // Post a W4 warning for preamp unspec electrical measurement
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.SetStatusBit(StatusQuestionableIntegrityUncal.PreampUnspec, "",  preampMinFreqObj);
            }
        }

        /// <summary>
        /// Clears the W4 status bit indicating that the Start freq is below preamp mode.
        /// Do nothing if the bit is not set.
        /// </summary>
        public static void ClearPreampWarning(IBooleanParameter state, Object[] preampMinFreqObj)
        {
            // Only a true-to-false edge clears the status bit, keeping posts and clears paired.
            if (state.Value == true)
            {
                state.Value = false;

                // Clear the W4 warning for preamp unspec electrical measurement
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.ClearStatusBit(StatusQuestionableIntegrityUncal.PreampUnspec, "", preampMinFreqObj);
            }
        }
        #endregion Static functions

        #region Public functions
        /// <summary>
        /// Adjust states
        /// </summary>
        public override void Adjust()
        {
            // Must be active.  Pending changes are not enough since preamp band file
            // for on/off Preselector has different minimum freqs and the preamp band 
            // file has not been read yet.
            if (_meas.IsActive)
            {
                _preampMinFreq = GetPreampMinFreq(_data);
                _preampMinFreqObj = GetPreampMinFreqObj(_preampMinFreq);

                if (_preampMode.Value != PreampMode.Off)
                {
                    // Warn only while the preamp is on and the start frequency is strictly below
                    // the minimum; equal counts as in range.
                    if (_startFreq.Value < _preampMinFreq)
                    {
                        // Special situation in which Start Freq is adjusted because it
                        // is below the preampMinFreq.  The prsel can then change, locking
                        // out the preselector, if the speedy preselector is off.
                        // The warning unspecified message should posted under these
                        // circumstances.
                        if (this._dependencyResolver.Instigator is RFPreselStateDepInfo)
                        {
                            // Clearing first resets the state so the following set posts the
                            // warning again after a preselector change.
                            ClearPreampWarning((IBooleanParameter)_externalObj, _preampMinFreqObj);
                        }
                        
                        SetPreampWarning((IBooleanParameter)_externalObj, _preampMinFreqObj);
                    }
                    else
                    {
                        ClearPreampWarning((IBooleanParameter)_externalObj, _preampMinFreqObj);
                    }
                }
                else
                {
                    ClearPreampWarning((IBooleanParameter)_externalObj, _preampMinFreqObj);
                }
            }
        }
        #endregion Public functions

    }
}
