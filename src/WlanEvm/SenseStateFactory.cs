/*
 * Builds the set of sense parameters for a WLAN EVM measurement and binds each one to its SCPI
 * command paths. The constructor runs Initialize first, which creates every parameter with its
 * key, limits, default, step and knob behaviour and save/recall type, and then SetupScpiCommand,
 * which joins the measurement node string into command paths and registers the parameters. Both
 * methods read the "PlatformDatabase" hashtable from the supplied data dictionary. Hardware flags
 * and WLAN license checks decide which commands are registered, and whether some commands sit
 * under SENSe or only under DIAGnostic. Two nested providers set how Search Length moves on step
 * keys and on the knob.
 */
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.MAC;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Holds each measurement parameter in a private field, so the parameter objects exist only
	/// once per factory instance; the base class receives the fixed name "SenseStateFactory" and
	/// provides SetScpiCommand and SetScpiCommandAlias.
	/// </summary>
	[DesignerCategory("")]
	public class SenseStateFactory : StateFactoryBase
	{
        /// <summary>
        /// Each field below is assigned in Initialize and then bound to one or more command paths
        /// in SetupScpiCommand, so a field used in the second method must already be set by the
        /// first.
        /// </summary>
        private IFrequencyParameter m_resolutionBandwidth;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGainState;
        private IEnumParameter m_ifGainLevel;
        private IRelativeAmplitudeParameter m_ifGainValue;
        private IIntParameter m_PhNoiseOpt;
        private IBooleanParameter m_phNoiseOptAuto;
        private IBooleanParameter _LoDitherState;
        private ITimeParameter m_searchLength;
        private IIntParameter m_measInterval;
        private IIntParameter m_measOffset;
        private IIntParameter m_resultLengthIn;
        private IIntParameter m_maxResultLength;
        private IBooleanParameter m_fromHtSig;
        private IBooleanParameter m_resultLengthInAuto;
        private IIntParameter m_fftLength;
        private IEnumParameter m_syncTrainingSeq;
        private IBooleanParameter m_iqCompensation;
        private IEnumParameter m_acMIMOUsageType;
        private IIntParameter m_acTxChans;
        private IEnumParameter m_acFreqSync;
        private IFrequencyParameter m_chipRate;
        private IDoubleParameter m_clockAdjust;
        private IEnumParameter m_descrambel;
        private IBooleanParameter m_eqFilter;
        private IIntParameter m_eqFiltLen;
        private IDoubleParameter m_eqFiltAlpha;
        private IEnumParameter m_measFilter;
        private IEnumParameter m_refFilter;
        private IBooleanParameter m_diagLogBebopParam;
        private IBooleanParameter m_diagBebopLogOn;
        private IBooleanParameter m_diagBebopLogOverwrite;
        /// <summary>
        /// Unlike the other fields, this enum parameter is created here at declaration; Initialize
        /// only gives it a key, default and value and registers it, without setting a save/recall
        /// type.
        /// </summary>
        private IEnumParameter m_IfPathSelectionScheme = new EnumParameter<IFPathSelectionScheme>(true, null);
        private IBooleanParameter m_enableFftSem;
        private IBooleanParameter m_enableOneAcqFft;
        private IBooleanParameter m_enableFftObw;
        private IBooleanParameter m_enableFlatness;
        private IDoubleParameter m_occBwPctPwr;
        private ITimeParameter m_fftSemAcqTime;
        private IFrequencyParameter m_fftSemSpanForTwo80M;
        private ITimeParameter m_FftSemTrigDelay;
        private IBooleanParameter m_FftSemWideSpanNonT80;
        private IBooleanParameter m_expandingScpiResults;
        private IRelativeAmplitudeParameter m_upperLimitA;
        private IRelativeAmplitudeParameter m_lowerLimitA;
        private IRelativeAmplitudeParameter m_upperLimitB;
        private IRelativeAmplitudeParameter m_lowerLimitB;
        private IIntParameter m_holdoffPointForAutoLevel;
        private IBooleanParameter m_isAutoLevelingRequired;
        private IBooleanParameter m_isDialogBoxPopUpDuringLeveling;
        private IBooleanParameter m_enforceBestEvm;
        private IBooleanParameter m_BurstSearchOnOff;
        private IBooleanParameter m_EvmNoiseCorrection;
        private IBooleanParameter m_MultiCarrierFilter;
        private IBooleanParameter m_IgnoreInvalidBurst;

        /// <summary>
        /// Step-key provider for Search Length: only the sign of stepCount is read, so any positive
        /// count, or zero, moves up and any negative count moves down.
        /// </summary>
        private class SearchLengthStepProvider : INumericStepProvider, INumericStepProvider<double>, INumericSequenceProvider, INumericSequenceProvider<double>
		{
			/// <summary>
			/// Fixed 1e-6 resolution that matches the six-decimal accuracy given to Search Length
			/// in Initialize.
			/// </summary>
			private double resolution;
			public SearchLengthStepProvider()
			{
                resolution = 1e-6;
            }
            /// <summary>
            /// Returns the value from CommonPPDSequence.NextVal for the current value, this
            /// resolution, the sixPPD table and the chosen direction; a stepCount of 3 gives the
            /// same result here as a stepCount of 1.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
			{
                StepDirection dir = (stepCount >= 0) ? StepDirection.Up : StepDirection.Down;
                double adjStep = CommonPPDSequence.NextVal(curVal, this.resolution, CommonPPDSequence.sixPPD, dir, false);
                return adjStep;
            }
        }

		/// <summary>
		/// Knob provider for Search Length that scales each tick to the value's third significant
		/// digit, with a floor of 1e-6 per tick.
		/// </summary>
		private class SearchLengthRpgProvider : INumericStepProvider, INumericStepProvider<double>
		{
			/// <summary>
			/// Digits used to find the first significant digit in the formatted value; '0' is left
			/// out so leading zeros are skipped.
			/// </summary>
			private char[] nonzero;
			public SearchLengthRpgProvider()
			{
				nonzero = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
			}
			public double GetNextValue(double curVal, int rawTicks)
			{
				// Twelve fixed decimals are enough to find the leading digit of values down to
				// 1e-12; anything smaller prints as all zeros and is handled as zero below.
				string searchLengthStr = curVal.ToString("F12");
				// find first non-zero over the 12 digit for 0.001
				int leftMost = searchLengthStr.IndexOfAny(nonzero);
				// find the position of point
				int dotIdx = searchLengthStr.IndexOf(".");
				// Distance in decimal places from the point to the leading digit. For 123.4:
				// leading index 0, point index 3, so 3-0-1 = 2. For 0.001: leading index 4, point
				// index 1, so 1-4 = -3. For 0, IndexOfAny gives -1, so 1-(-1)-1 = 1.
				int decPlaces = (leftMost < dotIdx) ? dotIdx - leftMost - 1 : dotIdx - leftMost;
				// Moves two places down so the step lands on the third significant digit: 123.4
				// gives 2-2 = 0, so each tick is 1; 0.001 gives -5, so each tick is 1e-5 and one
				// tick gives 0.00101; zero gives -1, so the first tick from 0 is 0.1.
				decPlaces = decPlaces - 2 ;// a[b]cd.xxx, we need a.bcd x 10^(-2)
				// get a power of 10 with this exponent
				double decVal = System.Math.Pow(10, decPlaces);
				// have to limit to 1e-6, so that we must always have 4 digit after next RPG
				decVal = System.Math.Max(decVal, 1e-6);
				// calculate change
				double chAmount = rawTicks * decVal;
				// add change to value
				double newVal = curVal + chAmount;
				// The sum is returned unchanged; limits of 0 to 3200 are held by the parameter,
				// not by this provider, and rawTicks may be negative to step down.
				return newVal;
			}
		}
		// initialization of all parameters        
        public SenseStateFactory(IDataDictionary data, string strMeasNode) : base("SenseStateFactory")
        {
            // Initialize has to come first: SetupScpiCommand registers the fields Initialize
            // assigns, and in the reverse order those fields would still be null.
            Initialize(strMeasNode, data);
            // Binds the parameters to command paths under the node passed in, so two factories
            // with different node strings expose the same parameters under different SCPI trees.
            SetupScpiCommand(strMeasNode, data);
        }
        /// <summary>
        /// Creates and configures every parameter in one pass; it also registers the diagnostic
        /// logging commands and the IF path selection command itself, so those bindings do not
        /// appear in SetupScpiCommand.
        /// </summary>
        private void Initialize(string node, IDataDictionary data)
        {
            // The platform database supplies the RBW table, the maximum information bandwidth, the
            // LO mapping and later the license flags.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The bandwidth sequence starts from the "RbwFlattopTable" entry and is extended by
            // InfoBwUtils.ExtendSequenceForBBIQ with the sixPPD table; the direct cast throws
            // InvalidCastException if that entry is not a double array.
            double[] seq = InfoBwUtils.ExtendSequenceForBBIQ((double[])platformDatabase["RbwFlattopTable"], platformDatabase, CommonPPDSequence.sixPPD);
            // One explicit-sequence provider serves as step provider, knob provider and entry
            // quantizer, so all three follow the same list of allowed bandwidths.
            ExplicitSequenceProvider rbwSeqProvider = new ExplicitSequenceProvider(new ExplicitSequence(seq));
            
            // Resolution Bandwidth
            m_resolutionBandwidth = new FrequencyParameter();
            m_resolutionBandwidth.Key = NameStrings.ResolutionBandwidth;
            m_resolutionBandwidth.DisplayName = "ResolutionBandwidth";
            // The upper limit comes from the platform, with the 320 MHz setting included; the
            // lower limit is fixed at 1 kHz and the default at 25 MHz.
            m_resolutionBandwidth.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDatabase, /* include 320MHz */ true, /* symbolix order */ false); /* Max Info BW */
            m_resolutionBandwidth.MinValue = 1e3;
            m_resolutionBandwidth.DefaultValue = 25e6;
            m_resolutionBandwidth.Value = m_resolutionBandwidth.DefaultValue;
            m_resolutionBandwidth.FormatString = "{0:A5}Hz";
            // This second DisplayName assignment replaces "ResolutionBandwidth", so the parameter
            // shows "Information BW".
            m_resolutionBandwidth.DisplayName = "Information BW";
            m_resolutionBandwidth.FormattedValue = "1.0000 kHz";
            m_resolutionBandwidth.RpgTicksPerRevolution = 24;
            // The bandwidth stepping mode is chosen once, when the factory is built; a later
            // change of the arbitrary sample rate state does not re-run this choice.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                // Without arbitrary sample rate, steps, knob turns and typed entries all follow
                // the explicit bandwidth table.
                m_resolutionBandwidth.StepProvider = rbwSeqProvider;
                m_resolutionBandwidth.RpgProvider = rbwSeqProvider;
                m_resolutionBandwidth.EntryQuantizer = rbwSeqProvider;
            }
            else
            {
                // With arbitrary sample rate, stepping follows the six-per-decade sequence and the
                // knob follows the 24-per-decade one, and the null quantizer leaves typed entries
                // off the table.
                m_resolutionBandwidth.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_resolutionBandwidth.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_resolutionBandwidth.EntryQuantizer = null;
            }

            // m_internalPreamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            // Message reported when the preamp parameter is disabled and a change is attempted.
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.AmplitudeCorrectionToggle);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallType.State;
            
            // Preamp band starts at PREAMP_BAND_NONE; both preamp parameters get command paths
            // only when IoUtils reports an internal preamp.
            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.PREAMP_BAND_NONE;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.State;

            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.Value = false;
            m_ifGainAuto.SaveRecallType = SaveRecallType.State;

            m_ifGainState = new BooleanParameter();
            m_ifGainState.Key = NameStrings.IfGainBwcc;
            m_ifGainState.DefaultValue = false;
            m_ifGainState.DisplayName = "IF Gain";
            m_ifGainState.Value = false;
            m_ifGainState.SaveRecallType = SaveRecallType.State;

            m_ifGainLevel = new EnumParameter<IfGainState>(true, null);
            m_ifGainLevel.Key = NameStrings.IfGainLevel;
            m_ifGainLevel.DefaultValue = IfGainState.Low;
            m_ifGainLevel.DisplayName = "IF Gain State";
            m_ifGainLevel.Value = IfGainState.Low;
            m_ifGainLevel.SaveRecallType = SaveRecallType.State;
            // for now we ignore OTHER option
            if (!IFPathStateHelpers.IsIFGainOffsetAvailable)
                m_ifGainLevel.GetEnumMemberInfo(IfGainState.Other).Enabled = false;

            // GainValue 
            m_ifGainValue = new RelativeAmplitudeParameter();
            m_ifGainValue.Key = NameStrings.IfGainValue; ;
            m_ifGainValue.FormatString = "{0:D}dB";
            m_ifGainValue.DisplayName = "IF Gain";
            m_ifGainValue.Accuracy = AccuracyFactory.Fixed(0);
            m_ifGainValue.MaxValue = 12.0;
            m_ifGainValue.MinValue = -12.0;
            // The chained assignment sets the default to 0 dB and then copies it into Value;
            // Fixed(0) accuracy keeps the gain in whole dB between -12 and 12.
            m_ifGainValue.Value = m_ifGainValue.DefaultValue = 0.0;
            m_ifGainValue.SaveRecallType = SaveRecallType.State;
            // Enabled 
            m_ifGainValue.Enabled = IFPathStateHelpers.IsIFGainOffsetAvailable;

            m_searchLength = new TimeParameter();
            m_searchLength.Key = NameStrings.SearchLength;
            m_searchLength.DisplayName = "Search Length";
            m_searchLength.MinValue = 0.0;
            // Search Length runs from 0 to 3200 s; knob and step keys use the two nested providers
            // instead of a constant step.
            m_searchLength.MaxValue = 3200.0;
            m_searchLength.DefaultValue = 1e-3; // 1ms by default
            m_searchLength.Value = m_searchLength.DefaultValue;
            m_searchLength.Accuracy = AccuracyFactory.Fixed(6); // 1us for customer
            m_searchLength.FormatString = "{0:A3}s";
            m_searchLength.RpgProvider = new SearchLengthRpgProvider();
            m_searchLength.StepProvider = new SearchLengthStepProvider();
            m_searchLength.SaveRecallType = SaveRecallType.State;

            m_measInterval = new IntParameter();
            m_measInterval.Key = NameStrings.MeasInterval;
            m_measInterval.DisplayName = "Measure Interval";
            // Measure Interval runs from 1 to 1367 symbols, the same ceiling used by Result Length
            // and Max Result Length; the knob moves by 1 and step keys by 10.
            m_measInterval.MinValue = 1;
            m_measInterval.DefaultValue = 60;
            m_measInterval.MaxValue = 1367;
            m_measInterval.Value = m_measInterval.DefaultValue;
            m_measInterval.RpgProvider = new ConstantStepProvider(1);
            m_measInterval.StepProvider = new ConstantStepProvider(10.0);
            m_measInterval.FormattedValueSuffix = "symbols";
            m_measInterval.SaveRecallType = SaveRecallType.State;

            m_measOffset = new IntParameter();
            m_measOffset.Key = NameStrings.MeasOffset;
            m_measOffset.DisplayName = "Measure Offset";
            m_measOffset.DefaultValue = 0;
            m_measOffset.Value = m_measOffset.DefaultValue;
            // Measure Offset moves by one symbol per knob tick or step; only a lower limit of 0 is
            // set, and it is set after the value of 0.
            m_measOffset.RpgProvider = new ConstantStepProvider(1);
            m_measOffset.StepProvider = new ConstantStepProvider(1);
            m_measOffset.FormattedValueSuffix = "symbols";
            m_measOffset.SaveRecallType = SaveRecallType.State;
            m_measOffset.MinValue = 0;

            m_resultLengthIn = new IntParameter();
            m_resultLengthIn.Key = NameStrings.ResultLengthIn;
            m_resultLengthIn.DisplayName = "Result Length";
            m_resultLengthIn.MaxValue = 1367;
            // Result Length must be at least 2 symbols; the Auto flag below defaults to true.
            m_resultLengthIn.MinValue = 2;
            m_resultLengthIn.DefaultValue = 60;
            m_resultLengthIn.Value = m_resultLengthIn.DefaultValue;
            m_resultLengthIn.RpgProvider = new ConstantStepProvider(1);
            m_resultLengthIn.StepProvider = new ConstantStepProvider(1);
            m_resultLengthIn.FormattedValueSuffix = "symbols";
            m_resultLengthIn.SaveRecallType = SaveRecallType.State;

            m_resultLengthInAuto = new BooleanParameter();
            m_resultLengthInAuto.Key = NameStrings.ResultLengthInAuto;
            m_resultLengthInAuto.DisplayName = "Result Length Auto";
            m_resultLengthInAuto.DefaultValue = true;
            m_resultLengthInAuto.Value = m_resultLengthInAuto.DefaultValue;
            m_resultLengthInAuto.SaveRecallType = SaveRecallType.State;

            // Max Result Length shares the 2 to 1367 range and 60-symbol default with Result
            // Length and is reachable through three command paths.
            m_maxResultLength = new IntParameter();
            m_maxResultLength.Key = NameStrings.MaxResultLength;
            m_maxResultLength.DisplayName = "Max Result Length";
            m_maxResultLength.MaxValue = 1367;
            m_maxResultLength.MinValue = 2;
            m_maxResultLength.DefaultValue = 60;
            m_maxResultLength.RpgProvider = new ConstantStepProvider(1);
            m_maxResultLength.StepProvider = new ConstantStepProvider(1);
            m_maxResultLength.Value = m_maxResultLength.DefaultValue;
            m_maxResultLength.FormattedValueSuffix = "symbols";
            m_maxResultLength.SaveRecallType = SaveRecallType.State;
            

            m_fromHtSig = new BooleanParameter();
            m_fromHtSig.Key = NameStrings.FromHtSig;
            m_fromHtSig.DisplayName = "From HT-SIG";
            m_fromHtSig.DefaultValue = false;
            m_fromHtSig.Value = m_fromHtSig.DefaultValue;
            m_fromHtSig.SaveRecallType = SaveRecallType.State;

            // Object initializer properties are assigned in the order listed, so DefaultValue is
            // set before Value is copied from it on the next statement.
            m_fftSemAcqTime = new TimeParameter()
            {
                Key = NameStrings.FftSemAcqTime,
                MinValue = 1e-6, // 1us
                MaxValue = 9.9e-3,
                DefaultValue = 32e-6, //32us, for FFTSEM only
                SaveRecallType = SaveRecallType.State
            };
            m_fftSemAcqTime.Value = m_fftSemAcqTime.DefaultValue;
          
            m_refFilter = new EnumParameter<RefFilterType>(true, null);
            m_refFilter.DisplayName = "Ref Filter";
            m_refFilter.Key = NameStrings.RefFilterType;
            m_refFilter.DefaultValue = RefFilterType.RECTANGLE;
            m_refFilter.Value = m_refFilter.DefaultValue;
            m_refFilter.SaveRecallType = SaveRecallType.State;
            

            // Alpha/BT ranges from 0.05 to 100 with 0.01 steps and two decimals shown; the same
            // parameter answers both the ALPHa and BT commands.
            m_eqFiltAlpha = new DoubleParameter();
            m_eqFiltAlpha.Key = NameStrings.EqFilterAlpha;
            m_eqFiltAlpha.DisplayName = "Alpha/BT";
            m_eqFiltAlpha.MaxValue = 100.0;
            m_eqFiltAlpha.MinValue = 0.05;
            m_eqFiltAlpha.DefaultValue = 0.5;
            m_eqFiltAlpha.RpgProvider = new ConstantStepProvider(0.01);
            m_eqFiltAlpha.StepProvider = new ConstantStepProvider(0.01);
            m_eqFiltAlpha.FormatString = "{0:F2}";
            m_eqFiltAlpha.Value = m_eqFiltAlpha.DefaultValue;
            m_eqFiltAlpha.SaveRecallType = SaveRecallType.State;

            m_measFilter = new EnumParameter<MeasFilterType>(true, null);
            m_measFilter.DisplayName = "Meas Filter";
            m_measFilter.Key = NameStrings.MeasFilterType;
            m_measFilter.DefaultValue = MeasFilterType.NONE;
            m_measFilter.Value = m_measFilter.DefaultValue;
            m_measFilter.SaveRecallType = SaveRecallType.State;

            m_fftLength = new IntParameter();
            m_fftLength.Key = NameStrings.FFTLength;
            m_fftLength.DisplayName = "FFT Size";
            // FFT Size is limited to 32 through 512 with a knob step of 1; no step-key provider is
            // set here.
            m_fftLength.MaxValue = 512;
            m_fftLength.MinValue = 32;
            m_fftLength.DefaultValue = 64;
            m_fftLength.RpgProvider = new ConstantStepProvider(1);
            m_fftLength.Value = m_fftLength.DefaultValue;
            m_fftLength.SaveRecallType = SaveRecallType.State;

            m_syncTrainingSeq = new EnumParameter<SyncTraininType>(true, null);
            m_syncTrainingSeq.DisplayName = "Sync Training Type";
            m_syncTrainingSeq.Key = NameStrings.SyncTrainingSeq;
            m_syncTrainingSeq.DefaultValue = SyncTraininType.SHORT;
            m_syncTrainingSeq.Value = m_syncTrainingSeq.DefaultValue;
            m_syncTrainingSeq.SaveRecallType = SaveRecallType.State;

            m_iqCompensation = new BooleanParameter();
            m_iqCompensation.Key = NameStrings.IQCompensation;
            m_iqCompensation.DisplayName = "I/Q Compensation On/Off";
            m_iqCompensation.DefaultValue = false;
            m_iqCompensation.Value = m_iqCompensation.DefaultValue;
            m_iqCompensation.SaveRecallType = SaveRecallType.State;

            m_chipRate = new FrequencyParameter();
            m_chipRate.Key = NameStrings.ChipRate;
            m_chipRate.DisplayName = "Chip Rate";
            m_chipRate.MaxValue = 25e6;
            m_chipRate.MinValue = 1e6;
            m_chipRate.DefaultValue = 11e6;
            m_chipRate.Value = m_chipRate.DefaultValue;
            // Chip Rate is kept to whole hertz between 1 and 25 MHz, with 1 kHz per knob tick and
            // 10 kHz per step key.
            m_chipRate.Accuracy = AccuracyFactory.Fixed(0);
            m_chipRate.RpgProvider = new ConstantStepProvider(1e3);
            m_chipRate.StepProvider = new ConstantStepProvider(1e4);
            m_chipRate.SaveRecallType = SaveRecallType.State;
            
            m_clockAdjust = new DoubleParameter();
            m_clockAdjust.Key = NameStrings.ClockAdjust;
            m_clockAdjust.DisplayName = "Clock Adjust";
            m_clockAdjust.MaxValue = 0.5;
            m_clockAdjust.MinValue = -0.5;
            m_clockAdjust.DefaultValue = 0;
            // This step provider is replaced by the 0.1 step assigned a few lines later, so only
            // the 0.1 step applies to step keys; the knob keeps 0.01.
            m_clockAdjust.StepProvider = new ConstantStepProvider(0.01);
            m_clockAdjust.FormatString = "{0:F3}";
            m_clockAdjust.Value = m_clockAdjust.DefaultValue;
            m_clockAdjust.Accuracy = AccuracyFactory.Fixed(2); 
            m_clockAdjust.RpgProvider = new ConstantStepProvider(0.01);
            m_clockAdjust.StepProvider = new ConstantStepProvider(0.1);
            m_clockAdjust.FormattedValueSuffix = "chips";
            m_clockAdjust.SaveRecallType = SaveRecallType.State;

            m_descrambel = new EnumParameter<DescrType>(true, null);
            m_descrambel.DisplayName = "Descrambel Select";
            m_descrambel.Key = NameStrings.Descramble;
            // Descramble defaults to ON and is reachable through both DESCramble and PREamble.
            m_descrambel.DefaultValue = DescrType.ON;
            m_descrambel.Value = m_descrambel.DefaultValue;
            m_descrambel.SaveRecallType = SaveRecallType.State;

            m_eqFilter = new BooleanParameter();
            m_eqFilter.Key = NameStrings.EqFilterState;
            m_eqFilter.DisplayName = "EqFilter On/Off";
            m_eqFilter.DefaultValue = false;
            m_eqFilter.Value = m_eqFilter.DefaultValue;
            m_eqFilter.SaveRecallType = SaveRecallType.State;

            m_eqFiltLen = new IntParameter();
            m_eqFiltLen.Key = NameStrings.EqFiltLen;
            m_eqFiltLen.DisplayName = "Equalizer";
            m_eqFiltLen.FormatString = "{0:D}";
            // Equalizer length starts at 21 with a floor of 3, and both providers move by 2, so
            // stepping from an odd value such as 21 stays odd (19, 23) and from 3 can only go up.
            m_eqFiltLen.MinValue = 3;
            m_eqFiltLen.DefaultValue = 21;
            m_eqFiltLen.Value = m_eqFiltLen.DefaultValue;
            m_eqFiltLen.FormattedValueSuffix = "chips";
            m_eqFiltLen.StepProvider = new ConstantStepProvider(2);
            m_eqFiltLen.RpgProvider = new ConstantStepProvider(2);
            m_eqFiltLen.SaveRecallType = SaveRecallType.State;


            // LO mapping to get MaxValue
            ILoMapping loMapping = platformDatabase["LOMapping"] as ILoMapping;
        
            m_PhNoiseOpt = new IntParameter();
            m_PhNoiseOpt.Key = "Phase Noise Opt";
            // The phase noise choice has 5 settings when the LO mapping reports spur avoidance and
            // 3 otherwise; the default comes from the mapping's rule, given 2 as its argument.
            m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
            m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;


            // Auto mode for the phase noise choice, on by default; WrapAround is set so stepping
            // past the last state returns to the first.
            m_phNoiseOptAuto = new BooleanParameter();
            m_phNoiseOptAuto.CustomerVisible = true;
            m_phNoiseOptAuto.DefaultValue = true;
            m_phNoiseOptAuto.DisabledErrorMessage = "";
            m_phNoiseOptAuto.DisplayName = "";
            m_phNoiseOptAuto.FormatProvider = null;
            m_phNoiseOptAuto.FormattedValue = "On";
            m_phNoiseOptAuto.Key = "Phase Noise Opt Auto";
            m_phNoiseOptAuto.SaveRecallType = SaveRecallType.State;
            m_phNoiseOptAuto.Value = m_phNoiseOptAuto.DefaultValue;
            m_phNoiseOptAuto.WrapAround = true;


            // "ActiveIFDB" must be an ActiveIFDatabase whose PDB holds a boolean
            // "AuxWBDIFAvailable"; unboxing throws if that entry is missing or not a bool.
            ActiveIFDatabase activeDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            bool AuxWBDIFAvailable = (bool)activeDb.PDB["AuxWBDIFAvailable"];

            // LO dither is created disabled with a disabled default, so it cannot be changed
            // whatever the hardware; the flag below only chooses the error returned on a change
            // attempt.
            _LoDitherState = new BooleanParameter();
            _LoDitherState.Key = "LoDither";
            _LoDitherState.Value = _LoDitherState.DefaultValue = false;
            _LoDitherState.Enabled = _LoDitherState.DefaultEnableState = false;

            if (AuxWBDIFAvailable)
            {
                // With the auxiliary wideband IF present, the rejection uses the message tying
                // dither to that option.
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_LoDitherOnlyWithH1G;
            }
            else
            {
                // Without that hardware, the rejection also carries the HardwareMissing status
                // number and the option-required message.
                _LoDitherState.DisabledErrorNumber = ScpiStatusNumber.HardwareMissing;
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_OptH1GRequired;
            }

            // The three diagnostic logging flags use SaveRecallType.Nothing, so they are left out
            // of saved state; each is registered here with suppress and append set.
            m_diagLogBebopParam = new BooleanParameter();
            m_diagLogBebopParam.DefaultValue = false;
            m_diagLogBebopParam.Key = "DiagLogBebopParameters";
            m_diagLogBebopParam.Value = m_diagLogBebopParam.DefaultValue;
            m_diagLogBebopParam.SaveRecallType = SaveRecallType.Nothing;
            this.SetScpiCommand(m_diagLogBebopParam, ":DIAGnostic:" + node + ":LBParameter", suppress: true, append: true);

            m_diagBebopLogOn = new BooleanParameter();
            m_diagBebopLogOn.DefaultValue = false;
            m_diagBebopLogOn.Key = "DiagBebopLogOn";
            m_diagBebopLogOn.Value = m_diagBebopLogOn.DefaultValue;
            m_diagBebopLogOn.SaveRecallType = SaveRecallType.Nothing;
            this.SetScpiCommand(m_diagBebopLogOn, ":DIAGnostic:" + node + ":BEBop:LOG[:STATe]", suppress: true, append: true);

            m_diagBebopLogOverwrite = new BooleanParameter();
            m_diagBebopLogOverwrite.DefaultValue = true;
            m_diagBebopLogOverwrite.Key = "DiagBebopLogOverwrite";
            m_diagBebopLogOverwrite.Value = m_diagBebopLogOverwrite.DefaultValue;
            m_diagBebopLogOverwrite.SaveRecallType = SaveRecallType.Nothing;
            this.SetScpiCommand(m_diagBebopLogOverwrite, ":DIAGnostic:" + node + ":BEBop:LOG:OVERwrite", suppress: true, append: true);

            // Defaults the IF path scheme to WBIF and registers it on the DIAGnostic IFPath
            // command, without the suppress and append flags used for the logging commands.
            m_IfPathSelectionScheme.Key = "IfPathSelectionScheme";
            m_IfPathSelectionScheme.DefaultValue = IFPathSelectionScheme.WBIF;
            m_IfPathSelectionScheme.Value = IFPathSelectionScheme.WBIF;
            this.SetScpiCommand(m_IfPathSelectionScheme, ":DIAGnostic:" + node + ":IFPath");

            // The FFT spectrum mask, occupied bandwidth and single-acquisition switches all start
            // off and are saved with state; which command paths reach them depends on the 11axENG
            // license check.
            m_enableFftSem = new BooleanParameter() { DefaultValue = false, Key = NameStrings.EnableFftSem };
            m_enableFftSem.Value = m_enableFftSem.DefaultValue;
            m_enableFftSem.SaveRecallType = SaveRecallType.State;
            
            m_enableFftObw = new BooleanParameter() { DefaultValue = false, Key = NameStrings.EnableFftObw };
            m_enableFftObw.Value = m_enableFftObw.DefaultValue;
            m_enableFftObw.SaveRecallType = SaveRecallType.State;
            
            m_enableOneAcqFft = new BooleanParameter() { DefaultValue = false, Key = NameStrings.EnableOneAcqFft};
            m_enableOneAcqFft.Value = m_enableOneAcqFft.DefaultValue;
            m_enableOneAcqFft.SaveRecallType = SaveRecallType.State;

            // Span in hertz for the two-80 MHz spectrum mask case; only a default of 520 MHz is
            // set here, with no limits.
            m_fftSemSpanForTwo80M = new FrequencyParameter()
            {
                DefaultValue = 0.52e9,
                Key = NameStrings.FftSemSpanForTwo80M
            };
            m_fftSemSpanForTwo80M.Value = m_fftSemSpanForTwo80M.DefaultValue;
            m_fftSemSpanForTwo80M.SaveRecallType = SaveRecallType.State;

            // Trigger delay for the FFT spectrum mask, defaulting to 36 µs, with no limits set
            // here.
            m_FftSemTrigDelay = new TimeParameter()
            {
                DefaultValue = 36e-6,
                Key = NameStrings.FftSemTrigDelay,
                SaveRecallType = SaveRecallType.State
            };
            m_FftSemTrigDelay.Value = m_FftSemTrigDelay.DefaultValue;

            m_FftSemWideSpanNonT80 = new BooleanParameter()
            {
                DefaultValue = false,
                Key = NameStrings.FftSemWideSpanNonT80,
                SaveRecallType = SaveRecallType.State
            };
            m_FftSemWideSpanNonT80.Value = m_FftSemWideSpanNonT80.DefaultValue;

            m_expandingScpiResults = new BooleanParameter()
            {
                DefaultValue = false,
                Key = NameStrings.ExpandingScpiResults,
                SaveRecallType = SaveRecallType.State
            };
            m_expandingScpiResults.Value = m_expandingScpiResults.DefaultValue;

            m_enableFlatness = new BooleanParameter() { DefaultValue = false, Key = NameStrings.EnableFlatness };
            m_enableFlatness.Value = m_enableFlatness.DefaultValue;
            m_enableFlatness.SaveRecallType = SaveRecallType.State;

            // The two upper flatness limits lie between 0.1 and 10 dB and default to 2 dB; the two
            // lower limits lie between -10 and -0.1 dB and default to -2 dB for A and -4 dB for B.
            m_upperLimitA = new RelativeAmplitudeParameter
            {
                CustomerVisible = true,
                DisplayName = "Upper Limit A",
                Key = NameStrings.UpperLimitSegmentA,
                FormatString = "{0:A4}dB",
                FormattedValue = "0.0dB",
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 2.0,
                MaxValue = 10.0,
                MinValue = 0.1,
                SaveRecallType = SaveRecallType.State,
                Value = 2.0,
            };

            m_upperLimitB = new RelativeAmplitudeParameter
            {
                CustomerVisible = true,
                DisplayName = "Upper Limit B",
                Key = NameStrings.UpperLimitSegmentB,
                FormatString = "{0:A4}dB",
                FormattedValue = "0.0dB",
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 2.0,
                MaxValue = 10.0,
                MinValue = 0.1,
                Value = 2.0,
                SaveRecallType = SaveRecallType.State,
            };

            m_lowerLimitA = new RelativeAmplitudeParameter
            {
                CustomerVisible = true,
                DisplayName = "Lower Limit A",
                Key = NameStrings.LowerLimitSegmentA,
                FormatString = "{0:A4}dB",
                FormattedValue = "0.0dB",
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = -2.0,
                MaxValue = -0.1,
                MinValue = -10.0,
                Value = -2.0,
                SaveRecallType = SaveRecallType.State,
            };

            m_lowerLimitB = new RelativeAmplitudeParameter
            {
                CustomerVisible = true,
                DisplayName = "Lower Limit B",
                Key = NameStrings.LowerLimitSegmentB,
                FormatString = "{0:A4}dB",
                FormattedValue = "0.0dB",
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = -4.0,
                MaxValue = -0.1,
                MinValue = -10.0,
                Value = -4.0,
                SaveRecallType = SaveRecallType.State,
            };

         
            // The -99 starting value lies below the 10 % minimum, so it cannot be confused with a
            // real percentage of power before the stored value is read in.
            m_occBwPctPwr = new DoubleParameter()
            {
                Key = NameStrings.OccBwPctPower,
                MaxValue = 99.99,
                MinValue = 10.0,
                DefaultValue = 99.0,
                // set this to invalid value of -99.00, then it gets updated in read after instantiated
                Value = -99.0,
                SaveRecallType = SaveRecallType.State
            };

            // Holdoff for auto leveling is an integer from 10 to 10000 with a default of 44; no
            // unit is given here.
            m_holdoffPointForAutoLevel = new IntParameter();
            m_holdoffPointForAutoLevel.Key = NameStrings.HoldOffPointForAutoLevel;
            m_holdoffPointForAutoLevel.DisplayName = "Holdoff Time";
            m_holdoffPointForAutoLevel.MinValue = 10;
            m_holdoffPointForAutoLevel.MaxValue = 10000;
            m_holdoffPointForAutoLevel.DefaultValue = 44;
            m_holdoffPointForAutoLevel.Value = 44;
            m_holdoffPointForAutoLevel.SaveRecallType = SaveRecallType.State;

            m_isAutoLevelingRequired = new BooleanParameter()
            {
                DefaultValue = false,
                Key = NameStrings.IsAutoLevelingRequired,
                Value = false,
                SaveRecallType = SaveRecallType.State
            };

            m_isDialogBoxPopUpDuringLeveling = new BooleanParameter()
            {
                DefaultValue = true,
                Key = NameStrings.IsDialogBoxPopUpDuringLeveling,
                Value = true,
                SaveRecallType = SaveRecallType.State
            };

            m_enforceBestEvm = new BooleanParameter()
            {
                DefaultValue = false,
                Key = NameStrings.EnforceBestEvm,
                Value = false,
                SaveRecallType = SaveRecallType.State
            };
            
            // Burst search is the only switch in this group that defaults on; the dialog during
            // leveling also defaults on, the rest default off.
            m_BurstSearchOnOff = new BooleanParameter()
            {
                DefaultValue = true,
                Key = NameStrings.BurstSearch,
                Value = true,
                SaveRecallType = SaveRecallType.State
            };
            
            m_EvmNoiseCorrection = new BooleanParameter()
            {
                DefaultValue = false,
                Key = NameStrings.EvmNoiseCorrection,
                Value = false,
                SaveRecallType = SaveRecallType.State
            };
       
            // AC MIMO
            m_acMIMOUsageType = new EnumParameter<AcMIMOUsageType>(true, null);
            m_acMIMOUsageType.Key = "ofdm11acMIMOUsageType";
            m_acMIMOUsageType.DefaultValue = AcMIMOUsageType.EVM;
            m_acMIMOUsageType.Value = m_acMIMOUsageType.DefaultValue;
            m_acMIMOUsageType.SaveRecallType = SaveRecallType.State;

            m_acTxChans = new IntParameter();
            // Channel count defaults to 1 and has no limits or step providers set here.
            m_acTxChans.Key = "ofdm11acTxChans";
            m_acTxChans.DefaultValue = 1;
            m_acTxChans.Value = m_acTxChans.DefaultValue;
            m_acTxChans.SaveRecallType = SaveRecallType.State;

            m_acFreqSync = new EnumParameter<AcFreqSync>(true, null);
            m_acFreqSync.Key = "ofdm11acFreqSync";
            m_acFreqSync.DefaultValue = AcFreqSync.PPILot;
            m_acFreqSync.Value = m_acFreqSync.DefaultValue;
            m_acFreqSync.SaveRecallType = SaveRecallType.State;
            
            m_MultiCarrierFilter = new BooleanParameter();
            m_MultiCarrierFilter.Key = "UseMultiCarrierFilter";
            m_MultiCarrierFilter.DefaultValue = false;
            m_MultiCarrierFilter.Value = m_MultiCarrierFilter.DefaultValue;
            m_MultiCarrierFilter.SaveRecallType = SaveRecallType.State;
            
            m_IgnoreInvalidBurst = new BooleanParameter();
            m_IgnoreInvalidBurst.Key = "IgnoreInvalidBurst";
            m_IgnoreInvalidBurst.DefaultValue = false;
            m_IgnoreInvalidBurst.Value = m_IgnoreInvalidBurst.DefaultValue;
            // Ignore Invalid Burst is saved as AssetOnly rather than State, unlike the other saved
            // parameters in this method.
            m_IgnoreInvalidBurst.SaveRecallType = SaveRecallType.AssetOnly;
        }
        
		/// <summary>
		/// Registers command paths for parameters that Initialize has already built; a parameter
		/// given several SetScpiCommand calls answers each path, and SetScpiCommandAlias adds a
		/// further path to one already registered.
		/// </summary>
		protected void SetupScpiCommand(string strMeasNode, IDataDictionary data)
		{
            // Resolution bandwidth answers both BANDwidth[:RESolution] and IFBW under the same
            // node.
            SetScpiCommand(m_resolutionBandwidth, "[:SENSe]:" + strMeasNode + ":BANDwidth[:RESolution]");
            SetScpiCommand(m_resolutionBandwidth, "[:SENSe]:" + strMeasNode + ":IFBW");

			// Internal Preamp States
			if (IoUtils.InternalPreampAvailable)
			{
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);	
			}

			// IFGain states, only MEASURED ON OLD HW
			if (IoUtils.IFGainIsAvailable)
			{
                SetScpiCommand(m_ifGainAuto, "[:SENSe]:" + strMeasNode + ":IF:GAIN:AUTO[:STATe]");
                SetScpiCommand(m_ifGainState, "[:SENSe]:" + strMeasNode + ":IF:GAIN[:STATe]");
                SetScpiCommand(m_ifGainLevel, "[:SENSe]:" + strMeasNode + ":IF:GAIN:SELect");

                if (IFPathStateHelpers.IsIFGainOffsetAvailable)
                    SetScpiCommand(m_ifGainValue, "[:SENSe]:" + strMeasNode + ":IF:GAIN:LEVel");
           }

            // Search Length answers both SLENgth and SEARchlength.
            SetScpiCommand(m_searchLength, "[:SENSe]:" + strMeasNode + ":TIME:SLENgth");
            SetScpiCommand(m_searchLength, "[:SENSe]:" + strMeasNode + ":TIME:SEARchlength");
            SetScpiCommand(m_measInterval, "[:SENSe]:" + strMeasNode + ":TIME:INTerval");
            SetScpiCommand(m_measOffset, "[:SENSe]:" + strMeasNode + ":TIME:OFFSet");
            SetScpiCommand(m_resultLengthIn, "[:SENSe]:" + strMeasNode + ":TIME:RESult:LENGth");
            SetScpiCommand(m_resultLengthInAuto, "[:SENSe]:" + strMeasNode + ":TIME:RESult[:STATe]:AUTO");
            // The auto flag for Result Length is reachable through RESult[:STATe]:AUTO and also
            // through the RESult:LENGth:AUTO alias.
            SetScpiCommandAlias(m_resultLengthInAuto, "[:SENSe]:" + strMeasNode + ":TIME:RESult:LENGth:AUTO");

            // Max Result Length is reachable through RESult:MAX, its LENGth:MAX alias and RESMax.
            SetScpiCommand(m_maxResultLength, "[:SENSe]:" + strMeasNode + ":TIME:RESult:MAX");
            SetScpiCommandAlias(m_maxResultLength, "[:SENSe]:" + strMeasNode + ":TIME:RESult:LENGth:MAX");
            SetScpiCommand(m_maxResultLength, "[:SENSe]:" + strMeasNode + ":TIME:RESMax");

			// only send if instrument supports these commands
			if( LOModeUtilities.PhaseNoiseOptimizationIsAvailable
			   || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade )
			{						
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:" + strMeasNode + ":FREQuency:SYNThesis[:STATe]");	
                SetScpiCommand(m_phNoiseOptAuto, "[:SENSe]:" + strMeasNode + ":FREQuency:SYNThesis:AUTO[:STATe]");

			}

			// LO Dither
			// not a member of ScpiStrings, because it is meas specific
            SetScpiCommand(_LoDitherState, "[:SENSe]:" + strMeasNode + ":LO:DITHer[:STATe]", suppress: true, append: true);

            // These two diagnostic commands are registered for every license.
            SetScpiCommand(m_enableOneAcqFft, ":DIAGnostic:" + strMeasNode + ":SEMask:ACQuisition:SINGle:ENABled");
            SetScpiCommand(m_expandingScpiResults, ":DIAGnostic:" + strMeasNode + ":EXTend:ENABled");
            
            // With the 11axENG license, the spectrum mask, flatness and limit parameters get SENSe
            // commands with DIAGnostic aliases, and the occupied bandwidth pair is added; without
            // it they are reachable only under DIAGnostic and the occupied bandwidth parameters
            // get no command.
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN11axENG))
			{
                SetScpiCommand(m_enableFftSem, "[:SENSe]:" + strMeasNode + ":SEMask:ENABle");
                SetScpiCommandAlias(m_enableFftSem, ":DIAGnostic:" + strMeasNode + ":SEMask:ENABled");
                SetScpiCommand(m_fftSemAcqTime, "[:SENSe]:" + strMeasNode + ":TIME:FFT");
                SetScpiCommandAlias(m_fftSemAcqTime, ":DIAGnostic:" + strMeasNode + ":TIME:FFT");
 
                SetScpiCommand(m_FftSemTrigDelay, "[:SENSe]:" + strMeasNode + ":SEMask:TRIGger:DELay");
                SetScpiCommandAlias(m_FftSemTrigDelay, ":DIAGnostic:" + strMeasNode + ":SEMask:TRIGger:DELay");
                SetScpiCommand(m_FftSemWideSpanNonT80, "[:SENSe]:" + strMeasNode + ":SEMask:WSPan");
                SetScpiCommandAlias(m_FftSemWideSpanNonT80, ":DIAGnostic:" + strMeasNode + ":SEMask:WSPan");
                SetScpiCommand(m_enableFlatness, "[:SENSe]:" + strMeasNode + ":FLATness:ENABle");
                SetScpiCommandAlias(m_enableFlatness, ":DIAGnostic:" + strMeasNode + ":FLATness:ENABled");

                SetScpiCommand(m_upperLimitA, "[:SENSe]:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion1");
                SetScpiCommandAlias(m_upperLimitA, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion1");
                SetScpiCommand(m_upperLimitB, "[:SENSe]:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion2");
                SetScpiCommandAlias(m_upperLimitB, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion2");

                SetScpiCommand(m_lowerLimitA, "[:SENSe]:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion1");
                SetScpiCommandAlias(m_lowerLimitA, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion1");
                SetScpiCommand(m_lowerLimitB, "[:SENSe]:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion2");
                SetScpiCommandAlias(m_lowerLimitB, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion2");

                SetScpiCommand(m_enableFftObw, "[:SENSe]:" + strMeasNode + ":OBWidth:ENABle");
                SetScpiCommand(m_occBwPctPwr, "[:SENSe]:" + strMeasNode + ":OBWidth:PERCent");

            }
            else
            {
                // Without 11axENG, each of these parameters has a single DIAGnostic path and no
                // SENSe form.
                SetScpiCommand(m_enableFftSem, ":DIAGnostic:" + strMeasNode + ":SEMask:ENABled");
                SetScpiCommand(m_fftSemAcqTime, ":DIAGnostic:" + strMeasNode + ":TIME:FFT");
                
                SetScpiCommand(m_FftSemTrigDelay, ":DIAGnostic:" + strMeasNode + ":SEMask:TRIGger:DELay");
                SetScpiCommand(m_FftSemWideSpanNonT80, ":DIAGnostic:" + strMeasNode + ":SEMask:WSPan");
                SetScpiCommand(m_enableFlatness, ":DIAGnostic:" + strMeasNode + ":FLATness:ENABled");
                SetScpiCommand(m_upperLimitA, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion1");
                SetScpiCommand(m_upperLimitB, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:UPPer:SECTion2");

                SetScpiCommand(m_lowerLimitA, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion1");
                SetScpiCommand(m_lowerLimitB, ":DIAGnostic:" + strMeasNode + ":FLATness:LIMit:LOWer:SECTion2");
            }

			// The platform database is read again here; each license flag is unboxed from it, so a
			// missing or non-boolean entry throws.
			Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
			// From HT-SIG is registered only with an 11n, 11ah or 11af license; the "||" stops at
			// the first true flag, so later flags are not read then.
			if ((bool) platformDatabase["WLAN11nLicense"] ||
                (bool) platformDatabase["WLAN11ahLicense"] ||
                (bool) platformDatabase["WLAN11afLicense"])
			{
                SetScpiCommand(m_fromHtSig, "[:SENSe]:" + strMeasNode + ":TIME:RESult:SIG");
			}
            // The filter, equalizer, chip rate and descramble commands below are registered
            // whatever licenses are present.
            SetScpiCommand(m_refFilter, "[:SENSe]:" + strMeasNode + ":FILTer:REFerence:TYPE");
            SetScpiCommand(m_eqFiltAlpha, "[:SENSe]:" + strMeasNode + ":FILTer:ALPHa");
            SetScpiCommand(m_eqFiltAlpha, "[:SENSe]:" + strMeasNode + ":FILTer:BT");
            SetScpiCommand(m_measFilter, "[:SENSe]:" + strMeasNode + ":FILTer:MEASurement:TYPE");
            // The sync training sequence answers both STSequence and SYNCseq.
            SetScpiCommand(m_syncTrainingSeq, "[:SENSe]:" + strMeasNode + ":STSequence");
            SetScpiCommand(m_syncTrainingSeq, "[:SENSe]:" + strMeasNode + ":SYNCseq");


			// support new scpi
			if ((bool) platformDatabase["WLAN11nLicense"]
                || (bool)platformDatabase["WLAN11ahLicense"]
                || (bool)platformDatabase["WLAN11afLicense"]
                || (bool)platformDatabase["WLAN11axLicense"]
                || (bool)platformDatabase["WLAN11acLicense"] )
			{
                SetScpiCommand(m_iqCompensation, "[:SENSe]:" + strMeasNode + ":COMPensate");
			}

            // Chip Rate answers both CRATe and CHPRate.
            SetScpiCommand(m_chipRate, "[:SENSe]:" + strMeasNode + ":CRATe");
            SetScpiCommand(m_chipRate, "[:SENSe]:" + strMeasNode + ":CHPRate");
            SetScpiCommand(m_clockAdjust, "[:SENSe]:" + strMeasNode + ":CADJust");
            SetScpiCommand(m_eqFiltLen, "[:SENSe]:" + strMeasNode + ":EQUalizer:LENGth");
            SetScpiCommand(m_eqFilter, "[:SENSe]:" + strMeasNode + ":EQUalizer[:STATe]");
            SetScpiCommand(m_descrambel, "[:SENSe]:" + strMeasNode + ":DESCramble");
            // The same descramble parameter also answers the PREamble command.
            SetScpiCommand(m_descrambel, "[:SENSe]:" + strMeasNode + ":PREamble");

            // MIMO usage type needs the 11ac license check.
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN11ac))
			{
                SetScpiCommand(m_acMIMOUsageType, "[:SENSe]:" + strMeasNode + ":BFORming:MTYPe");
			}

            SetScpiCommand(m_acTxChans, "[:SENSe]:" + strMeasNode + ":ACCHannel");
            SetScpiCommand(m_acFreqSync, "[:SENSe]:" + strMeasNode + ":FREQuency:SYNC");
            // Burst search goes under SENSe while noise correction stays under DIAGnostic, both
            // for every license.
            SetScpiCommand(m_BurstSearchOnOff, "[:SENSe]:" + strMeasNode + ":BURSt:SEARch[:STATe]");
            SetScpiCommand(m_EvmNoiseCorrection, ":DIAGnostic:" + strMeasNode + ":CORRection:NOISe");
            
            // The multi-carrier filter command is registered only when the 11ax license check
            // passes.
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN11ax))
            {
                SetScpiCommand(m_MultiCarrierFilter, "[:SENSe]:" + strMeasNode + ":MCFilter[:STATe]");
            }
            
            // Ignore Invalid Burst is registered last and for every license.
            SetScpiCommand(m_IgnoreInvalidBurst, "[:SENSe]:" + strMeasNode + ":INValid:BURSt:IGNore");
        }
	}
}
