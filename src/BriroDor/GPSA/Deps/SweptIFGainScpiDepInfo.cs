using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps the SCPI Swept IF Gain state in step with Swept IF Gain.
    /// </summary>
    public class SweptIFGainScpiDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior is named by string here, so this rule runs after whatever dep info registers
        /// under "SweptIFGainDepInfo".
        /// </summary>
        public SweptIFGainScpiDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("SweptIFGainScpi"), _sups)
        {
            _sweptIFGainScpi = (IBooleanParameter)_externalObj;
            _sweptIFGain = dict.SafeGet<SweptIFGainEnumParam>("Swept IF Gain");
            _sweptIFGainAuto = dict.SafeGet<IBooleanParameter>("Swept IF Gain Auto");
        }

        /// <summary>
        /// If this gets changed by the user, turn off the Automode of the
        /// sweptIFGain parameter.
        /// </summary>
        public override void FirstChange()
        {
            // Any user write to the SCPI state takes Swept IF Gain out of auto, whichever way it
            // was set.
            _sweptIFGainAuto.Value = false;

            // If we just got turned off, turn Swept IF Gain to Low
            if ((!_sweptIFGainScpi.Value) &&
                (_sweptIFGain.Value != LowHigh.Low))
            {
                // Turning the SCPI state off forces Low; the early return skips the High branch.
                _sweptIFGain.Value = LowHigh.Low;
                return;
            }
            else if (_sweptIFGainScpi.Value)   // We just got turned on,  Turn Swept IF Gain to HIGH
            {
                // High can be disabled, so its member info is checked before it is applied.
                Keysight.SA.Data.EnumMemberInfo eInfo = _sweptIFGain.GetEnumMemberInfo(LowHigh.High);
                if (_sweptIFGain.Value != LowHigh.High)
                {
                    if (eInfo.Enabled)
                    {
                        _sweptIFGain.Value = LowHigh.High;
                        return;
                    }
                    else
                    {
                        // When High is disabled the request is refused: a settings-conflict error
                        // is posted if a message service exists, and the SCPI state is reverted to
                        // off.
                        IMessageService mgr = InstrumentServiceProvider.GetService<IMessageService>();
                        if (mgr != null)
                            mgr.PostErrorMsg(ScpiStatusNumber.SettingsConflict, eInfo.DisabledErrorMessage);
                        _sweptIFGainScpi.Value = false;
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors Swept IF Gain into the SCPI boolean: Low maps to false, any other value to true.
        /// Writes happen only on a mismatch, so no change is raised needlessly.
        /// </summary>
        public override void Adjust()
        {
            if (_sweptIFGain.Value == LowHigh.Low)
            {
                if (_sweptIFGainScpi.Value == true)
                    _sweptIFGainScpi.Value = false;
            }
            else
            {
                if (_sweptIFGainScpi.Value == false)
                    _sweptIFGainScpi.Value = true;
            }
        }

        private SweptIFGainEnumParam _sweptIFGain;
        private IBooleanParameter _sweptIFGainScpi;
        private IBooleanParameter _sweptIFGainAuto;
        private static string[] _sups = new string[] { "SweptIFGainDepInfo" };
    }

    /// <summary>
    /// Nothing for the Scpi dep info to do if SweptIFGainAuto gets changed
    /// </summary>
    public class SweptIFGainAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// No superiors, so nothing drives this parameter; other dep infos only read it.
        /// </summary>
        public SweptIFGainAutoDepInfo(IDataDictionary info)
            : base(info["Swept IF Gain Auto"], info, new System.Type[] { }, null)
        { }
    }
    public class FftIFGainDepInfo : DataObjDepInfo
    {
        public FftIFGainDepInfo(IDataDictionary info) :
            base(info["FftIFGain"], info, _superiors, null)
        {
            // The FFT IF Gain is a scpi-only exposed version of the Swept IF Gain.
            // So it has no parameter receptacle or user interface.
            // In order to get the user interface, we have to use the Swept IF Gain's
            // widgets.  Therefore, whenever something happens to Sweep IF Gain,
            // or Sweep IF Gain Auto, FFT IF Gain must respond.

            ConnectDataTouchedEvent();
            _sweptIFGain = (SweptIFGainEnumParam)_data["Swept IF Gain"];
            _sweptIFGainAuto = _data.SafeGet<IBooleanParameter>("Swept IF Gain Auto");
            _fftIFGain = (FftIFGainEnumParam)_data["FftIFGain"];
            _fftIFGainAuto = _data.SafeGet<IBooleanParameter>("FftIFGainAuto");
            _sweepTypeRule = _data.SafeGet<IEnumParameter>("SweepTypeRule");

            // ConnectDataTouchedEvent is also called before the lookups above, so it runs twice in
            // this constructor.
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// If the user changes the value of FFT IF Gain (the actual responder),
        /// then turn off Auto
        /// </summary>
        public override void FirstChange()
        {
            _fftIFGainAuto.Value = false;
        }

        /// <summary>
        /// If IFGAINAUTO == ON, then FFTIFGAIN should follow nToneSweepType
        /// HIGH (Option 2FP) = FFT = Multitone
        /// LOW (Standard IFGain) = Swept = Single Tone
        ///
        /// If IFGAINAUTO == ON, then SWEPTIFGAIN and FFTIFGAIN update to match accordingly
        /// </summary>
        public override void Adjust()
        {
            // Enablement of HighGain is refreshed before the auto check, so it stays current even
            // when auto is off.
            CheckForDisable();

            // With auto off the user's FFT IF Gain stays as set.
            if (!_fftIFGainAuto.Value)
            {
                return;
            }

            // The Sweep Type must be other than Auto (Single Tone or Multitone).
            // Since FFT IF Gain does not have an AUTO, The Swept Gain is now influencing
            // the only UI for this param.  So don't show the user Low Band Gain as
            // Low/High, it's always (Low) and Low Band Gain Auto is Off.
            FftIfGainUI expected;

            // Only SingleTone gives Low; every other sweep type rule value gives High.
            if ((SwpTypeAutoRule)_sweepTypeRule.Value == SwpTypeAutoRule.SingleTone)
            {
                expected = FftIfGainUI.Low;
            }
            else
            {
                expected = FftIfGainUI.High;
            }

            if (expected != _fftIFGain.Value)
            {
                _fftIFGain.Value = expected;
            }
        }

        /// <summary>
        /// We don't currently have an option to allow IFGain to be set to HIGH in FFT mode, so we
        /// need to disable that menu-item.
        /// </summary>
        private void CheckForDisable()
        {
            // HighGain is enabled unless Swept IF Gain is manual and Low. Manual High or auto
            // leaves it enabled.
            Keysight.SA.Data.EnumMemberInfo eInfo = _fftIFGain.GetEnumMemberInfo(FftIfGainUI.HighGain);

            bool shouldEnable = false;

            if (!_sweptIFGainAuto.Value && _sweptIFGain.Value.Equals(LowHigh.Low))
            {
                shouldEnable = false;
            }
            else
            {
                shouldEnable = true;
            }

            if (eInfo.Enabled != shouldEnable)
            {
                eInfo.Enabled = shouldEnable;
            }
        }

        /// <summary>
        /// FftIFGainDepInfo lists itself as a superior.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(SweptIFGainDepInfo),
            typeof(SweptIFGainAutoDepInfo),
            typeof(FftIFGainAutoDepInfo),
            typeof(FftIFGainDepInfo),
            typeof(SweepTypeRuleDepInfo)
        };

        private SweptIFGainEnumParam _sweptIFGain;
        private IBooleanParameter _sweptIFGainAuto;
        private FftIFGainEnumParam _fftIFGain;
        private IBooleanParameter _fftIFGainAuto;
        private IEnumParameter _sweepTypeRule;
    }
    public class FftIFGainAutoDepInfo : DataObjDepInfo
    {
        public FftIFGainAutoDepInfo(IDataDictionary info)
            : base(info["FftIFGainAuto"], info, new System.Type[] { }, null)
        { }
    }
}
