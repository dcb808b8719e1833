/*
 * Builds and presets the parameter objects that hold the carrier settings of an adjacent channel
 * power measurement for one measurement mode. The constructor stores the mode and the maximum
 * carrier count, reads the platform database, then runs InitializeComponent and
 * ConfigureComponent, in that order. InitializeComponent creates each parameter array, registers
 * its SCPI commands and sets its display and step behaviour. ConfigureComponent then applies the
 * mode-specific defaults and fills the list parameters from the per-carrier arrays. The
 * two-element arrays keep one value per link (index 0 pairs with the BS arrays and index 1 with
 * the MS arrays), while the per-carrier arrays hold one entry per carrier, up to the maximum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using BriroDor.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <Summary>
    /// Holds all AcprCarrierParamAppState
    /// objects.
    /// </Summary>
    /// <seealso cref="BriroDor.Application.StateFactoryBase" />
    public class AcprCarrierParamStateFactory : StateFactoryBase
    {
        #region Private member data

        /// <summary>
        /// Carrier count per link, two elements, each limited to 1 to the maximum carrier count
        /// given to the constructor; the reference carrier of the same index uses it as its dynamic
        /// maximum.
        /// </summary>
        protected IIntParameterArray m_numberOfCarriers;
        protected IIntParameterArray m_referenceCarrierArray;
        protected IBooleanParameterArray m_referenceCarrierModeArray;
        /// <summary>
        /// Created only when SupportFrequencyOffset is true (SAMS mode) and null otherwise; in that
        /// mode it takes the RCFRequency SCPI command in place of m_referenceCarrierFrequencyArray.
        /// </summary>
        protected IFrequencyParameterArray _referenceCarrierFrequencyUiArray;
        protected IFrequencyParameterArray m_referenceCarrierFrequencyArray;
        protected IBooleanParameterArray m_referenceCarrierFrequencyStateArray;
        protected IAmplitudeParameterArray m_powerReferenceArray;
        protected IBooleanParameterArray m_powerReferenceModeArray;
        protected IDoubleParameterArray m_psdReferenceArray;
        /// <summary>
        /// Single carrier selector, fixed to the range 1..1 here and excluded from save and recall.
        /// </summary>
        protected IIntParameter m_selectedCarrier;
        /// <summary>
        /// List parameters that mirror the per-carrier BS and MS arrays as one list value per link;
        /// their element type and initial contents are set in ConfigureComponent.
        /// </summary>
        protected IListParameterArray m_carrierCouplingListArray;
        protected IBooleanParameterArray m_carrierCouplingArrayBS;
        protected IBooleanParameterArray m_carrierCouplingArrayMS;
        protected IListParameterArray m_carrierPwrPresentListArray;
        protected IEnumParameterArray<YesNoType> m_carrierPwrPresentArrayBS;
        protected IEnumParameterArray<YesNoType> m_carrierPwrPresentArrayMS;
        protected IFrequencyParameterArray m_carrierSpacingArrayBS;
        protected IFrequencyParameterArray m_carrierSpacingArrayMS;
        protected IFrequencyParameterArray m_carrierMeasurementNoiseBwArrayBS;
        protected IFrequencyParameterArray m_carrierMeasurementNoiseBwArrayMS;
        protected IListParameterArray m_carrierMethodListArray;
        protected IEnumParameterArray<CarrierMethod> m_carrierMethodArrayBS;
        protected IEnumParameterArray<CarrierMethod> m_carrierMethodArrayMS;
        protected IListParameterArray m_carrierFilterAlphaListArray;
        protected IDoubleParameterArray m_carrierFilterAlphaArrayBS;
        protected IDoubleParameterArray m_carrierFilterAlphaArrayMS;
        /// <summary>
        /// Per-carrier frequency offsets, default 0 and limited to ±3.5e9, with no SCPI command or
        /// display settings registered here.
        /// </summary>
        protected IFrequencyParameterArray m_carrierFreqOffsetArrayBS;
        protected IFrequencyParameterArray m_carrierFreqOffsetArrayMS;

        // Private:
        private readonly int _maxNumberOfCarriers;

        /// <summary>
        /// Chooses which default tables and configure function apply, and whether the SCPI and
        /// frequency offset parts are created.
        /// </summary>
        private readonly MeasMode _measMode;

        /// <summary>
        /// Platform limits and defaults read by key; each value read from it is unboxed as a
        /// double, so each used entry must hold a boxed double.
        /// </summary>
        private readonly Hashtable _platformDatabase;
        /// <summary>
        /// Mode defaults handed from a ConfigFuncDictionary function to ConfigureDataObjects: the
        /// reference carrier frequency and the carrier method.
        /// </summary>
        private class CarrierConfigureData
        {
            public double Frequency { get; set; }
            public CarrierMethod Method { get; set; }
        }
        /// <summary>
        /// Adds separate filter alpha defaults for the BS and MS per-carrier arrays; only DTMB and
        /// DigitalCATV return this type.
        /// </summary>
        private class CarrierConfigureDataFilter : CarrierConfigureData
        {
            public double FilterAlphaBs { get; set; }
            public double FilterAlphaMs { get; set; }
        }
        /// <summary>
        /// Adds a separate MS noise bandwidth default; returned for the MSR, FDDLTEADV, TDDLTEADV
        /// and NR5G modes.
        /// </summary>
        private class CarrierConfigureDataLte : CarrierConfigureData
        {
            public double NoiseBandwidthUplink { get; set; }
        }
        #endregion

        #region Constructor and Initialization

        private const double DefaultValueForCarrierSpacing_SAMS = 5.0e6;

        private const double DefaultValueForCarrierSpacing_WCDMA = 5.0e6;

        private const double DefaultValueForCarrierSpacing_WiMax = 10.0e6;

        private const double DefaultValueForCarrierSpacing_TDSCDMA = 1.6e+006;

        private const double DefaultValueForCarrierSpacing_CDMA2K = 1.25e6;

        private const double DefaultValueForCarrierSpacing_FDDLTE = 5.0e6;

        private const double DefaultValueForCarrierSpacing_TDDLTE = 5.0e6;

        private const double DefaultValueForCarrierSpacing_DigitalVideo = 8.0e+006;

        private const double DefaultValueForCarrierSpacing_DTMB = 8.0e+006;

        private const double DefaultValueForCarrierSpacing_CMMB = 8.0e+006;

        private const double DefaultValueForCarrierSpacing_ISDBT = 6.0e+006;

        private const double DefaultValueForCarrierSpacing_DigitalCATV = 8.0e+006;

        private const double DefaultValueForCarrierSpacing_ZigBee = 10.0e6;

        private const double DefaultValueForCarrierSpacing_Vma = 10.0e6;
        private const double DefaultValueForCarrierSpacing_NR5G = 5.0e6;

        private const double DefaultValueForCarrierSpacing_CDMA1XEVDO = 1.25e6;

        /// <summary>
        /// Carrier spacing may be set down to zero; its upper limit comes from GetSpanMax.
        /// </summary>
        internal const double MinimumValueForCarrierSpacing = 0;

        private const double DefaultValueForCarrierMeasurementNoiseBw_SAMS = 2.0e6; // 'Shall be adjusted upon mode change'

        private const double DefaultValueForCarrierMeasurementNoiseBw_WCDMA = 3.84e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_WiMax = 10.0e6; // placeholder

        private const double DefaultValueForCarrierMeasurementNoiseBw_TDSCDMA = 1.28e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_CDMA2K = 1.23e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_DL = 4.515e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_UL = 4.5e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_TDDLTE_DL = 4.515e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_TDDLTE_UL = 4.5e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_DigitalVideo = 7.61e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_DTMB = 7.56e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_CMMB = 7.512e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_ISDBT = 5.6e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_DigitalCATV = 8.0e+006;

        private const double DefaultValueForCarrierMeasurementNoiseBw_ZigBee = 10.0e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_Vma = 10.0e6;
        private const double DefaultValueForCarrierMeasurementNoiseBw_NR5G = 4.515e6;

        private const double DefaultValueForCarrierMeasurementNoiseBw_CDMA1XEVDO = 1.23e6;

        internal const double MinimumValueForCarrierMeasurementNoiseBw = 10; // To ensure no zero or negative value for noise bandwidth, just use 10 Hz

        /// <summary>
        /// Default measurement noise bandwidth per mode, used as the BS default and, unless the
        /// mode's configure data is of the LTE type, as the MS default too. MSR, FDDLTEADV,
        /// TDDLTEADV and NR5G all map to the 4.515e6 downlink value.
        /// </summary>
        private static readonly Dictionary<MeasMode, double> DefaultCarrierNoiseBw =
            new Dictionary<MeasMode, double>
            {
                {MeasMode.SAMS, DefaultValueForCarrierMeasurementNoiseBw_SAMS},
                {MeasMode.WCDMA, DefaultValueForCarrierMeasurementNoiseBw_WCDMA},
                {MeasMode.WiMAXOFDMA, DefaultValueForCarrierMeasurementNoiseBw_WiMax},
                {MeasMode.CDMA2K, DefaultValueForCarrierMeasurementNoiseBw_CDMA2K},
                {MeasMode.CDMA1XEVDO, DefaultValueForCarrierMeasurementNoiseBw_CDMA1XEVDO},
                {MeasMode.MSR, DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_DL},
                {MeasMode.FDDLTEADV, DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_DL},
                {MeasMode.TDDLTEADV, DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_DL},
                {MeasMode.DigitalVideo, DefaultValueForCarrierMeasurementNoiseBw_DigitalVideo},
                {MeasMode.DTMB, DefaultValueForCarrierMeasurementNoiseBw_DTMB},
                {MeasMode.CMMB, DefaultValueForCarrierMeasurementNoiseBw_CMMB},
                {MeasMode.ISDBT, DefaultValueForCarrierMeasurementNoiseBw_ISDBT},
                {MeasMode.DigitalCATV, DefaultValueForCarrierMeasurementNoiseBw_DigitalCATV},
                {MeasMode.TDSCDMA, DefaultValueForCarrierMeasurementNoiseBw_TDSCDMA},
                {MeasMode.ZigBee, DefaultValueForCarrierMeasurementNoiseBw_ZigBee},
                {MeasMode.Vma, DefaultValueForCarrierMeasurementNoiseBw_Vma},
                {MeasMode.NR5G, DefaultValueForCarrierMeasurementNoiseBw_NR5G}
            };

        /// <summary>
        /// Default carrier spacing per mode, applied to both the BS and MS spacing arrays.
        /// </summary>
        private static readonly Dictionary<MeasMode, double> DefaultCarrierSpacing =
            new Dictionary<MeasMode, double>
            {
                {MeasMode.SAMS, DefaultValueForCarrierSpacing_SAMS},
                {MeasMode.WCDMA, DefaultValueForCarrierSpacing_WCDMA},
                {MeasMode.WiMAXOFDMA, DefaultValueForCarrierSpacing_WiMax},
                {MeasMode.CDMA2K, DefaultValueForCarrierSpacing_CDMA2K},
                {MeasMode.CDMA1XEVDO, DefaultValueForCarrierSpacing_CDMA1XEVDO},
                {MeasMode.MSR, DefaultValueForCarrierSpacing_FDDLTE},
                {MeasMode.FDDLTEADV, DefaultValueForCarrierSpacing_FDDLTE},
                {MeasMode.TDDLTEADV, DefaultValueForCarrierSpacing_TDDLTE},
                {MeasMode.DigitalVideo, DefaultValueForCarrierSpacing_DigitalVideo},
                {MeasMode.DTMB, DefaultValueForCarrierSpacing_DTMB},
                {MeasMode.CMMB, DefaultValueForCarrierSpacing_CMMB},
                {MeasMode.ISDBT, DefaultValueForCarrierSpacing_ISDBT},
                {MeasMode.DigitalCATV, DefaultValueForCarrierSpacing_DigitalCATV},
                {MeasMode.TDSCDMA, DefaultValueForCarrierSpacing_TDSCDMA},
                {MeasMode.ZigBee, DefaultValueForCarrierSpacing_ZigBee},
                {MeasMode.Vma, DefaultValueForCarrierSpacing_Vma},
                {MeasMode.NR5G, DefaultValueForCarrierSpacing_NR5G}
            };

        /// <summary>
        /// Gets the default carrier noise bw.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>The default noise bandwidth for each given measurement mode.</returns>
        public static double GetDefaultCarrierNoiseBw(MeasMode mode)
        {
            // ContainsKey checks the mode before the indexer, which would throw
            // KeyNotFoundException for a mode missing from the table.
            if (DefaultCarrierNoiseBw.ContainsKey(mode))
            {
                return DefaultCarrierNoiseBw[mode];
            }
            // else
            AssertUtil.DebugAssert(nameof(AcprCarrierParamStateFactory) + @".GetDefaultCarrierNoiseBw",
                false, @" Unknow measurement mode: " + mode);
            // An unlisted mode raises a debug assertion and then falls back to the SAMS value,
            // 2.0e6.
            return DefaultValueForCarrierMeasurementNoiseBw_SAMS;
        }

        /// <summary>
        /// Gets the default carrier spacing.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>The default carrier spacing for each given measurement mode.</returns>
        public static double GetDefaultCarrierSpacing(MeasMode mode)
        {
            // Same lookup pattern as GetDefaultCarrierNoiseBw, run on the spacing table.
            if (DefaultCarrierSpacing.ContainsKey(mode))
            {
                return DefaultCarrierSpacing[mode];
            }
            // else
            AssertUtil.DebugAssert(nameof(AcprCarrierParamStateFactory) + @".GetDefaultCarrierSpacing",
                false, @" Unknow measurement mode: " + mode);
            // An unlisted mode raises a debug assertion and then falls back to the SAMS spacing,
            // 5.0e6.
            return DefaultValueForCarrierSpacing_SAMS;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcprCarrierParamStateFactory"/> class.
        /// </summary>
        /// <param name="data">IDataDictionary object.</param>
        /// <param name="measMode">The meas mode.</param>
        /// <param name="maxNumCarriers">The max num carriers.</param>
        public AcprCarrierParamStateFactory(IDataDictionary data, MeasMode measMode, int maxNumCarriers)
            : base(@"AcprCarrierParamStateFactory")
        {
            // Every per-carrier array is sized from this value, and it is also the upper limit of
            // m_numberOfCarriers.
            _maxNumberOfCarriers = maxNumCarriers;
            _measMode = measMode;

            // The as cast gives null when the entry is missing or is not a Hashtable; the
            // assertion below only reports that case, and the later reads of FreqMax, FreqMin and
            // CFDefault index this table.
            _platformDatabase = data[@"PlatformDatabase"] as Hashtable;
            AssertUtil.DebugAssert(ToString(), _platformDatabase != null,
                "Couldn't get Platform Database");

            // Must come before ConfigureComponent, which reads, presets and links the arrays
            // created here.
            InitializeComponent(data);

            ConfigureComponent();
        }

        private bool SupportFrequencyOffset
        {
            get
            {
                // Only SAMS gets the separate reference carrier frequency UI array.
                return _measMode == MeasMode.SAMS;
            }
        }

        private bool NeedScpi
        {
            get
            {
                // MSR mode skips most SCPI registrations; the power reference and PSD reference
                // commands are registered in every mode.
                return _measMode != MeasMode.MSR;
            }
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        /// <param name="data">IDataDictionary object.</param>
        private void InitializeComponent(IDataDictionary data)
        {
            #region RefCarrMode

            m_referenceCarrierModeArray = new BooleanParameterArray { DefaultValue = true };

            m_referenceCarrierModeArray.Size = 2;
            m_referenceCarrierModeArray.Key = "AcpReferenceCarrierModeArray";
            m_referenceCarrierModeArray.SaveRecallType = SaveRecallTypes.InstrumentState;

            m_referenceCarrierModeArray.Preset();
            if (NeedScpi)
            {
                SetScpiCommand(m_referenceCarrierModeArray, @"[:SENSe]:ACPower:CARRier<2>:RCARrier:AUTO", false);
                SetScpiCommandAlias(m_referenceCarrierModeArray, @"[:SENSe]:MCPower:RCARrier<2>:AUTO", false);
            }

            #endregion RefCarrMode

            #region RefCarrFreq

            if (SupportFrequencyOffset)
            {
                _referenceCarrierFrequencyUiArray = new FrequencyParameterArray
                {
                    Size = 2,
                    Key = @"AcpReferenceCarrierFrequencyUiArray",
                    MaximumValue = (double) _platformDatabase[@"FreqMax"] - 5.0,
                    MinimumValue = (double) _platformDatabase[@"FreqMin"] + 5.0,
                    SaveRecallType = SaveRecallTypes.InstrumentState
                };

                if (NeedScpi)
                {
                    SetScpiCommand(_referenceCarrierFrequencyUiArray,
                        @"[:SENSe]:ACPower:CARRier<2>:RCFRequency", false);
                    SetScpiCommandAlias(_referenceCarrierFrequencyUiArray,
                        @"[:SENSe]:MCPower:RCFRequency<2>", false);
                }

                foreach (IFrequencyParameter param in _referenceCarrierFrequencyUiArray)
                {
                    param.Accuracy = AccuracyFactory.Complex(12, 0);
                    param.AllowReentrantCalls = false;
                    param.DisplayName = @"Ref Car Freq";
                    param.FormatString = @"{0:A11}Hz";
                    param.RpgProvider = new AcpFrequencyRpgProvider(data);
                    param.StepProvider = new AcpCenterFrequencyStepProvider(data);
                }
            }

            m_numberOfCarriers = new IntParameterArray
            {
                DefaultValue = 1,
                Key = @"AcpNumberOfCarriers",
                MaximumValue = _maxNumberOfCarriers,
                MinimumValue = 1,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                Size = 2
            };

            if (NeedScpi)
            {
                SetScpiCommand(m_numberOfCarriers,
                    @"[:SENSe]:ACPower:CARRier<2>:COUNt", false);
                SetScpiCommandAlias(m_numberOfCarriers,
                    @"[:SENSe]:MCPower:CARRier<2>:COUNt", false);
            }
            m_numberOfCarriers.Preset();
            foreach (IIntParameter param in m_numberOfCarriers)
            {
                param.DisplayName = @"Carriers";
                param.FormatString = @"{0:D}";
                param.StepProvider = new LinearSequenceProvider(1);
                param.RpgProvider = new LinearSequenceProvider(1);
            }

            m_referenceCarrierArray = new IntParameterArray
            {
                DefaultValue = 1,
                Key = @"AcpReferenceCarrierArray",
                MaximumValue = 1,
                MinimumValue = 1,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                Size = 2
            };

            m_referenceCarrierArray.Preset();
            if (NeedScpi)
            {
                SetScpiCommand(m_referenceCarrierArray, @"[:SENSe]:ACPower:CARRier<2>:RCARrier", false);
                SetScpiCommandAlias(m_referenceCarrierArray, @"[:SENSe]:MCPower:RCARrier<2>", false);
            }

            int j = 0; // index for m_NumberOfCarriers
            foreach (IIntParameter param in m_referenceCarrierArray)
            {
                param.DisplayName = @"Ref Carrier";
                param.FormatString = @"{0:D}";

                param.RpgProvider = new LinearSequenceProvider(1);

                param.StepProvider = new LinearSequenceProvider(1);

                param.DynamicMax = m_numberOfCarriers[j++];
            }

            m_referenceCarrierFrequencyArray = new FrequencyParameterArray
            {
                DefaultValue = 1e+009,
                Size = 2,
                Key = @"AcpReferenceCarrierFrequencyArray",
                MaximumValue = (double)_platformDatabase[@"FreqMax"] - 5.0,
                MinimumValue = (double)_platformDatabase[@"FreqMin"] + 5.0,
                SaveRecallType = SaveRecallTypes.InstrumentState
            };

            m_referenceCarrierFrequencyArray.Preset();
            if (NeedScpi && !SupportFrequencyOffset)
            {
                SetScpiCommand(m_referenceCarrierFrequencyArray,
                    @"[:SENSe]:ACPower:CARRier<2>:RCFRequency", false);
                SetScpiCommandAlias(m_referenceCarrierFrequencyArray,
                    @"[:SENSe]:MCPower:RCFRequency<2>", false);
            }

            foreach (IFrequencyParameter param in m_referenceCarrierFrequencyArray)
            {
                param.Accuracy = AccuracyFactory.Complex(12, 0);
                param.AllowReentrantCalls = false;
                param.DisplayName = @"Ref Car Freq";
                param.FormatString = @"{0:A11}Hz";
                param.NanAllowed = false;
                param.RpgProvider = new AcpFrequencyRpgProvider(data);
                param.StepProvider = new AcpCenterFrequencyStepProvider(data);
            }

            m_referenceCarrierFrequencyStateArray = new BooleanParameterArray { DefaultValue = true };

            m_referenceCarrierFrequencyStateArray.Size = 2;
            m_referenceCarrierFrequencyStateArray.Key = @"AcpReferenceCarrierFrequencyStateArray";
            m_referenceCarrierFrequencyStateArray.SaveRecallType = SaveRecallTypes.InstrumentState;
            if (NeedScpi)
            {
                SetScpiCommand(m_referenceCarrierFrequencyStateArray,
                    @"[:SENSe]:ACPower:CARRier<2>:RCFRequency:AUTO", false);
                SetScpiCommandAlias(m_referenceCarrierFrequencyStateArray,
                    @"[:SENSe]:MCPower:RCFRequency<2>:AUTO", false);
            }

            #endregion RefCarrFreq

            #region TotalPowerReference

            m_powerReferenceArray = new AmplitudeParameterArray
            {
                DefaultValue = 0,
                MaximumValue = 200,
                MinimumValue = -200,
                Size = 2,
                Key = @"AcpPowerReferenceArray",
                SaveRecallType = SaveRecallTypes.InstrumentState
            };

            m_powerReferenceArray.Preset();
            SetScpiCommand(m_powerReferenceArray, @"[:SENSe]:ACPower:CARRier<2>[:POWer]", false);
            SetScpiCommandAlias(m_powerReferenceArray, @"[:SENSe]:MCPower:CARRier<2>[:POWer]", false);
            foreach (IAmplitudeParameter param in m_powerReferenceArray)
            {
                param.Accuracy = AccuracyFactory.Fixed(2);
                param.DisplayName = @"Total Power Ref";
                param.FormatString = @"{0:A5}dBm";
                param.InternalUnit = AntennaAmplitudeUnit.dBm;
                param.NanAllowed = false;
                param.RpgProvider = new A1RpgProvider(data);
                param.StepProvider = new A1StepProvider(data);
            }

            m_powerReferenceModeArray = new BooleanParameterArray { DefaultValue = true };

            m_powerReferenceModeArray.Size = 2;
            m_powerReferenceModeArray.Key = @"AcpPowerReferenceModeArray";
            m_powerReferenceModeArray.SaveRecallType = SaveRecallTypes.InstrumentState;

            m_powerReferenceModeArray.Preset();
            if (NeedScpi)
            {
                SetScpiCommand(m_powerReferenceModeArray,
                    @"[:SENSe]:ACPower:CARRier<2>:AUTO[:STATe]", false);
                SetScpiCommandAlias(m_powerReferenceModeArray,
                    @"[:SENSe]:MCPower:CARRier<2>:AUTO[:STATe]", false);
            }

            #endregion TotalPowerReference

            #region PSD reference

            m_psdReferenceArray = new DoubleParameterArray
            {
                DefaultValue = 0,
                MaximumValue = 999,
                MinimumValue = -999,
                Size = 2,
                Key = @"AcpPsdReferenceArray",
                SaveRecallType = SaveRecallTypes.InstrumentState
            };

            m_psdReferenceArray.Preset();
            SetScpiCommand(m_psdReferenceArray, @"[:SENSe]:ACPower:CARRier<2>:CPSD", false);
            foreach (IDoubleParameter param in m_psdReferenceArray)
            {
                param.Accuracy = AccuracyFactory.Fixed(2);
                param.DisplayName = @"PSD Ref";
                param.FormatString = @"{0:A5}";
                param.FormattedValueSuffix = @"dBm/Hz";
                param.NanAllowed = false;
                param.RpgProvider = new A1RpgProvider(data);
                param.StepProvider = new A1StepProvider(data);
            }

            #endregion PSD reference

            #region SelectedCarrier

            m_selectedCarrier = new IntParameter
            {
                DefaultValue = 1,
                DisplayName = @"Carrier",
                FormatString = @"{0:D}",
                MaxValue = 1,
                MinValue = 1,
                Value = 1,
                Key = @"AcpSelectedCarrier",
                RpgProvider = new LinearSequenceProvider(1),
                StepProvider = new LinearSequenceProvider(1),
                SaveRecallType = SaveRecallTypes.None
            };

            #endregion SelectedCarrier

            #region Carrier Coupling

            m_carrierCouplingListArray = new ListParameterArray { DefaultValue = null };

            m_carrierCouplingListArray.Key = @"AcpCarrierCouplingListArray";
            m_carrierCouplingListArray.SaveRecallType = SaveRecallTypes.None;
            m_carrierCouplingListArray.Size = 2;
            if (NeedScpi)
            {
                SetScpiCommand(m_carrierCouplingListArray, @"[:SENSe]:ACPower:CARRier<2>:LIST:COUPle", false);
            }

            m_carrierCouplingArrayBS = CreateCarrierCoupling(@"AcpCarrierCouplingArrayBS");
            m_carrierCouplingArrayMS = CreateCarrierCoupling(@"AcpCarrierCouplingArrayMS");

            #endregion Carrier Coupling

            #region CarrierSpacing

            m_carrierSpacingArrayBS = CreateCarrierSpacing(@"AcpCarrierSpacingArray_BS", data, _measMode);
            m_carrierSpacingArrayMS = CreateCarrierSpacing(@"AcpCarrierSpacingArray_MS", data, _measMode);

            #endregion CarrierSpacing

            #region CarrierMeasurementNoiseBandwidth

            m_carrierMeasurementNoiseBwArrayBS = CreateCarrierNoiseBandwidth(@"AcpCarrierMeasurementNoiseBandwidthArray_BS", data);
            m_carrierMeasurementNoiseBwArrayMS = CreateCarrierNoiseBandwidth(@"AcpCarrierMeasurementNoiseBandwidthArray_MS", data);

            #endregion CarrierMeasurementNoiseBandwidth

            m_carrierFilterAlphaArrayBS = CreateCarrierFilterAlpha(@"AcpCarrierFilterAlphaArray_BS");
            m_carrierFilterAlphaArrayMS = CreateCarrierFilterAlpha(@"AcpCarrierFilterAlphaArray_MS");

            #region CarrierPowerPresent

            m_carrierPwrPresentListArray = new ListParameterArray
            {
                CustomerVisible = true,
                DefaultValue = null,
                Key = @"AcpCarrierPowerPresentListArray",
                SaveRecallType = SaveRecallTypes.None,
                Size = 2
            };
            if (NeedScpi)
            {
                SetScpiCommand(m_carrierPwrPresentListArray,
                    @"[:SENSe]:ACPower:CARRier<2>:LIST:PPResent", false);
                SetScpiCommandAlias(m_carrierPwrPresentListArray,
                    @"[:SENSe]:MCPower:CARRier<2>:LIST:PPResent", false);
            }

            m_carrierPwrPresentArrayBS = CreateCarrierPowerPresent(@"AcpCarrierPowerPresentArrayBS");
            m_carrierPwrPresentArrayMS = CreateCarrierPowerPresent(@"AcpCarrierPowerPresentArrayMS");

            #endregion CarrierPowerPresent

            #region CarrierMethod

            m_carrierMethodListArray = new ListParameterArray { DefaultValue = null };

            m_carrierMethodListArray.Key = @"AcpCarrierMethodListArray";
            m_carrierMethodListArray.SaveRecallType = SaveRecallTypes.None;
            m_carrierMethodListArray.Size = 2;
            if (NeedScpi)
            {
                SetScpiCommand(m_carrierMethodListArray,
                @"[:SENSe]:ACPower:CARRier<2>:LIST:METHod", false);
            }

            m_carrierMethodArrayBS = CreateCarrierMethod(@"AcpCarrierMethodArray_BS");
            m_carrierMethodArrayMS = CreateCarrierMethod(@"AcpCarrierMethodArray_MS");

            #endregion CarrierMethod

            #region CarrierFilterAlpha

            m_carrierFilterAlphaListArray = new ListParameterArray { DefaultValue = null };

            m_carrierFilterAlphaListArray.Key = @"AcpCarrierFilterAlphaListArray";
            m_carrierFilterAlphaListArray.SaveRecallType = SaveRecallTypes.None;
            m_carrierFilterAlphaListArray.Size = 2;
            if (NeedScpi)
            {
                SetScpiCommand(m_carrierFilterAlphaListArray,
                    @"[:SENSe]:ACPower:CARRier<2>:LIST:FILTer:ALPHa", false);
            }

            #endregion CarrierFilterAlpha
        }

        /// <summary>
        /// Builds the per-carrier "power present" flags for one link: one entry per carrier, all
        /// preset to No.
        /// </summary>
        private IEnumParameterArray<YesNoType> CreateCarrierPowerPresent(string key)
        {
            var parameterArray = EnumParameterArray<YesNoType>.EasyCreateEnumParameterArray(YesNoType.No, true);
            parameterArray.Key = key;
            parameterArray.SaveRecallType = SaveRecallTypes.InstrumentState;
            // Size is set before Preset so that every one of the _maxNumberOfCarriers elements
            // receives the default.
            parameterArray.Size = _maxNumberOfCarriers;

            parameterArray.DefaultValue = YesNoType.No;
            // Sets every element to the No default just assigned.
            parameterArray.Preset();
            return parameterArray;
        }

        /// <summary>
        /// Builds the per-carrier spacing array for one link, ranging from 0 to the platform
        /// SpanMax, with every element preset to the mode default. For WCDMA that default is 5.0e6
        /// and for CDMA2K it is 1.25e6.
        /// </summary>
        private IFrequencyParameterArray CreateCarrierSpacing(string key, IDataDictionary data, MeasMode mode)
        {
            var parameterArray = new FrequencyParameterArray
            {
                DefaultValue = GetDefaultCarrierSpacing(mode),
                MaximumValue = GetSpanMax(data),
                MinimumValue = MinimumValueForCarrierSpacing,
                Size = _maxNumberOfCarriers,
                Key = key,
                SaveRecallType = SaveRecallTypes.InstrumentState
            };
            // Preset runs after the initializer has set DefaultValue and Size, so every carrier
            // starts at the mode spacing.
            parameterArray.Preset();
            // Each element gets its own RPG and step provider instances.
            foreach (IFrequencyParameter param in parameterArray)
            {
                param.DisplayName = @"Carrier Spacing";
                param.FormatString = @"{0:A8}Hz";
                param.RpgProvider = new AcpFrequencyRpgProvider(data);
                param.StepProvider = new CarrierSpacingStepProvider();
            }

            return parameterArray;
        }

        /// <summary>
        /// Builds the per-carrier method array for one link with RRC as the enum seed. This method
        /// does not preset it; ConfigureDataObjects later sets the mode's method as the default and
        /// presets the array.
        /// </summary>
        private IEnumParameterArray<CarrierMethod> CreateCarrierMethod(string key)
        {
            var parameterArray = EnumParameterArray<CarrierMethod>.EasyCreateEnumParameterArray(CarrierMethod.RRC, true);
            parameterArray.Key = key;
            parameterArray.SaveRecallType = SaveRecallTypes.InstrumentState;
            parameterArray.Size = _maxNumberOfCarriers;

            return parameterArray;
        }

        /// <summary>
        /// Builds the per-carrier coupling flags for one link, all preset to true.
        /// </summary>
        private IBooleanParameterArray CreateCarrierCoupling(string key)
        {
            var parameterArray = new BooleanParameterArray { DefaultValue = true };

            parameterArray.Size = _maxNumberOfCarriers;
            parameterArray.Key = key;
            parameterArray.SaveRecallType = SaveRecallTypes.InstrumentState;

            parameterArray.Preset();
            return parameterArray;
        }
        /// <summary>
        /// Builds the per-carrier filter alpha array for one link, ranging from 0.01 to 1.0 with a
        /// default of 0.22. ConfigureDataObjects replaces that default only for modes whose
        /// configure data carries filter values.
        /// </summary>
        private IDoubleParameterArray CreateCarrierFilterAlpha(string key)
        {
            var parameterArray = new DoubleParameterArray
            {
                DefaultValue = 0.22,
                MaximumValue = 1.0,
                MinimumValue = 0.01,
                Size = _maxNumberOfCarriers,
                Key = key,
                SaveRecallType = SaveRecallTypes.InstrumentState
            };

            parameterArray.Preset();
            foreach (IDoubleParameter param in parameterArray)
            {
                param.Accuracy = AccuracyFactory.Fixed(2);
                // The display name is read through a delegate, so it follows the resource string
                // each time it is shown rather than being copied once.
                param.DisplayNameGetMethod =
                    delegate { return SoftpanelResources.FilterAlpha; };
                param.FormatString = @"{0:F3}";
                // The knob moves in steps of 0.01, which matches the minimum value.
                param.RpgProvider =
                    new LinearSequenceProvider(0.01);
                // The step provider is given the element it serves.
                param.StepProvider =
                    new AcpFilterAlphaStepProvider(param);
            }
            return parameterArray;
        }

        /// <summary>
        /// Builds the per-carrier noise bandwidth array for one link, ranging from 10 to SpanMax.
        /// The 3.84e6 default set here lasts only until ConfigureDataObjects applies the mode
        /// default, so it remains only for a mode missing from ConfigFuncDictionary.
        /// </summary>
        private IFrequencyParameterArray CreateCarrierNoiseBandwidth(string key, IDataDictionary data)
        {
            var parameterArray = new FrequencyParameterArray
            {
                DefaultValue = DefaultValueForCarrierMeasurementNoiseBw_WCDMA,
                MaximumValue = GetSpanMax(data),
                MinimumValue = MinimumValueForCarrierMeasurementNoiseBw,
                Size = _maxNumberOfCarriers,
                Key = key,
                SaveRecallType = SaveRecallTypes.InstrumentState
            };
            // First preset, using the WCDMA value; the mode-specific preset follows later.
            parameterArray.Preset();
            foreach (IFrequencyParameter param in parameterArray)
            {
                param.DisplayName = @"Meas Noise BW";
                param.FormatString = @"{0:A8}Hz";
                param.RpgProvider = new AcpFrequencyRpgProvider(data);
                param.StepProvider = new MeasNoiseBwStepProvider();
            }

            return parameterArray;
        }

        /// <summary>
        /// Configures the component.
        /// </summary>
        private void ConfigureComponent()
        {
            #region Carrier frequency offset

            // The offset arrays are created here rather than in InitializeComponent. Nothing in
            // this class reads them, so their place in the order does not matter to the steps
            // below.
            m_carrierFreqOffsetArrayBS = new FrequencyParameterArray
            {
                Key = @"CarrierFreqOffsetArrayBS",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                Size = _maxNumberOfCarriers,
                DefaultValue = 0.0,
                MaximumValue = 3.5e9,
                MinimumValue = -3.5e9
            };
            m_carrierFreqOffsetArrayBS.Preset();

            m_carrierFreqOffsetArrayMS = new FrequencyParameterArray
            {
                Key = @"CarrierFreqOffsetArrayMS",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                Size = _maxNumberOfCarriers,
                DefaultValue = 0.0,
                MaximumValue = 3.5e9,
                MinimumValue = -3.5e9
            };
            m_carrierFreqOffsetArrayMS.Preset();

            #endregion

            // Each list parameter takes element 0 of the matching per-carrier array as its element
            // type: index 0 uses BS and index 1 uses MS. This must happen before the Set calls
            // below fill the list values.
            m_carrierCouplingListArray[0].ElementType = m_carrierCouplingArrayBS[0];
            m_carrierCouplingListArray[1].ElementType = m_carrierCouplingArrayMS[0];

            m_carrierPwrPresentListArray[0].ElementType = m_carrierPwrPresentArrayBS[0];
            m_carrierPwrPresentListArray[1].ElementType = m_carrierPwrPresentArrayMS[0];

            m_carrierMethodListArray[0].ElementType = m_carrierMethodArrayBS[0];
            m_carrierMethodListArray[1].ElementType = m_carrierMethodArrayMS[0];

            m_carrierFilterAlphaListArray[0].ElementType = m_carrierFilterAlphaArrayBS[0];
            m_carrierFilterAlphaListArray[1].ElementType = m_carrierFilterAlphaArrayMS[0];

            // Runs before the Set calls so that the lists are built from the mode defaults for
            // method and filter alpha, not from the generic ones.
            ConfigureModeSpecific();

            // Each call copies the current per-carrier values into the list parameter of each
            // link. At this point both carrier counts are at their preset value of 1.
            SetCarrierCoupling();
            SetCarrierPwrPresent();
            SetCarrierMethod();
            SetCarrierFilterAlpha();
        }

        /// <summary>
        /// Maps each mode to the function that builds its configure data. Each get builds a new
        /// dictionary, and the bound delegates read instance state only when they are invoked. NR5G
        /// shares the TDD LTE function, and MSR shares the FDD LTE function.
        /// </summary>
        private Dictionary<MeasMode, Func<CarrierConfigureData>> ConfigFuncDictionary
        {
            get
            {
                return
                    new Dictionary<MeasMode, Func<CarrierConfigureData>>
                    {
                        {MeasMode.SAMS, CreateCarrierConfigureDataSams},
                        {MeasMode.WCDMA, CreateCarrierConfigureDataWcdma},
                        {MeasMode.WiMAXOFDMA, CreateCarrierConfigureWiMAXOFDMA},
                        {MeasMode.TDSCDMA, CreateCarrierConfigureDataTdscdma},
                        {MeasMode.CDMA2K, CreateCarrierConfigureDataCdma2k},
                        {MeasMode.CDMA1XEVDO, CreateCarrierConfigureDataCdma1xEvdo},
                        {MeasMode.DigitalVideo, CreateCarrierConfigureDataDigitalVideo},
                        {MeasMode.DTMB, CreateCarrierConfigureDtmb},
                        {MeasMode.ISDBT, CreateCarrierConfigureIsdbt},
                        {MeasMode.CMMB, CreateCarrierConfigureCmmb},
                        {MeasMode.DigitalCATV, CreateCarrierConfigureDigitalCATV},
                        {MeasMode.MSR, CreateCarrierConfigureFddLte},
                        {MeasMode.TDDLTEADV, CreateCarrierConfigureTddLte},
                        {MeasMode.FDDLTEADV, CreateCarrierConfigureFddLte},
                        {MeasMode.ZigBee, CreateCarrierConfigureZigBee},
                        {MeasMode.Vma, CreateCarrierConfigureVma},
                        {MeasMode.NR5G, CreateCarrierConfigureTddLte }
                    };
            }
        }

        /// <summary>
        /// An unlisted mode raises a debug assertion and skips ConfigureDataObjects. Its frequency,
        /// noise bandwidth and method arrays then keep the values from InitializeComponent.
        /// </summary>
        private void ConfigureModeSpecific()
        {
            AssertUtil.DebugAssert(ToString(), ConfigFuncDictionary.ContainsKey(_measMode),
                @" Unknow measurement mode: " + _measMode);

            if (ConfigFuncDictionary.ContainsKey(_measMode))
            {
                // Builds the configure data for the current mode and applies it at once.
                ConfigureDataObjects(ConfigFuncDictionary[_measMode]());
            }
        }

        /// <summary>
        /// Unlike the other modes, SAMS takes its default reference frequency from the platform
        /// database CFDefault entry instead of a fixed value.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureDataSams()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = (double)_platformDatabase[@"CFDefault"],
                    Method = CarrierMethod.IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureDataWcdma()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.RRC
                };
        }

        private CarrierConfigureData CreateCarrierConfigureDataCdma2k()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.IBW // Default for CDMA2K is IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureDataCdma1xEvdo()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.IBW // Default for CDMA1xEVDO is IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureDataTdscdma()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.RRC
                };
        }
        private CarrierConfigureData CreateCarrierConfigureDataDigitalVideo()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 4.74e+008,
                    Method = CarrierMethod.IBW
                };
        }

        /// <summary>
        /// Uses the filter subtype so the BS and MS filter alpha defaults can differ: 0.05 for BS
        /// and 0.22 for MS.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureDtmb()
        {
            return
                new CarrierConfigureDataFilter
                {
                    Frequency = 6.66e+008,
                    Method = CarrierMethod.RRC,
                    FilterAlphaBs = 0.05,
                    FilterAlphaMs = 0.22
                };
        }

        /// <summary>
        /// Frequency is a fixed literal carried over as written.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureIsdbt()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 7.13142857e+008,
                    Method = CarrierMethod.IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureCmmb()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 6.34e+008,
                    Method = CarrierMethod.IBW
                };
        }

        /// <summary>
        /// Filter subtype with equal BS and MS filter alpha defaults of 0.15.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureDigitalCATV()
        {
            return
                new CarrierConfigureDataFilter
                {
                    Frequency = 4.74e+008,
                    Method = CarrierMethod.RRC,
                    FilterAlphaBs = 0.15,
                    FilterAlphaMs = 0.15
                };
        }

        private CarrierConfigureData CreateCarrierConfigureWiMAXOFDMA()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.IBW
                };
        }

        /// <summary>
        /// LTE subtype: BS keeps the 4.515e6 table default while MS gets the 4.5e6 uplink value.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureFddLte()
        {
            return
                new CarrierConfigureDataLte
                {
                    Frequency = 1e+009,
                    NoiseBandwidthUplink = DefaultValueForCarrierMeasurementNoiseBw_FDDLTE_UL,
                    Method = CarrierMethod.IBW
                };
        }

        /// <summary>
        /// Shared by TDDLTEADV and NR5G; both get 4.5e6 for MS and IBW as the method.
        /// </summary>
        private CarrierConfigureData CreateCarrierConfigureTddLte()
        {
            return
                new CarrierConfigureDataLte
                {
                    Frequency = 1e+009,
                    NoiseBandwidthUplink = DefaultValueForCarrierMeasurementNoiseBw_TDDLTE_UL,
                    Method = CarrierMethod.IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureZigBee()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.IBW
                };
        }

        private CarrierConfigureData CreateCarrierConfigureVma()
        {
            return
                new CarrierConfigureData
                {
                    Frequency = 1e+009,
                    Method = CarrierMethod.IBW
                };
        }

        /// <summary>
        /// Applies the mode data by setting a new DefaultValue and then calling Preset on each
        /// affected array. The order matters, because a Preset done before the default changes
        /// would leave the old value in place.
        /// </summary>
        private void ConfigureDataObjects(CarrierConfigureData configData)
        {
            // The UI array exists only in SAMS mode, so the null check covers all other modes.
            if (_referenceCarrierFrequencyUiArray != null)
            {
                _referenceCarrierFrequencyUiArray.DefaultValue = configData.Frequency;
                _referenceCarrierFrequencyUiArray.Preset();
            }

            m_referenceCarrierFrequencyArray.DefaultValue = configData.Frequency;
            m_referenceCarrierFrequencyArray.Preset();

            // Read from the mode table and not from configData, so it gives the same value
            // whichever configure function ran.
            var defaultCarrierNoiseBw = GetDefaultCarrierNoiseBw(_measMode);

            m_carrierMeasurementNoiseBwArrayBS.DefaultValue = defaultCarrierNoiseBw;
            m_carrierMeasurementNoiseBwArrayBS.Preset();

            // The as cast gives null for any non-LTE subtype. Example: for FDDLTEADV, BS gets
            // 4.515e6 and MS gets 4.5e6; for WCDMA, both get 3.84e6.
            var configDataLte = configData as CarrierConfigureDataLte;
            m_carrierMeasurementNoiseBwArrayMS.DefaultValue =
                configDataLte != null ? configDataLte.NoiseBandwidthUplink : defaultCarrierNoiseBw;
            m_carrierMeasurementNoiseBwArrayMS.Preset();

            // BS and MS always share the mode's method, for example IBW for CDMA2K and RRC for
            // WCDMA.
            m_carrierMethodArrayBS.DefaultValue = configData.Method;
            m_carrierMethodArrayBS.Preset();

            m_carrierMethodArrayMS.DefaultValue = configData.Method;
            m_carrierMethodArrayMS.Preset();

            // Only DTMB and DigitalCATV produce filter data; every other mode keeps the 0.22
            // preset from CreateCarrierFilterAlpha.
            var configFilter = configData as CarrierConfigureDataFilter;

            if (configFilter != null)
            {
                m_carrierFilterAlphaArrayBS.DefaultValue = configFilter.FilterAlphaBs;
                m_carrierFilterAlphaArrayMS.DefaultValue = configFilter.FilterAlphaMs;
                m_carrierFilterAlphaArrayBS.Preset();
                m_carrierFilterAlphaArrayMS.Preset();
            }
        }

        /// <summary>
        /// Builds each link's list value from its per-carrier array through GetValues, which is
        /// passed the carrier count at the same index: 0 with the BS array and 1 with the MS array.
        /// The list values therefore depend on the current carrier counts when this runs.
        /// </summary>
        private void ConfigListParameterArray<T>(IListParameterArray listParameterArray, IParameterArray<T> bsArray, IParameterArray<T> msArray)
        {
            listParameterArray[0].Value = new ListValue(GetValues(bsArray, m_numberOfCarriers[0].Value));
            listParameterArray[1].Value = new ListValue(GetValues(msArray, m_numberOfCarriers[1].Value));
        }

        #endregion Constructor and Initialization

        /// <summary>
        /// Copies the coupling flags into their list parameter.
        /// </summary>
        private void SetCarrierCoupling()
        {
            ConfigListParameterArray(m_carrierCouplingListArray, m_carrierCouplingArrayBS, m_carrierCouplingArrayMS);
        }

        /// <summary>
        /// Copies the power-present flags into their list parameter.
        /// </summary>
        private void SetCarrierPwrPresent()
        {
            ConfigListParameterArray(m_carrierPwrPresentListArray, m_carrierPwrPresentArrayBS, m_carrierPwrPresentArrayMS);
        }

        /// <summary>
        /// Copies the carrier methods into their list parameter; ConfigureComponent calls this
        /// after the mode default method is preset.
        /// </summary>
        private void SetCarrierMethod()
        {
            ConfigListParameterArray(m_carrierMethodListArray, m_carrierMethodArrayBS, m_carrierMethodArrayMS);
        }

        /// <summary>
        /// Copies the filter alpha values into their list parameter; ConfigureComponent calls this
        /// after any mode-specific alpha defaults are preset.
        /// </summary>
        private void SetCarrierFilterAlpha()
        {
            ConfigListParameterArray(m_carrierFilterAlphaListArray, m_carrierFilterAlphaArrayBS, m_carrierFilterAlphaArrayMS);
        }

        /// <summary>Returns the number of SpanMax</summary>
        public static double GetSpanMax(IDataDictionary data)
        {
            // The direct cast throws InvalidCastException if the entry is not a Hashtable. The
            // following unboxing requires SpanMax to be a boxed double. This value is the upper
            // limit for carrier spacing and noise bandwidth.
            var pfDbase = (Hashtable)data[@"PlatformDatabase"];
            return (double)pfDbase[@"SpanMax"];
        }
    }
}
