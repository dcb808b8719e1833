/*
 * Defines the key strings for the complex-spectrum frequency settings and builds their parameters
 * on top of a shared frequency state factory, telling the base which shared settings to leave out.
 * The center frequency, span and resolution bandwidth get step and knob providers nested in this
 * class. Some providers read another parameter from the same data dictionary on every call, so a
 * step follows the current span or center-frequency step. The span limits depend on
 * IoUtils.IsIfioAsRfio, and the used-span and resolution-bandwidth settings are derived from the
 * span once it is fully configured.
 */
using System;
using System.ComponentModel;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    [DesignerCategory("")]
    public class NameStringFreq
    {
        public const String Used_CenterFreq = "SPEC_Used_CenterFrequency";
        public const String FreqRpg = "FreqRpg";
        public const String Span = "SPEC_Span";
        public const String Used_Span = "SPEC_Used_Span";
        public const String ResBw = "SPEC_ResBw";
        public const String ResBwAutoMan = "SPEC_ResBwAutoMan";
        public const String LOFreq = "SPEC_LOFreq";
        /// <summary>
        /// Holds the same text as NameStringFft.StartFreq, so both names refer to one key string.
        /// </summary>
        public const String StartFreq = "SPEC_StartFreq";
    }

    [DesignerCategory("")]
    public class StateFactoryFreq : SharedFreqStateFactory
    {
        private IFrequencyParameter _UsedCenterFreq;
        private IFrequencyParameter _Span;
        private IFrequencyParameter _Used_Span;
        private IFrequencyParameter _ResBW;
        private IBooleanParameter _ResBwAutoMan;
        private IFrequencyParameter _LOFreq;
        private IFrequencyParameter _StartFreq;
        /// <summary>
        /// Knob ticks per revolution: 48 for the center-frequency and span knobs, and 24 for the
        /// resolution bandwidth.
        /// </summary>
        private static int _freqRpgRate = 48;
        private static int _RpgRate = 24;
        private ActiveIFDatabase _ActiveIFDB;

        /// <summary>
        /// These keys name shared frequency settings that this measurement leaves out. The center
        /// frequency step pair is dropped unless useCfStep is true; without it the center frequency
        /// steps with CFStepProvider instead of FreqStepProvider.
        /// </summary>
        private static Hashtable BuildExcludeList(bool useCfStep)
        {
            Hashtable excludeSharedKeys = new Hashtable();
            excludeSharedKeys.Add("Center Frequency UI", true);
            excludeSharedKeys.Add("Frequency Offset", true);
            if (!useCfStep)
            {
                excludeSharedKeys.Add("Center Frequency Step", true);
                excludeSharedKeys.Add("Center Frequency Step State", true);
            }
            return excludeSharedKeys;
        }

        /// <summary>
        /// BuildExcludeList is static because it runs inside the base-constructor call, before this
        /// instance exists. The base therefore receives the exclude list before any field here is
        /// set.
        /// </summary>
        public StateFactoryFreq(IDataDictionary data, IApplication parentApp, bool supportBBIQ, bool supportExtMixing, bool useCfStep) :
            base(data, parentApp, BuildExcludeList(useCfStep), supportBBIQ, supportExtMixing, true)
        {
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // The center frequency starts from the base class's _centerHW default and value. With
            // useCfStep true, FreqStepProvider steps by the shared center-frequency step;
            // otherwise CFStepProvider moves along a three-per-decade sequence. The cast on the
            // first branch gives the conditional operator a common type for the two provider
            // classes.
            _UsedCenterFreq = new FrequencyParameter
            {
                Accuracy = AccuracyFactory.Complex(11, 0),
                FormatString = "{0:A11}Hz",
                Key = NameStringFreq.Used_CenterFreq,
                StepProvider = useCfStep ? (INumericStepProvider<double>)new FreqStepProvider(data) : new CFStepProvider(data),
                RpgProvider = new FreqRpgProvider(data),
                RpgTicksPerRevolution = _freqRpgRate,
                DefaultValue = _centerHW.DefaultValue,
                Value = _centerHW.Value
            };

            _Span = new FrequencyParameter
            {
                FormatString = "{0:A5}Hz",
                Key = NameStringFreq.Span,
                DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span,
                FormattedValue = "1.0000 MHz"
            };
            // Under IfioAsRfio the span runs from 10 MHz with a 1.85 GHz default; otherwise it
            // runs from 10 Hz with an 8 MHz default. In both branches the upper bound comes from
            // GetMaxInfoBW.
            if (IoUtils.IsIfioAsRfio)
            {
                _Span.MinValue = 10000000;
                _Span.DefaultValue = 1850000000;
                _Span.MaxValue = InfoBwUtils.GetMaxInfoBW(_ActiveIFDB);
            }
            else
            {
                _Span.MinValue = 10;
                _Span.DefaultValue = 8000000;
                _Span.MaxValue = InfoBwUtils.GetMaxInfoBW(_ActiveIFDB);
            }
            _Span.StepProvider = new SpanStepProvider(data);
            _Span.RpgProvider = new FreqRpgProvider(data);
            _Span.RpgTicksPerRevolution = _freqRpgRate;
            // Value is set after the branch, so it takes whichever default the branch chose.
            _Span.Value = _Span.DefaultValue;
            _Span.SaveRecallType = eScsRecallValue.ArmComparable;

            // Copies the limits, default and value from _Span, so it must follow _Span's full
            // setup. These are copied once here, and later changes to _Span are not carried over.
            _Used_Span = new FrequencyParameter
            {
                FormatString = "{0:A5}Hz",
                Key = NameStringFreq.Used_Span,
                DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span,
                FormattedValue = "1.0000 MHz",
                MaxValue = _Span.MaxValue,
                MinValue = _Span.MinValue,
                DefaultValue = _Span.DefaultValue,
                Value = _Span.Value,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // The default RBW is the span default divided by 50. That gives 8,000,000 / 50 =
            // 160,000 Hz normally and 1,850,000,000 / 50 = 37,000,000 Hz under IfioAsRfio, both
            // inside the 0.1 Hz to 300 MHz range.
            _ResBW = new FrequencyParameter
            {
                Key = NameStringFreq.ResBw,
                DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ResBw,
                FormatString = "{0:A5}Hz",
                FormattedValue = "2.0000 MHz",
                MaxValue = 300000000,
                MinValue = 0.1,
                StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD),
                RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD),
                RpgTicksPerRevolution = _RpgRate,
                DefaultValue = _Span.DefaultValue / 50
            };
            // Set outside the initializer, because an object initializer cannot read members of
            // the object it is building.
            _ResBW.Value = _ResBW.DefaultValue;
            _ResBW.SaveRecallType = eScsRecallValue.ArmComparable;

            _ResBwAutoMan = new BooleanParameter
            {
                Key = NameStringFreq.ResBwAutoMan,
                DefaultValue = true,
                Value = true,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // The LO and start frequencies start at 0 and are recalled with RecallIdentical.
            _LOFreq = new FrequencyParameter
            {
                FormatString = "{0:A5}Hz",
                Key = NameStringFreq.LOFreq,
                FormattedValue = "1.0000 MHz",
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            _StartFreq = new FrequencyParameter
            {
                FormatString = "{0:A5}Hz",
                Key = NameStringFreq.StartFreq,
                FormattedValue = "1.0000 MHz",
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            SetupScpiCommand("[:SENSe]:SPECtrum");
        }

        /// <summary>
        /// Gives the span, RBW and RBW auto flag paths under node. The RBW and its auto flag also
        /// get aliases spelled BWIDth, so both spellings reach the same parameter.
        /// </summary>
        protected void SetupScpiCommand(String node)
        {
            SetScpiCommand(_Span, node + ":FREQuency:SPAN");
            SetScpiCommand(_ResBW, node + ":BANDwidth[:RESolution]");
            SetScpiCommand(_ResBwAutoMan, node + ":BANDwidth[:RESolution]:AUTO");
            SetScpiCommandAlias(_ResBW, node + ":BWIDth[:RESolution]");
            SetScpiCommandAlias(_ResBwAutoMan, node + ":BWIDth[:RESolution]:AUTO");
        }

        /// <summary>
        /// Knob provider for both the center frequency and the span, so a span knob turn moves the
        /// span by a step proportional to the span itself.
        /// </summary>
        [DesignerCategory("")]
        public class FreqRpgProvider : INumericStepProvider<double>
        {
            private IDataDictionary _data;

            public FreqRpgProvider(IDataDictionary state)
            {
                _data = state;
            }

            public double GetNextValue(double curVal, int rawTicks)
            {
                // The step is one two-hundredth of the current span, read on every call. With an 8
                // MHz span the step is 40 kHz, so 3 ticks from 1 GHz give 1.00012 GHz. The tick
                // count scales the step, and its sign sets the direction.
                double step = _data.SafeGet<IFrequencyParameter>("SPEC_Span").Value / 200;
                double newVal = curVal + (rawTicks * step);

                return newVal;
            }
        }

        [DesignerCategory("")]
        public class CFStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary _parms;
            double resolution;

            public CFStepProvider(IDataDictionary state)
            {
                _parms = state;
                resolution = 1.0;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                // Moves exactly one step along the three-per-decade sequence with resolution 1.0,
                // whatever the size of stepCount. Only its sign matters, and zero counts as Up.
                StepDirection dir = Math.Sign(stepCount) >= 0 ? StepDirection.Up : StepDirection.Down;
                double curr = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, dir);

                return curr;
            }
        }

        [DesignerCategory("")]
        public class FreqStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary _parms;

            public FreqStepProvider(IDataDictionary state)
            {
                _parms = state;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                // The step is read from the shared "Center Frequency Step" entry, which is kept
                // only when useCfStep is true.
                IFrequencyParameter stepSizeP = (IFrequencyParameter)_parms["Center Frequency Step"];

                // Adds or subtracts the step size once per call, so the size of stepCount is
                // ignored and zero steps up. The direct cast throws InvalidCastException if the
                // entry is of another type.
                return stepCount < 0 ? curVal - stepSizeP.Value : curVal + stepSizeP.Value;
            }
        }

        [DesignerCategory("")]
        public class SpanStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary _parms;
            double resolution;

            public SpanStepProvider(IDataDictionary state)
            {
                _parms = state;
                resolution = 1.0;
            }

            public double GetNextValue(double curVal, int stepCount)
            {
                // Same logic as CFStepProvider: one three-per-decade step per call, with the
                // direction taken from the sign and zero counting as Up.
                StepDirection dir = Math.Sign(stepCount) >= 0 ? StepDirection.Up : StepDirection.Down;
                double curr = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, dir);

                return curr;
            }
        }
    }
}
