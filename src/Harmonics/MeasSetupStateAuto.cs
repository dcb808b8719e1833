/*
 * Defines the harmonics measurement's state parameters and binds them to SCPI commands.
 * MeasSetupStateAuto holds the harmonic count and a range table of ten tones, each with its own
 * state, frequency, RBW, dwell time and auto flags. SweepStateAuto holds the global dwell time and
 * two sweep options that depend on the hardware. TraceStateAuto holds the trace type that
 * HarmonicsAssignOperation reads under the key "Trace Type". Each constructor sets its parameter
 * values to their defaults, so a new state starts from a known configuration.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Application;
using BriroDor.Utils;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.Harmonics
{
    public class MeasSetupStateAuto : StateFactoryBase
    {
        protected IIntParameter _Harmonics;
        protected IBooleanParameter _RangeTableState;
        protected IIntParameter _SelectedHarmonic;
        protected IBooleanParameterArray _ToneState;
        protected IFrequencyParameterArray _ToneFrequency;
        protected IFrequencyParameterArray _ToneRBW;
        protected IBooleanParameterArray _ToneRBWAuto;
        protected ITimeParameterArray _ToneDwellTime;
        protected IBooleanParameterArray _ToneDwellTimeAuto;

        protected ImmediateAction _AutoFillRangeTable;


        public MeasSetupStateAuto(IDataDictionary state) : base("MeasSetupStateAuto")
        {
            // Harmonic count from 2 to 10, default 10, stepped by 1.
            _Harmonics = new IntParameter()
            {
                Key = "Harmonics",
                DisplayName = "Harmonics",
                MinValue = 2,
                MaxValue = 10,
                DefaultValue = 10,
            };
            _Harmonics.Value = _Harmonics.DefaultValue;
            _Harmonics.StepProvider = StepFactory.Fixed(1);
            SetScpiCommand(_Harmonics, "[:SENSe]:HARMonics:NUMBer");

            _RangeTableState = new BooleanParameter()
            {
                Key = "RangeTableState",
                DefaultValue = false,
            };
            _RangeTableState.Value = _RangeTableState.DefaultValue;
            SetScpiCommand(_RangeTableState, "[:SENSe]:HARMonics:RTABle:STATe");

            // Allowed range 1 to 10; no SCPI command is bound to this parameter here.
            _SelectedHarmonic = new IntParameter()
            {
                Key = "SelectedHarmonic",
                DisplayName = "Selected Harmonic",
                MinValue = 1,
                MaxValue = 10,
                DefaultValue = 1,
            };
            _SelectedHarmonic.Value = _SelectedHarmonic.DefaultValue;

            // Ten entries match the maximum harmonic count, and every tone starts enabled; the
            // <10> suffix in the tone commands below matches this array size.
            _ToneState = new BooleanParameterArray()
            {
                Key = "RangeActive",
                Size = 10,
            };
            for (int i = 0; i < 10; i++)
            {
                _ToneState[i].DefaultValue = true;
                _ToneState[i].Value = _ToneState[i].DefaultValue;
            }
            SetScpiCommand(_ToneState, "[:SENSe]:HARMonics:TONE<10>:STATe", false);

            _ToneFrequency = new FrequencyParameterArray()
            {
                Key = "ToneFrequency",
                Size = 10,
            };
            for (int i = 0; i < 10; i++)
            {
                _ToneFrequency[i].DisplayName = "Frequency";
                _ToneFrequency[i].DefaultValue = 1e9;
                _ToneFrequency[i].Value = _ToneFrequency[i].DefaultValue;
                _ToneFrequency[i].FormatString = "{0:A13}Hz";
                _ToneFrequency[i].Accuracy = AccuracyFactory.Complex(12, 0);
                // Step keys use the "FrequencyStep" parameter from the passed-in state; the knob
                // uses the same parameter with a 0.1 argument.
                _ToneFrequency[i].StepProvider = StepFactory.Param(state, "FrequencyStep");
                _ToneFrequency[i].RpgProvider = StepFactory.Param(state, "FrequencyStep", 0.1);
            }
            SetScpiCommand(_ToneFrequency, "[:SENSe]:HARMonics:TONE<10>:FREQuency", false);

            _ToneRBW = new FrequencyParameterArray()
            {
                Key = "ToneRBW",
                Size = 10,
            };
            for (int i = 0; i < 10; i++)
            {
                // Per-tone RBW from 1 Hz to 8 MHz, default 10 kHz, stepped through the TwoPPD
                // sequence.
                _ToneRBW[i].DisplayName = "Res BW";
                _ToneRBW[i].MinValue = 1;
                _ToneRBW[i].MaxValue = 8E6;
                _ToneRBW[i].DefaultValue = 10e3;
                _ToneRBW[i].Value = _ToneRBW[i].DefaultValue;
                _ToneRBW[i].FormatString = "{0:A13}Hz";
                _ToneRBW[i].Accuracy = AccuracyFactory.Complex(12, 0);
                _ToneRBW[i].StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
                _ToneRBW[i].RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            }

            _ToneRBWAuto = new BooleanParameterArray()
            {
                Key = "ToneRBWAuto",
                Size = 10,
            };
            // All ten RBW auto flags start true.
            for (int i = 0; i < 10; i++)
            {
                _ToneRBWAuto[i].DefaultValue = true;
                _ToneRBWAuto[i].Value = _ToneRBWAuto[i].DefaultValue;
            }

            SetScpiCommand(_ToneRBW, "[:SENSe]:HARMonics:TONE<10>:BANDwidth[:RESolution]", false);
            SetScpiCommand(_ToneRBWAuto, "[:SENSe]:HARMonics:TONE<10>:BANDwidth[:RESolution]:AUTO", false);

            //deprecated commands
            SetScpiCommand(_ToneRBW, "[:SENSe]:HARMonics:TONE<10>:BWIDth[:RESolution]", false);
            // The older BWIDth spellings bind to the same parameter objects, so either command
            // form reads and writes the same values.
            SetScpiCommand(_ToneRBWAuto, "[:SENSe]:HARMonics:TONE<10>:BWIDth[:RESolution]:AUTO", false);

            _ToneDwellTime = new TimeParameterArray()
            {
                Key = "ToneDwellTime",
                Size = 10,
            };
            for (int i = 0; i < 10; i++)
            {
                // Per-tone dwell time from 0.1 ms to 4000 s, default 20 ms.
                _ToneDwellTime[i].DisplayName = "Dwell Time";
                _ToneDwellTime[i].MinValue = 0.0001;
                _ToneDwellTime[i].MaxValue = 4000;
                _ToneDwellTime[i].DefaultValue = 0.02;
                _ToneDwellTime[i].Value = _ToneDwellTime[i].DefaultValue;
                _ToneDwellTime[i].StepProvider = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
                _ToneDwellTime[i].RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            }

            _ToneDwellTimeAuto = new BooleanParameterArray()
            {
                Key = "ToneDwellTimeAuto",
                Size = 10,
            };
            for (int i = 0; i < 10; i++)
            {
                // All ten dwell-time auto flags start true.
                _ToneDwellTimeAuto[i].DefaultValue = true;
                _ToneDwellTimeAuto[i].Value = _ToneDwellTimeAuto[i].DefaultValue;
            }

            SetScpiCommand(_ToneDwellTime, "[:SENSe]:HARMonics:TONE<10>:SWEep:TIME", false);
            SetScpiCommand(_ToneDwellTimeAuto, "[:SENSe]:HARMonics:TONE<10>:SWEep:TIME:AUTO", false);

            // The fill action is registered in DataDictionary under "m_autoFillRangeTable"; any
            // lookup must use that exact key.
            _AutoFillRangeTable = new ImmediateAction();
            DataDictionary.Add("m_autoFillRangeTable", _AutoFillRangeTable);
            SetScpiCommand(_AutoFillRangeTable, "[:SENSe]:HARMonics:RTABle:FILL");
        }
    }

    [DesignerCategory("")]
    public class SweepStateAuto : StateFactoryBase
    {
        protected ITimeParameter _DwellTime;
        protected IBooleanParameter _DwellTimeAuto;
        protected IBooleanParameter _IfDithering;
        protected IBooleanParameter _ImageProtection;
        public SweepStateAuto(IDataDictionary state) : base("SweepStateAuto")
        {
            // Global dwell time, with the same 0.1 ms to 4000 s range as the per-tone dwell but a
            // default of 66.24 ms.
            _DwellTime = new TimeParameter()
            {
                Key = "DwellTime",
                DisplayName = "Dwell Time",
                MinValue = 0.0001,
                MaxValue = 4000,
                DefaultValue = 66.24e-3,
            };
            _DwellTime.Value = _DwellTime.DefaultValue;
            _DwellTime.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            _DwellTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _DwellTimeAuto = new BooleanParameter()
            {
                Key = "DwellTimeAuto",
                DefaultValue = true,
            };
            _DwellTimeAuto.Value = _DwellTimeAuto.DefaultValue;

            SetScpiCommand(_DwellTime, "[:SENSe]:HARMonics:SWEeptime");
            SetScpiCommand(_DwellTimeAuto, "[:SENSe]:HARMonics:SWEeptime:AUTO");

            _IfDithering = new BooleanParameter()
            {
                Key = "IF Dithering",
                DefaultValue = true,
                Value = true
            };
            // The parameter exists with the value true either way; only its SCPI binding depends
            // on hardware support.
            if (IoUtils.IsIfDitheringAvailable)
            {
                SetScpiCommand(_IfDithering, "[:SENSe]:SWEep:IF:DITHer");
            }

            _ImageProtection = new BooleanParameter()
            {
                Key = "Image Protection",
                DefaultValue = true,
                Value = true
            };
            // Image protection follows the same rule: it is always created, but gets its command
            // only when the hardware reports the feature.
            if (IoUtils.IsImageProtectionAvailable)
            {
                SetScpiCommand(_ImageProtection, "[:SENSe]:SWEep:IMAGeprot");
            }
        }
    }

    [DesignerCategory("")]
    public class TraceStateAuto : StateFactoryBase
    {
        private IEnumParameter _TraceType;

        public TraceStateAuto(IDataDictionary state) : base("TraceStateAuto")
        {
            // With the default Normal, HarmonicsAssignOperation sets PeakHarmonics to false, since
            // only MaxHold sets it to true.
            _TraceType = new EnumParameter<BriroDor.Types.TraceType>(true)
            {
                Key = "Trace Type",
                DefaultValue = BriroDor.Types.TraceType.Normal,
            };
            _TraceType.Value = _TraceType.DefaultValue;
            SetScpiCommand(_TraceType, "[:SENSe]:HARMonics:TRACe:TYPE");
        }
    }
}
