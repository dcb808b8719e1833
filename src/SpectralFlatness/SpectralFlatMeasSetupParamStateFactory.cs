/*
 * Builds the setup parameters of the spectral flatness measurement and binds them to SCPI
 * commands. The constructor first runs InitializeComponent, which creates each parameter with its
 * key, default, range and display format, reading the platform database and the active IF database
 * from the data dictionary. ConfigureComponent then registers the SCPI commands, some only when
 * the platform reports the feature. Two nested providers give the search length its step-key and
 * knob behaviour.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC.SpectralFlatnessBebopHandler;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using Keysight.SA.Data;
using SATypes = BriroDor.Application.CCL.SATypes;

namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]
    public class SpectralFlatMeasSetupParamStateFactory : StateFactoryBase
    {
        private class SearchLengthStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>, Keysight.Ccl.Api.UI.INumericSequenceProvider, Keysight.Ccl.Api.UI.INumericSequenceProvider<double>
        {
            private double resolution;
            public SearchLengthStepProvider()
                : base()
            {
				resolution = 1e-06;
            }
            public double GetNextValue(double curVal, int stepCount)
            {
                // A zero or positive stepCount steps up and a negative one steps down, to the
                // neighbouring value of the CommonPPDSequence.sixPPD sequence at a resolution of
                // 1e-6.
                var stepDirection = (stepCount >= 0) ? StepDirection.StepUp : StepDirection.StepDown;
                return CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.sixPPD, stepDirection, false);
            }
        }
        private class SearchLengthRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private char[] nonzero;
            public SearchLengthRpgProvider()
                : base()
            {
                nonzero = new char[]{'1','2','3','4','5','6','7','8','9'};
            }
            /// <summary>
            /// Knob increment is two decades below the leading nonzero digit, floored at 1e-6, and
            /// the sum is not clamped here. For 0.0007, "0.000700000000" gives digit index 5 and
            /// point index 1, so exp is -4-2=-6 and delta is 1e-6; for 12.5, digit index 0 and
            /// point index 2 give exp 1-2=-1 and delta 0.1.
            /// </summary>
            public double GetNextValue(double curVal, int rawTicks)
            {
				string sCurVal = curVal.ToString("F12");
				int xIndex = sCurVal.IndexOfAny(nonzero);
				int decimalPointIndex = sCurVal.IndexOf(".");
				// Yields the decimal exponent of the leading digit: before the point the
				// difference overcounts by one, after it the negative difference is already the
				// exponent, as 1-5=-4 for 0.0007.
				int exp = (decimalPointIndex > xIndex ? decimalPointIndex - xIndex - 1 : decimalPointIndex - xIndex);
				exp = exp - 2;
				double delta = Math.Pow(10.0,exp);
				delta = Math.Max(delta, 1e-06); // Math en: https://msdn.microsoft.com/en-us/library/system.math(v=vs.110).aspx
				double stepValue = curVal + rawTicks*delta;
				return stepValue;
            }
        }
        private BooleanParameter m_ifGainAuto;
        private BooleanParameter m_ifGainState;
        private TimeFreqParameter m_avgSearchLength;
        /// <summary>
        /// Its default of -3.125 is exactly four of the 0.78125 constant steps.
        /// </summary>
        private DoubleParameter m_SymbolTimingAdjust;
        private EnumParameter<SyncTraininType> m_SyncTrainingSequence;
        private EnumParameter<MirrorSpectrum> m_MirrorSpectrum;
        private DoubleParameter m_GuardIntervalDouble;
        private EnumParameter<BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel> m_GuardIntervalSel;
        private FrequencyParameter m_SubCarrierSpacing;
		private FrequencyParameter m_HeSubCarrierSpacing;
        private RelativeAmplitudeParameter m_UpperLimitA;
        private RelativeAmplitudeParameter m_LowerLimitA;
        private RelativeAmplitudeParameter m_UpperLimitB;
        private RelativeAmplitudeParameter m_LowerLimitB;
        private IntParameter m_SizeFFT;
        private BooleanParameter m_SpectrumAlias;
        private IntParameter m_PhNoiseOpt;
        private BooleanParameter m_phNoiseOptAuto;
        private BooleanParameter _LoDitherState;

        /// <summary>
        /// Order matters: ConfigureComponent passes these fields to SetScpiCommand, so they must
        /// exist first.
        /// </summary>
        public SpectralFlatMeasSetupParamStateFactory(IDataDictionary data) : base("SpectralFlatMeasSetupParamStateFactory")
        {
            InitializeComponent(data);
            ConfigureComponent();
        }
        /// <summary>
        /// Needs "LOMapping" in the platform database and "AuxWBDIFAvailable" in the active IF
        /// database. Spur avoidance raises the Phase Noise Opt maximum from 3 to 5. The AuxWBDIF
        /// flag only picks the message shown for LO dither, which starts disabled either way.
        /// </summary>
        private void InitializeComponent(IDataDictionary data)
        {
            var PDB = data.SafeGet<Hashtable>("PlatformDatabase");
            this.m_avgSearchLength = new TimeFreqParameter();
            this.m_SymbolTimingAdjust = new DoubleParameter();
            this.m_SyncTrainingSequence = new EnumParameter<SyncTraininType>(true, null);
            this.m_MirrorSpectrum = new EnumParameter<MirrorSpectrum>(true, null);
            this.m_UpperLimitA = new RelativeAmplitudeParameter();
            this.m_UpperLimitB = new RelativeAmplitudeParameter();
            this.m_LowerLimitA = new RelativeAmplitudeParameter();
            this.m_LowerLimitB = new RelativeAmplitudeParameter();
            this.m_SizeFFT = new IntParameter();
			this.m_SpectrumAlias = new BooleanParameter();

            this.m_avgSearchLength.CustomerVisible = true;
            this.m_avgSearchLength.DisplayName = "Search Length";
            this.m_avgSearchLength.Key = NameStrings.TimeSearchLength;
            this.m_avgSearchLength.InternalUnit = TimeFrequencyUnit.SECond;
            this.m_avgSearchLength.DefaultValue = 0.0007;
            this.m_avgSearchLength.Value = 0.0007;
            this.m_avgSearchLength.MinValue = 2.8e-05;
            this.m_avgSearchLength.MaxValue = 3200.0;
            this.m_avgSearchLength.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6);//Double precision
            this.m_avgSearchLength.FormatString = "{0:A3}s";
            this.m_avgSearchLength.RpgProvider = new SearchLengthRpgProvider();
            this.m_avgSearchLength.StepProvider = new SearchLengthStepProvider();

            //m_SymbolTimingAdjust
            var m_SymbolTimingAdjustAccuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(5);//Double precision
            m_SymbolTimingAdjust.Accuracy = m_SymbolTimingAdjustAccuracy;
            this.m_SymbolTimingAdjust.CustomerVisible = true;
            this.m_SymbolTimingAdjust.DisplayName = "Symbol Timing Adjust";
            this.m_SymbolTimingAdjust.Key = NameStrings.TimeAdj;
            this.m_SymbolTimingAdjust.DefaultValue = -3.125;
            this.m_SymbolTimingAdjust.Value = this.m_SymbolTimingAdjust.DefaultValue;
            this.m_SymbolTimingAdjust.MaxValue = 0.0;
            this.m_SymbolTimingAdjust.MinValue = -100.0;
            this.m_SymbolTimingAdjust.FormattedValueSuffix = "%";
            m_SymbolTimingAdjust.FormatString = "{0:F5}"; // NT00043387: Fix it to 5 decimal places, "%" suffix
            m_SymbolTimingAdjust.StepProvider = new ConstantStepProvider(0.78125);
            m_SymbolTimingAdjust.RpgProvider = new ConstantStepProvider(0.78125);

            //m_SyncTrainingSequence
            this.m_SyncTrainingSequence.CustomerVisible = true;
            this.m_SyncTrainingSequence.Key = NameStrings.SycnSequence;
            this.m_SyncTrainingSequence.DisplayName = "Sync Training";
            this.m_SyncTrainingSequence.DefaultValue = SyncTraininType.SHORT;
            this.m_SyncTrainingSequence.Value = this.m_SyncTrainingSequence.DefaultValue;

            //m_MirrorSpectrum
            this.m_MirrorSpectrum.CustomerVisible = true;
            this.m_MirrorSpectrum.DisplayName = "Mirror Spectrum";
            this.m_MirrorSpectrum.Key = NameStrings.MirrorSpectrum;
            this.m_MirrorSpectrum.DefaultValue = MirrorSpectrum.NORMal;
            this.m_MirrorSpectrum.Value = this.m_MirrorSpectrum.DefaultValue;

            // m_SizeFFT
            this.m_SizeFFT.CustomerVisible = false;
            this.m_SizeFFT.Key = NameStrings.NFFT;
            this.m_SizeFFT.DisplayName = "FFT Size";
            this.m_SizeFFT.DefaultValue = 64;
            this.m_SizeFFT.Value = this.m_SizeFFT.DefaultValue;
            this.m_SizeFFT.MinValue = 32;
            this.m_SizeFFT.MaxValue = 512;

			//m_GuardIntervalSel
			this.m_GuardIntervalSel = new EnumParameter<BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel>(true, null);
			this.m_GuardIntervalSel.DefaultValue = BurstInfoSel.AUTO;
            this.m_GuardIntervalSel.Key = NameStrings.GuardIntervalSel;
            this.m_GuardIntervalSel.SaveRecallType = SaveRecallKey.ESTATE;

            //m_SpectrumAlias here is because this spectrum(mirror spec) is abondoned in the measui, but nessico
            //related handler still use this!! m_MirrorSpectrum means 'spectrum(mirror spec)' of nessico.
            this.m_SpectrumAlias.CustomerVisible = false;
            this.m_SpectrumAlias.DisplayName = "Spectrum";
            this.m_SpectrumAlias.Key = NameStrings.Spectrum;
            this.m_SpectrumAlias.DefaultValue = false;
            this.m_SpectrumAlias.Value = false;

            //m_GuardIntervalDouble
            m_GuardIntervalDouble = new DoubleParameter();
            m_GuardIntervalDouble.Key = NameStrings.GuardIntervalDouble;
            m_GuardIntervalDouble.DisplayName = "Other";
            m_GuardIntervalDouble.FormatString = "{0:F3}";
            m_GuardIntervalDouble.FormattedValueSuffix = "";
            m_GuardIntervalDouble.MaxValue = 1.0;
            m_GuardIntervalDouble.MinValue = 0.0078125;
            m_GuardIntervalDouble.DefaultValue = 0.25;
            m_GuardIntervalDouble.Value = m_GuardIntervalDouble.DefaultValue;
            m_GuardIntervalDouble.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);//Double precision
            m_GuardIntervalDouble.SaveRecallType = SaveRecallKey.ESTATE;

            //m_SubCarrierSpacing
            this.m_SubCarrierSpacing = new FrequencyParameter();
            this.m_SubCarrierSpacing.Key = NameStrings.SubcarrierSpacing;
            this.m_SubCarrierSpacing.DisplayName = "SubCarrier\nSpacing";
            this.m_SubCarrierSpacing.FormatString = "{0:A9}Hz";
            this.m_SubCarrierSpacing.FormattedValue = "312.5 kHz";
            this.m_SubCarrierSpacing.MaxValue = 1250000.0;
            this.m_SubCarrierSpacing.MinValue = 1.0;
            this.m_SubCarrierSpacing.DefaultValue = 312500.0;
            this.m_SubCarrierSpacing.Value = this.m_SubCarrierSpacing.DefaultValue;
            this.m_SubCarrierSpacing.StepProvider = new SixPPDStepProvider();
            this.m_SubCarrierSpacing.RpgProvider = new ConstantStepProvider(1.0);
            this.m_SubCarrierSpacing.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);//Double precision
            this.m_SubCarrierSpacing.SaveRecallType = SaveRecallKey.UI;

			//m_HeSubCarrierSpacing
		    m_HeSubCarrierSpacing = new FrequencyParameter();
		    m_HeSubCarrierSpacing.Key = NameStrings.HESubCarrierSpacing;
            m_HeSubCarrierSpacing.DisplayName = "HE SubCarrier\nSpacing";
            m_HeSubCarrierSpacing.FormatString = "{0:A9}Hz";
            m_HeSubCarrierSpacing.FormattedValue = "78.125 kHz";
            m_HeSubCarrierSpacing.MaxValue = 1250000.0;
            m_HeSubCarrierSpacing.MinValue = 1.0;
            m_HeSubCarrierSpacing.DefaultValue = 78125.0;
            m_HeSubCarrierSpacing.Value = m_HeSubCarrierSpacing.DefaultValue;
            m_HeSubCarrierSpacing.StepProvider = new SixPPDStepProvider();
            m_HeSubCarrierSpacing.RpgProvider = new ConstantStepProvider(1.0);
            m_HeSubCarrierSpacing.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);//Double precision
            m_HeSubCarrierSpacing.SaveRecallType = SaveRecallKey.UI;
			
            //m_UpperLimitA
            this.m_UpperLimitA.CustomerVisible = true;
            this.m_UpperLimitA.DisplayName = "Upper Limit A";
            this.m_UpperLimitA.Key = NameStrings.UpperLimitA;
            this.m_UpperLimitA.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);//Double precision;
            this.m_UpperLimitA.FormatString = "{0:A4}dB";
            this.m_UpperLimitA.FormattedValue = "0.0dB";
            this.m_UpperLimitA.NanAllowed = false;
            this.m_UpperLimitA.DynamicMax = null;
            this.m_UpperLimitA.DynamicMin = null;
            this.m_UpperLimitA.DefaultValue = 4.0;
            this.m_UpperLimitA.MaxValue = 10.0;
            this.m_UpperLimitA.MinValue = 0.1;
            this.m_UpperLimitA.Value = 4.0;

            //m_upperLimitB
            this.m_UpperLimitB.CustomerVisible = true;
            this.m_UpperLimitB.DisplayName = "Upper Limit B";
            this.m_UpperLimitB.Key = NameStrings.UpperLimitB;
            this.m_UpperLimitB.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);//Double precision;
            this.m_UpperLimitB.FormatString = "{0:A4}dB";
            this.m_UpperLimitB.FormattedValue = "0.0dB";
            this.m_UpperLimitB.NanAllowed = false;
            this.m_UpperLimitB.DynamicMax = null;
            this.m_UpperLimitB.DynamicMin = null;
            this.m_UpperLimitB.DefaultValue = 4.0;
            this.m_UpperLimitB.MaxValue = 10.0;
            this.m_UpperLimitB.MinValue = 0.1;
            this.m_UpperLimitB.Value = 4.0;

            //m_LowerLimitA
            this.m_LowerLimitA.CustomerVisible = true;
            this.m_LowerLimitA.DisplayName = "Lower Limit A";
            this.m_LowerLimitA.Key = NameStrings.LowerLimitA;
            this.m_LowerLimitA.FormatString = "{0:A4}dB";
            this.m_LowerLimitA.FormattedValue = "0.0dB";
            this.m_LowerLimitA.NanAllowed = false;
            this.m_LowerLimitA.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            this.m_LowerLimitA.DynamicMax = null;
            this.m_LowerLimitA.DynamicMin = null;
            this.m_LowerLimitA.DefaultValue = -4.0;
            this.m_LowerLimitA.MaxValue = -0.1;
            this.m_LowerLimitA.MinValue = -10.0;
            this.m_LowerLimitA.Value = -4.0;

            //m_lowerLimitB
            this.m_LowerLimitB.CustomerVisible = true;
            this.m_LowerLimitB.DisplayName = "Lower Limit B";
            this.m_LowerLimitB.Key = NameStrings.LowerLimitB;
            this.m_LowerLimitB.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            this.m_LowerLimitB.FormatString = "{0:A4}dB";
            this.m_LowerLimitB.FormattedValue = "0.0dB";
            this.m_LowerLimitB.NanAllowed = false;
            this.m_LowerLimitB.DynamicMax = null;
            this.m_LowerLimitB.DynamicMin = null;
            this.m_LowerLimitB.DefaultValue = -6.0;
            this.m_LowerLimitB.MaxValue = -0.1;
            this.m_LowerLimitB.MinValue = -10.0;
            this.m_LowerLimitB.Value = -6.0;

            //IFGain here is setup parameter of spectralFlat measurement
            //in measPort, selfCal result is an IF Gain result, it doesn't included
            //in this app.
            this.m_ifGainAuto = new BooleanParameter();
            this.m_ifGainAuto.Key = "IFGainAuto";
            this.m_ifGainAuto.DefaultValue = false;
            this.m_ifGainAuto.DisplayName = "IF Gain Auto";
            this.m_ifGainAuto.Value = false;
            this.m_ifGainAuto.SaveRecallType = SaveRecallKey.UI;

            this.m_ifGainState = new BooleanParameter();
            this.m_ifGainState.Key = "IFGain";
            this.m_ifGainState.DefaultValue = false;
            this.m_ifGainState.DisplayName = "IF Gain State";
            this.m_ifGainState.Value = false;
            this.m_ifGainState.SaveRecallType = SaveRecallKey.UI;

			var loMapping = PDB["LOMapping"] as ILoMapping;
            m_PhNoiseOpt = new IntParameter();
            m_PhNoiseOpt.Key = "Phase Noise Opt";
            m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
	        m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;
            m_phNoiseOptAuto = new BooleanParameter();
            m_phNoiseOptAuto.CustomerVisible = true;
            m_phNoiseOptAuto.DefaultValue = true;
            m_phNoiseOptAuto.DisabledErrorMessage = "";
            m_phNoiseOptAuto.DisplayName = "";
            m_phNoiseOptAuto.FormatProvider = null;
            m_phNoiseOptAuto.FormattedValue = "On";
            m_phNoiseOptAuto.Key = "Phase Noise Opt Auto";
            m_phNoiseOptAuto.SaveRecallType = SaveRecallKey.UI;
			m_phNoiseOptAuto.Value = m_phNoiseOptAuto.DefaultValue;
            m_phNoiseOptAuto.WrapAround = true;

            var activeIfDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            bool auxWBDIFAvailable = (bool)activeIfDB.PDB["AuxWBDIFAvailable"];

            _LoDitherState = new BooleanParameter();
            _LoDitherState.Key = "LoDither";
            _LoDitherState.Value = _LoDitherState.DefaultValue = false;
            _LoDitherState.Enabled = _LoDitherState.DefaultEnableState = false;
            if (auxWBDIFAvailable)
            {   // Option available message. H1G detected.
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_LoDitherOnlyWithH1G;
            }
            else
            {   // Option not available message.
                _LoDitherState.DisabledErrorNumber = SATypes.ScpiStatusNumber.DataSetEnable_H1GNotInstalled;
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_OptH1GRequired;
            }

        }

        private void ConfigureComponent()
        {
		    if(IoUtils.IFGainIsAvailable)//Measurement Port few platforms no this scpi, If call this scpi which is Enumeration parameter, will block
			{
                SetScpiCommand(m_ifGainAuto, "[:SENSe]:FLATness:IF:GAIN:AUTO[:STATe]");
                SetScpiCommand(m_ifGainState, "[:SENSe]:FLATness:IF:GAIN[:STATe]");
			}

            SetScpiCommand(this.m_avgSearchLength, "[:SENSe]:FLATness:SLENgth");
            SetScpiCommandAlias(this.m_avgSearchLength, "[:SENSe]:FLATness:TIME:SEARchlen");
            SetScpiCommand(this.m_SymbolTimingAdjust, "[:SENSe]:FLATness:TADJust");
            SetScpiCommandAlias(this.m_SymbolTimingAdjust, "[:SENSe]:FLATness:TIMadj");
            SetScpiCommand(this.m_SyncTrainingSequence, "[:SENSe]:FLATness:STSequence");
            SetScpiCommandAlias(this.m_SyncTrainingSequence, "[:SENSe]:FLATness:SYNCseq");

            // Without either availability flag both phase noise parameters still exist but get no
            // SCPI binding.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
			{
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:FLATness:FREQuency:SYNThesis[:STATe]");
                SetScpiCommand(m_phNoiseOptAuto, "[:SENSe]:FLATness:FREQuency:SYNThesis:AUTO[:STATe]");
            }
            SetScpiCommand(_LoDitherState, "[:SENSe]:FLATness:LO:DITHer[:STATe]", true, true);
            SetScpiCommand(this.m_MirrorSpectrum, ":CALCulate:FLATness:SPECtrum");
            // The hidden Spectrum parameter gets only an alias command, so this mirror-spectrum
            // path addresses it rather than m_MirrorSpectrum.
            SetScpiCommandAlias(this.m_SpectrumAlias, "[:SENSe]:FLATness:MIRRorspec");
            // SECTion1 maps to the A limits and SECTion2 to the B limits; defaults are +4 dB upper
            // for both and -4 and -6 dB lower.
            SetScpiCommand(this.m_UpperLimitA, ":CALCulate:FLATness:LIMit:UPPer:SECTion1");
            SetScpiCommand(this.m_UpperLimitB, ":CALCulate:FLATness:LIMit:UPPer:SECTion2");
            SetScpiCommand(this.m_LowerLimitA, ":CALCulate:FLATness:LIMit:LOWer:SECTion1");
            SetScpiCommand(this.m_LowerLimitB, ":CALCulate:FLATness:LIMit:LOWer:SECTion2");
        }
    }
}
