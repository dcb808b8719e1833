/*
 * Controls whether gate length is enabled, along with its minimum value and its disable message.
 * Adjust chooses one case in priority order: FFT gate method, then level gate control, then source
 * tracking, and otherwise enabled. In the FFT case, the minimum length, or the length itself, is
 * tied to 1.83/RBW. Each disable reason keeps an English message for the parameter's error text
 * and a localized one for the reason string.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.GPSA.Deps
{
    public class GateLengthDepInfo : DataObjDepInfo
    {
        #region Creators and Destructors
        public GateLengthDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateLength"), _sups)
        {
            // The cast uses "as", so this can be null. Adjust then treats the method as not FFT.
            _gateMethod = dict["GateMethod"] as IEnumParameter;
            _gateControl = dict.SafeGet<IEnumParameter>("GateControl");
            _rbw = dict.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _tgEnabled = dict.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _disableString = dict.SafeGet<IStringParameter>("GateLengthDisableReason");
            // This is the same object as the base's external parameter, viewed as a time
            // parameter.
            _gateLength = (ITimeParameter)_externalObj;
            _gateLengthFftForced = dict.SafeGet<IBooleanParameter>("GateLengthFftForced");

            _fftDisableMessage = ApplicationResourceHelper.GetEnglishMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Gate_Control_Restriction);
            _levelDisableMessage = ApplicationResourceHelper.GetEnglishMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Gate_Method_Restriction);

            _fftLocalizedMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Gate_Control_Restriction);
            _levelLocalizedMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Gate_Method_Restriction);
        }
        #endregion   

        #region IDependencyInfo Members

        public override void Adjust()
        {
            bool usingFft = (_gateMethod != null) && (GateMethod.FFT == (GateMethod)_gateMethod.Value);
            bool enable = true;
            string message = "";
            string localizedMessage = "";

            // The minimum used in every mode except forced FFT.
            const double minFftAllowed = 1e-07;
            double minToUse = minFftAllowed;
            
            if (usingFft)
            {
                message = _fftDisableMessage;
                localizedMessage = _fftLocalizedMessage;

                if (_gateLengthFftForced.Value)
                {
                    // In forced FFT mode, gate length stays editable, but its floor becomes
                    // 1.83/RBW. For example, a 1 MHz RBW gives 1.83 µs.
                    minToUse = 1.83 / _rbw.Value;
                }
                else
                {
                    // In unforced FFT mode, the length is not editable and is pinned to 1.83/RBW.
                    enable = false;

                    double currentGateLength = _gateLength.Value;
                    double newLength = 1.83 / _rbw.Value;
                    if (currentGateLength != newLength)
                    {
                        // The parameter is enabled before the write. The enabled-state check at
                        // the end then sees a change and disables it again with the FFT message.
                        _gateLength.Enabled = true;
                        _gateLength.Value = newLength;
                    }
                }
            }
            else if ((GateControl)_gateControl.Value == GateControl.Level)
            {
                message = _levelDisableMessage;
                localizedMessage = _levelLocalizedMessage;

                // Level gating disables gate length with the level message.
                enable = false;                
            }
            else if (_tgEnabled.Value)
            {
                // Source tracking disables gate length with empty messages.
                enable = false;
            }

            // Keeps the minimum in step with the current mode, raising or lowering it.
            if (_gateLength.MinValue != minToUse)
            {
                // The minimum is written only when it differs, and it is set before the enabled
                // state.
                _gateLength.MinValue = minToUse;
            }

            if (_gateLength.Enabled != enable)
            {
                // The messages are written only when the enabled state flips. Moving between two
                // disabled cases keeps the earlier message.
                _gateLength.DisabledErrorMessage = message;
                _disableString.Value = localizedMessage;
                _gateLength.Enabled = enable;
            }
        }
        #endregion

        #region Private Methods
        #endregion

        #region Fields
        /// <summary>
        /// Superiors are named as strings: gate method, gate control and RBW.
        /// </summary>
        private static string[] _sups = new string[]
        {
            typeof (GateMethodDepInfo).Name,
            typeof (GateControlDepInfo).Name,
            typeof (RbwDepInfo).Name,
        };

        private IEnumParameter _gateMethod;
        private IEnumParameter _gateControl;
        private ITimeParameter _gateLength;
        private IFrequencyParameter _rbw;
        private IStringParameter _disableString;
        private IBooleanParameter _tgEnabled;
        private IBooleanParameter _gateLengthFftForced;
        private string _fftDisableMessage;
        private string _levelDisableMessage;

        private string _levelLocalizedMessage;
        private string _fftLocalizedMessage;

        #endregion
    }
}
