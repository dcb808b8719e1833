/*
 * Defines the key strings for the FFT and spectrum-result settings and builds one parameter object
 * per key, each with its range, default and save/recall mode. The constructor first reads the
 * hardware frequency limits from the "ActiveIFDB" entry of the data dictionary. It then creates
 * every parameter. Only after that does it call SetupScpiCommand, which needs those fields already
 * assigned. Parameters whose key starts with Used_ are saved as RecallIdentical, and the others as
 * ArmComparable.
 */
using System;
using System.ComponentModel;

using BriroDor.Vsa;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Dsp.FourierTransform;
using BriroDor.Physics;
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    [DesignerCategory("")]
    public class NameStringFft
    {
        /// <summary>
        /// Each constant is the Key of one parameter built in StateFactoryFft. The constant name
        /// and the string text differ in places, for example FftLengthAutoMan holds
        /// "SPEC_FftLengthAuto", so code should refer to the constant rather than retype the text.
        /// </summary>
        public const String FftLengthInPoints = "SPEC_FftLengthInPoints";
        public const String FftLengthAutoMan = "SPEC_FftLengthAuto";
        public const String WindowShape = "SPEC_FftWindowType";
        public const String WindowLengthInPoints = "SPEC_FftWindowLength";
		public const String WindowPointsTooBig = "SPEC_WindowPointsTooBig";
        public const String FftWindowDelay = "SPEC_FftWindowDelay";
        public const String Used_WindowZeropadRatio = "SPEC_Used_WindowZeropadRatio";
        public const String Used_ENBW = "SPEC_Used_ENBW";
        public const String FftPeak = "SPEC_FftPeak";
        /// <summary>
        /// Holds the same text as NameStringFreq.StartFreq, so both names refer to one key string.
        /// </summary>
        public const String StartFreq = "SPEC_StartFreq";
        public const String StartTime = "SPEC_StartTime";
        public const String Used_DeltaFreq = "SPEC_Used_DeltaFreq";
        public const String Used_DeltaTime = "SPEC_Used_DeltaTime";
        public const String MagPhsDeltaEnabled = "SPEC_MagPhsDeltaEnabled";
    }

    [DesignerCategory("")]
    public class StateFactoryFft : StateFactoryBase
    {
        private IIntParameter _FftLength;
        private IBooleanParameter _FftLengthAutoMan;
        private IEnumParameter _WindowShape;
        private IIntParameter _WindowLengthInPoints;
		private IBooleanParameter _WindowPointsTooBig;
        private IDoubleParameter _FftWindowDelay;
        private IDoubleParameter _WindowZeropadRatio;
        private IDoubleParameter _ENBW;
        private IAmplitudeParameter _FftPeak;
        private IDoubleParameter _StartFreq;
        private IDoubleParameter _StartTime;
        private IDoubleParameter _DeltaFreq;
        private IDoubleParameter _DeltaTime;
        private IBooleanParameter _MagPhsDeltaEnabled;
        private ActiveIFDatabase _ActiveIFDB;

        /// <summary>
        /// Requires data to hold an ActiveIFDatabase under "ActiveIFDB" whose PDB has "FreqMin" and
        /// "FreqMax" entries; the casts below expect both to be Double values.
        /// </summary>
        public StateFactoryFft(IDataDictionary data)
            : base("StateFactoryFft")
        {
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // FreqMin becomes the lower bound of the start-frequency parameter created further
            // down.
            Double freqminHw = (Double)_ActiveIFDB.PDB["FreqMin"];
            Double freqMaxHw = (Double)_ActiveIFDB.PDB["FreqMax"];

            // The size ranges from 8 to 524288 (2^19) points and defaults to 1024. The
            // window-length parameter below uses the same range and default, so the two start out
            // equal, and the auto flag starts as true.
            _FftLength = new IntParameter
            {
                Key = NameStringFft.FftLengthInPoints,
                DisplayName = "FFT Size",
                MaxValue = 524288,
                MinValue = 8,
                DefaultValue = 1024,
                Value = 1024,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            _FftLengthAutoMan = new BooleanParameter
            {
                Key = NameStringFft.FftLengthAutoMan,
                DefaultValue = true,
                Value = true,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // The window shape starts as FlatTop.
            _WindowShape = new EnumParameter<WindowShape>(true, null)
            {
                Key = NameStringFft.WindowShape,
                DefaultValue = WindowShape.FlatTop,
                Value = WindowShape.FlatTop,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            _WindowLengthInPoints = new IntParameter
            {
                Key = NameStringFft.WindowLengthInPoints,
                DisplayName = "Window Length",
                MaxValue = 524288,
                MinValue = 8,
                DefaultValue = 1024,
                Value = 1024,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            _WindowPointsTooBig = new BooleanParameter
            {
                Key = NameStringFft.WindowPointsTooBig,
                DefaultValue = false,
                Value = false,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // The window delay accepts values from -10 to 10 and starts at 0.
            _FftWindowDelay = new DoubleParameter
            {
                Key = NameStringFft.FftWindowDelay,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MaxValue = 10,
                MinValue = -10,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // The zero-pad ratio and the ENBW below are Used_ values limited to 0..1000. They
            // start at 0 and are recalled with RecallIdentical rather than ArmComparable.
            _WindowZeropadRatio = new DoubleParameter
            {
                Key = NameStringFft.Used_WindowZeropadRatio,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MaxValue = 1000,
                MinValue = 0,
                DefaultValue = 0.0,
                Value = 0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            _ENBW = new DoubleParameter
            {
                Key = NameStringFft.Used_ENBW,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MaxValue = 1000,
                MinValue = 0,
                DefaultValue = 0.0,
                Value = 0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            // The peak amplitude has its own unit sub-parameter keyed "SPEC_FftPeak_Unit" (the
            // peak key plus "_Unit"), which defaults to dBm. The peak starts at -999 and accepts
            // NaN.
            _FftPeak = new AmplitudeParameter
            {
                Key = NameStringFft.FftPeak,
                AmplitudeUnit = new AmplitudeUnitParameter(null) { Key = NameStringFft.FftPeak + "_Unit", DefaultValue = AntennaAmplitudeUnit.dBm, Value = AntennaAmplitudeUnit.dBm },
                FormatString = "{0:A5}dBm",
                FormattedValue = "1.0000",
                NanAllowed = true,
                DefaultValue = -999,
                Value = -999,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // Only a lower bound is set here, taken from the hardware FreqMin read above. The
            // start time and the two Used_ deltas below likewise set MinValue 0 and no MaxValue.
            _StartFreq = new DoubleParameter
            {
                Key = NameStringFft.StartFreq,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MinValue = freqminHw,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            _DeltaFreq = new DoubleParameter
            {
                Key = NameStringFft.Used_DeltaFreq,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MinValue = 0,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            _StartTime = new DoubleParameter
            {
                Key = NameStringFft.StartTime,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MinValue = 0,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            _DeltaTime = new DoubleParameter
            {
                Key = NameStringFft.Used_DeltaTime,
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MinValue = 0,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = eScsRecallValue.RecallIdentical
            };

            _MagPhsDeltaEnabled = new BooleanParameter
            {
                Key = NameStringFft.MagPhsDeltaEnabled,
                DefaultValue = false,
                Value = false,
                SaveRecallType = eScsRecallValue.ArmComparable
            };

            // Must run last, because SetupScpiCommand passes these fields to SetScpiCommand;
            // called earlier, it would pass null parameters.
            SetupScpiCommand("[:SENSe]:SPECtrum");
        }

        /// <summary>
        /// Each command path is node plus a suffix, so with the constructor's node
        /// "[:SENSe]:SPECtrum" the FFT size maps to "[:SENSe]:SPECtrum:FFT:LENGth". Only five of
        /// the parameters get a path here; the rest get none in this file.
        /// </summary>
        protected void SetupScpiCommand(String node)
        {
            SetScpiCommand(_FftLength, node + ":FFT:LENGth");
            SetScpiCommand(_FftLengthAutoMan, node + ":FFT:LENGth:AUTO");
            SetScpiCommand(_WindowLengthInPoints, node + ":FFT:WINDow:LENGth");
            SetScpiCommand(_WindowShape, node + ":FFT:WINDow[:TYPE]");
            SetScpiCommand(_MagPhsDeltaEnabled, node + ":IQDelta:ENABle");
            // The window length gets a second, absolute path that ignores node and is passed with
            // an extra false argument. As a result, it is bound to both the SPECtrum window
            // command and the diagnostic acquisition-points command.
            SetScpiCommand(_WindowLengthInPoints, ":DIAGnostic:SPECtrum:ACQPoints", false);
        }
    }
}
