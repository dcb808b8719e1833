/*
 * Sets up the parameters for the code domain measurement's Measure Setup. The constructor first
 * allocates every parameter object, then gives each one its key, limits, default, display format,
 * step behaviour and save/recall category. Most parameters also get a SCPI command path. The two
 * steps must run in that order because the second writes properties on the objects the first
 * assigns. Every current value starts equal to its default, and the parameters are held in private
 * interface-typed fields.
 */
using System.ComponentModel;
using Keysight.Ccl;
using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// This class is the Code Domain MeasureSetup state factory.
    /// </summary>
    [DesignerCategory("")]
    public class MeasureSetupStateFactory : StateFactoryBase
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MeasureSetupStateFactory()
          : base("MeasureSetupStateFactory")
        {
            // Creation must come first: InitializeDataObjects writes to every field, and swapping
            // these calls would dereference still-null fields and throw NullReferenceException.
            CreateDataObjects();
            InitializeDataObjects();
        }

        #endregion Constructor/Destructor

        #region Method
        /// <summary>
        /// Create all data members
        /// </summary>
        private void CreateDataObjects()
        {
            // Each enum parameter is built with its concrete enum type here but stored in a
            // non-generic IEnumParameter field, so this line is the only place that type is
            // chosen.
            _measType = new EnumParameter<MeasResultsType>(true, null);
            _codeLength = new IntParameter();
            _codeNumber = new IntParameter();
            _iqBranch = new EnumParameter<DemodIqBranchType>(true, null);
            _measInterval = new IntParameter();
            _measOffset = new IntParameter();
            _syncTypeBs = new EnumParameter<DemodSyncTypeBs>(true, null);
            _walshCodeQOF = new IntParameter();
            _longCodeMaskMs = new DoubleParameter();
            _captureInterval = new IntParameter();
            _pnOffset = new IntParameter();
            _spectrum = new EnumParameter<SpectrumType>(true, null);
            _activeSetThreshold = new DoubleParameter();
            _activeSetThresholdAuto = new BooleanParameter();
            _filterAlpha = new DoubleParameter();
            _chipRate = new FrequencyParameter();
            _ifBw = new FrequencyParameter();
            _sampleRate = new DoubleParameter();
            _presetThreshold = new IntParameter();
            _triggerStep = new RelativeAmplitudeParameter();
            _triggerStepLevel = new RelativeAmplitudeParameter();
        }

        /// <summary>
        /// Initialize all data members
        /// </summary>
        private void InitializeDataObjects()
        {
            _measType.Key = NameStrings.MeasType;
            // Relative results are the default, and value and default are set to the same member
            // so a fresh object already matches its default.
            _measType.DefaultValue = MeasResultsType.RELATIVE;
            _measType.Value = MeasResultsType.RELATIVE;
            _measType.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_measType, ":CALCulate:CDPower:TYPE");

            _codeLength.Key = NameStrings.CodeLength;
            _codeLength.FormatString = "{0:D}";
            // Code length runs from 4 to 128. Both the step keys and the knob go through
            // WalshCodeLengthStepProvider rather than a ConstantStepProvider, so no fixed
            // increment is set here.
            _codeLength.MaxValue = 128;
            _codeLength.MinValue = 4;
            _codeLength.DefaultValue = 64;
            _codeLength.Value = 64;
            _codeLength.StepProvider = new WalshCodeLengthStepProvider();
            _codeLength.RpgProvider = new WalshCodeLengthStepProvider();
            _codeLength.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_codeLength, ":CALCulate:CDPower:WCODe:LENGth");

            _codeNumber.Key = NameStrings.CodeNumber;
            _codeNumber.FormatString = "{0:D}";
            // The upper bound is the class constant 127, one below the largest code length of 128,
            // so a 128-length code can use every number from 0 to 127.
            _codeNumber.MaxValue = MAX_CODE_NUMBER;
            _codeNumber.MinValue = 0;        //Valid values for Walsh code length from 4 to 128,
            _codeNumber.DefaultValue = 0;    //e.g. if using 64-length walsh code, then valid values are 0-63.
            _codeNumber.Value = 0;
            _codeNumber.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_codeNumber, ":CALCulate:CDPower:WCODe[:NUMBer]");

            _iqBranch.Key = NameStrings.IqBranch;
            _iqBranch.DefaultValue = DemodIqBranchType.Q_PHASE;
            _iqBranch.Value = DemodIqBranchType.Q_PHASE;
            _iqBranch.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_iqBranch, ":CALCulate:CDPower:AXIS[:MS]");

            _measInterval.Key = NameStrings.MeasInterval;
            _measInterval.FormatString = "{0:D}";
            // The interval is counted in units shown with a "PCG" suffix and ranges from 1 to 32.
            _measInterval.FormattedValueSuffix = "PCG";
            _measInterval.MaxValue = 32;
            _measInterval.MinValue = 1;
            _measInterval.DefaultValue = 1;
            _measInterval.Value = _measInterval.DefaultValue;
            _measInterval.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_measInterval, ":CALCulate:CDPower:SWEep:TIME");

            _measOffset.Key = NameStrings.MeasOffset;
            _measOffset.FormatString = "{0:D}";
            _measOffset.FormattedValueSuffix = "PCG";
            // The offset uses the same PCG units, and its 0 to 31 range is one less than the
            // interval's maximum of 32.
            _measOffset.MaxValue = 31;
            _measOffset.MinValue = 0;
            _measOffset.DefaultValue = 0;
            _measOffset.Value = _measOffset.DefaultValue;
            _measOffset.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_measOffset, ":CALCulate:CDPower:SWEep:OFFSet");

            _syncTypeBs.Key = NameStrings.SyncTypeBs;
            _syncTypeBs.DefaultValue = DemodSyncTypeBs.FPICH;
            _syncTypeBs.Value = DemodSyncTypeBs.FPICH;
            _syncTypeBs.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_syncTypeBs, "[:SENSe]:CDPower:SYNC[:BTS]");

            _walshCodeQOF.Key = NameStrings.WalshCodeQOF;
            _walshCodeQOF.FormatString = "{0:D}";
            // Only four QOF values, 0 through 3, are accepted.
            _walshCodeQOF.MaxValue = 3;
            _walshCodeQOF.MinValue = 0;
            _walshCodeQOF.DefaultValue = 0;
            _walshCodeQOF.Value = 0;
            _walshCodeQOF.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_walshCodeQOF, "[:SENSe]:CDPower:QOF");

            _longCodeMaskMs.Key = NameStrings.LongCodeMask;
            _longCodeMaskMs.DefaultValue = 0;
            _longCodeMaskMs.Value = 0;
            //MS and BS both use 42-bit long code mask, BS only takes the last 41 bits. Normally the first bit
            //is 0. But some BTS set it as bit 1, this can cause VSA to do analysis with wrong PN for this
            //case. So we let this be 42-bit and just use the last 41 bits for pn mask.
            _longCodeMaskMs.FormatString = "{0:A42}";
            // 0x3FFFFFFFFFF is 2^42 − 1 = 4,398,046,511,103. This is below 2^53, so a double holds
            // every integer mask in this range exactly even though the parameter is a
            // DoubleParameter.
            _longCodeMaskMs.MaxValue = 0x3FFFFFFFFFF; // 42-bit
            _longCodeMaskMs.MinValue = 0;
            _longCodeMaskMs.Accuracy = AccuracyFactory.Fixed(0);
            _longCodeMaskMs.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_longCodeMaskMs, "[:SENSe]:CDPower:SYNC:LCMask");

            _captureInterval.Key = NameStrings.CapturalInterval;
            // Capture interval defaults to 5 PCG within 2 to 32. Its floor of 2 is higher than the
            // measurement interval's floor of 1.
            _captureInterval.DefaultValue = 5;
            _captureInterval.Value = 5;
            _captureInterval.FormatString = "{0:D}";
            _captureInterval.FormattedValueSuffix = "PCG";
            _captureInterval.MaxValue = 32;
            _captureInterval.MinValue = 2;
            _captureInterval.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_captureInterval, "[:SENSe]:CDPower:CAPTure:TIME");

            _pnOffset.Key = NameStrings.PNOffset;
            _pnOffset.DefaultValue = 0;
            _pnOffset.Value = _pnOffset.DefaultValue;
            _pnOffset.FormatString = "{0:D}";
            // The value is a multiple of 64 chips. For example, 3 means 192 chips, and the maximum
            // 511 means 32,704 chips.
            _pnOffset.FormattedValueSuffix = "x 64 chips";
            _pnOffset.MaxValue = 511;
            _pnOffset.MinValue = 0;
            // Only a knob step is set, and it is 10 offsets, which is 640 chips per click.
            _pnOffset.RpgProvider = new ConstantStepProvider(10);
            _pnOffset.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_pnOffset, "CALCulate:CDPower:PNOFfset");

            _spectrum.Key = NameStrings.Spectrum;
            _spectrum.DefaultValue = SpectrumType.NORMAL;
            _spectrum.Value = SpectrumType.NORMAL;
            _spectrum.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_spectrum, "[:SENSe]:CDPower:SPECtrum");

            _activeSetThreshold.Key = NameStrings.ActiveSetThreshold;
            // The threshold sits between −100 and 0 dB and defaults to the top of that range.
            _activeSetThreshold.MaxValue = 0;
            _activeSetThreshold.MinValue = -100;
            _activeSetThreshold.DefaultValue = 0;
            _activeSetThreshold.Value = 0;
            _activeSetThreshold.FormattedValueSuffix = "dB";
            _activeSetThreshold.FormatString = "{0:F1}";
            _activeSetThreshold.Accuracy = AccuracyFactory.Fixed(1);
            // Step keys move the threshold by 10 dB, while the knob moves it by 0.1 dB, which
            // matches the one-decimal "F1" display.
            _activeSetThreshold.StepProvider = new ConstantStepProvider(10);
            _activeSetThreshold.RpgProvider = new ConstantStepProvider(0.1);
            _activeSetThreshold.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_activeSetThreshold, ":CALCulate:CDPower:ASET:THReshold");

            _activeSetThresholdAuto.Key = NameStrings.ActiveSetThresholdAuto;
            // The threshold's Auto flag starts true, and it has its own SCPI command with an AUTO
            // suffix on the threshold path.
            _activeSetThresholdAuto.DefaultValue = true;
            _activeSetThresholdAuto.Value = true;
            _activeSetThresholdAuto.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_activeSetThresholdAuto, ":CALCulate:CDPower:ASET:THReshold:AUTO");

            _filterAlpha.Key = "Filter Alpha";
            // Alpha ranges from 0.05 to 0.2 and steps by 0.05 on both keys and knob. From 0.15 one
            // step goes up to 0.20 or down to 0.10. The key is a literal string rather than a
            // NameStrings entry.
            _filterAlpha.MaxValue = 0.2;
            _filterAlpha.MinValue = 0.05;
            _filterAlpha.DefaultValue = 0.15;
            _filterAlpha.Value = 0.15;
            _filterAlpha.FormatString = "{0:F2}";
            _filterAlpha.Accuracy = AccuracyFactory.Fixed(2);
            _filterAlpha.StepProvider = new ConstantStepProvider( 0.05 );
            _filterAlpha.RpgProvider = new ConstantStepProvider(0.05);
            _filterAlpha.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_filterAlpha, "[:SENSe]:CDPower:FILTer[:RRC]:ALPHa");
            // A second, shorter SCPI path is registered as an alias for the same alpha parameter.
            SetScpiCommandAlias(_filterAlpha, "[:SENSe]:CDPower:ALPHa", true, true);

            _chipRate.Key = NameStrings.ChipRate;
            // The limits are 0.9 and 1.1 times the 1.2288 MHz default (1.10592 MHz and 1.35168
            // MHz), with 1 kHz steps on keys and knob.
            _chipRate.MaxValue = 1.35168e6;
            _chipRate.MinValue = 1.10592e6;
            _chipRate.DefaultValue = 1.2288e6;
            _chipRate.Value = 1.2288e6;
            _chipRate.FormatString = "{0:A7}Hz";
            _chipRate.Accuracy = AccuracyFactory.Fixed(0);
            _chipRate.StepProvider = new ConstantStepProvider( 1e3 );
            _chipRate.RpgProvider = new ConstantStepProvider( 1e3 );
            _chipRate.SaveRecallType = SaveRecallType.Bundled;
            SetScpiCommand(_chipRate, "[:SENSe]:CDPower:CRATe");

            // IF bandwidth gets limits of 0 to 100 MHz and a 1.5 MHz default, but no SCPI command
            // or save/recall type is set here.
            _ifBw.Key = NameStrings.IfBw;
            _ifBw.FormatString = "{0:A5} Hz";
            _ifBw.MaxValue = 1e8;
            _ifBw.MinValue = 0;
            _ifBw.DefaultValue = 1.5e6;
            _ifBw.Value = _ifBw.DefaultValue;

            _sampleRate.Key = NameStrings.SampleRate;
            // Sample rate may hold NaN, and it is the only parameter here saved under the
            // ContextDisplay category. No range or SCPI command is given.
            _sampleRate.NanAllowed = true;
            _sampleRate.DefaultValue = 3.75e6;
            _sampleRate.Value = _sampleRate.DefaultValue;
            _sampleRate.SaveRecallType = SaveRecallType.ContextDisplay;

            _presetThreshold.Key = NameStrings.PresetThreshold;
            _presetThreshold.DefaultValue = 0;
            _presetThreshold.Value = _presetThreshold.DefaultValue;
            // Preset threshold is given SaveRecallType.None, and no SCPI command or range is set
            // for it.
            _presetThreshold.SaveRecallType = SaveRecallType.None;

            _triggerStep.Key = NameStrings.TriggerStep;
            // The two trigger parameters get only keys and defaults (1 and 0.05), with no limits,
            // format or SCPI command here.
            _triggerStep.DefaultValue = 1;
            _triggerStep.Value = _triggerStep.DefaultValue;

            _triggerStepLevel.Key = NameStrings.TriggerStepLevel;
            _triggerStepLevel.DefaultValue = 0.05;
            _triggerStepLevel.Value = _triggerStepLevel.DefaultValue;
        }
        #endregion Method

        #region Members
        public const int DEF_CODE_NUMBER = 0;
        /// <summary>
        /// MAX_CODE_NUMBER supplies the code number's upper bound above; the default and minimum
        /// constants equal the 0 used there as literals.
        /// </summary>
        public const int MAX_CODE_NUMBER = 127;
        public const int MIN_CODE_NUMBER = 0;


        /// <summary>
        /// Each field is typed by its parameter interface, and the concrete objects come from
        /// CreateDataObjects.
        /// </summary>
        private IEnumParameter _syncTypeBs;     //MS or BS
        private IDoubleParameter _filterAlpha;
        private IFrequencyParameter _chipRate;
        private IIntParameter _captureInterval;
        private IIntParameter _pnOffset;
        private IIntParameter _walshCodeQOF;
        private IDoubleParameter _longCodeMaskMs;
        /// <summary>
        /// The concrete type behind this field is EnumParameter&lt;MeasResultsType&gt;, defaulting
        /// to RELATIVE.
        /// </summary>
        private IEnumParameter _measType;     //Relative or Absolute
        private IIntParameter _codeLength;
        private IIntParameter _codeNumber;
        private IEnumParameter _iqBranch;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        private IEnumParameter _spectrum;
        private IDoubleParameter _activeSetThreshold;
        private IBooleanParameter _activeSetThresholdAuto;
        private IDoubleParameter _sampleRate;
        private IFrequencyParameter _ifBw;
        private IIntParameter _presetThreshold;
        private IRelativeAmplitudeParameter _triggerStep;
        private IRelativeAmplitudeParameter _triggerStepLevel;
        #endregion Members
    }
}
