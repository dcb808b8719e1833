/*
 * Keeps swept IF gain consistent with FFT IF gain and couples it automatically when its auto flag
 * is on. It sets the LO-may-overload-IF questionable status bit when high gain is used below a 10
 * MHz start frequency, and clears it otherwise. CheckForDisable runs first in every Adjust, so a
 * manual low FFT gain forces swept gain low and locks out high before coupling or the warning
 * check runs. FirstChange handles a direct change to the gain and switches auto off.
 */
using System;
using BriroDor.Measurements;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    public class SweptIFGainDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependency types whose parameters feed the coupled gain, the disable rule or the
        /// frequency check.
        /// </summary>
        private static Type[] _superiors = new Type[]
            { typeof(SweptIFGainAutoDepInfo),
              typeof(FftIFGainAutoDepInfo),
              typeof(FftIFGainDepInfo),
              typeof(SweepTypeHWDepInfo),
              typeof(MechAttenDepInfo),
              typeof(PreampModeDepInfo),
              typeof(CenterFreqDepInfo),
              typeof(SpanDepInfo),
              typeof(SweptIFGainScpiDepInfo),
              typeof(InputPortDepInfo),
              typeof(SecondInputAttenDepInfo)
            };

        private SweptIFGainEnumParam _sweptIFGain;
        private IBooleanParameter _sweptIFGainAuto;
        private FftIFGainEnumParam _fftIFGain;
        private IBooleanParameter _fftIFGainAuto;
        private SweepTypeHWEnumParam _swpTypeHW;
        private IRelativeAmplitudeParameter _totalAtten;
        private IEnumParameter _preampMode;

        private IFrequencyParameter _startFreq;
        private IFrequencyParameter _stopFreq;

        private IEnumParameter _inputPort;

        private IMessageService _msgService;
        /// <summary>
        /// True only while this object has the overload status bit set; every clear is guarded by
        /// it and resets it, so the bit is cleared only after this object set it.
        /// </summary>
        private bool _overloadWarning;

        public SweptIFGainDepInfo(IDataDictionary info)
            : base(info["Swept IF Gain"], info, _superiors)
        {
            ConnectDataTouchedEvent();
            _sweptIFGain = (SweptIFGainEnumParam)_data["Swept IF Gain"];
            _sweptIFGainAuto = _data.SafeGet<IBooleanParameter>("Swept IF Gain Auto");
            _fftIFGain = (FftIFGainEnumParam)_data["FftIFGain"];
            _fftIFGainAuto = _data.SafeGet<IBooleanParameter>("FftIFGainAuto");
            _inputPort = _data.SafeGet<IEnumParameter>("Input Port");
            _swpTypeHW = (SweepTypeHWEnumParam)_data["Sweep Type"];
            _totalAtten = _data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            _preampMode = _data.SafeGet<IEnumParameter>("Internal Preamp Mode");
            _startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            _stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();
            _overloadWarning = false;
        }

        public override void FirstChange()
        {
            // A direct change to the gain turns auto coupling off, so Adjust will not overwrite
            // the chosen value.
            _sweptIFGainAuto.Value = false;

            if (_sweptIFGain.Value.Equals(LowHigh.Low))
            {
                if (_overloadWarning)
                {
                    _msgService.ClearStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                    _overloadWarning = false;
                }

                return;
            }

            // Start frequency must be >= 10 MHz when High IF gain is used.
            if (_startFreq.Value < 10.0E+6)
            {
                // Example: a start frequency of 5 MHz with High gain sets the bit; a later change
                // with the start at 20 MHz, or a change to Low, clears it again.
                _overloadWarning = true;
                _msgService.SetStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                return;
            }
            else
            {
                if (_overloadWarning)
                {
                    _msgService.ClearStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                    _overloadWarning = false;
                }
            }
        }

        public override void Adjust()
        {
            CheckForDisable();
            var swpType = _swpTypeHW.Value;

            // Only swept and full-time FFT acquisition are handled; any other sweep type leaves
            // both the gain and the status bit unchanged.
            switch (swpType)
            {
                case AcquisitionTech.Swept:
                case AcquisitionTech.FullTimeFFT:
                    if (_sweptIFGainAuto.Value.Equals(true))
                    {
                        // The coupled value is derived from the FFT gain settings, total
                        // attenuation, preamp mode and input port, and it is written only when it
                        // differs from the current gain.
                        LowHigh result = StateHelpers.GetCoupledSweptIFGain(_data, _fftIFGainAuto, _fftIFGain, _totalAtten, _preampMode, _inputPort);

                        if (_sweptIFGain.Value != result)
                        {
                            _sweptIFGain.Value = result;
                        }

                        // While auto is on, the status bit is cleared even when the start
                        // frequency is below 10 MHz.
                        if (_overloadWarning)
                        {
                            _msgService.ClearStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                            _overloadWarning = false;
                        }
                    }
                    else if(_startFreq.Value >= 10e6)
                    {
                        if (_overloadWarning)
                        {
                            _msgService.ClearStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                            _overloadWarning = false;
                        }
                    }
                    else
                    {
                        // Start frequency must be >= 10 MHz when High IF gain is used.
                        if (_sweptIFGain.Value.Equals(LowHigh.High))
                        {
                            _overloadWarning = true;
                            _msgService.SetStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                            return;
                        }
                        else
                        {
                            if (_overloadWarning)
                            {
                                _msgService.ClearStatusBit(StatusQuestionableIntegrity.LOMayOverloadIF);
                                _overloadWarning = false;
                            }
                        }
                    }
                    break;
            }
        }


        private void CheckForDisable()
        {
            // Member info for the High choice, whose Enabled flag this method toggles.
            EnumMemberInfo mi1 = _sweptIFGain.GetEnumMemberInfo(LowHigh.High);
            bool shouldEnable;

            //if FFT IF Gain = Low force Swept IF Gain to Low
            if (!_fftIFGainAuto.Value && _fftIFGain.Value.Equals(FftIfGainUI.Low))
            {

                // Forcing the value to Low before disabling High keeps the current value from
                // being a disabled choice.
                if (_sweptIFGain.Value.Equals(LowHigh.High))
                {
                    _sweptIFGain.Value = LowHigh.Low;

                }

                shouldEnable = false;
            }
            else
            {
                shouldEnable = true;
            }

            // Enabled is written only on change; High becomes available again as soon as FFT gain
            // is auto or not Low.
            if (mi1.Enabled != shouldEnable)
            {
                mi1.Enabled = shouldEnable;
            }
        }
    }
}
