/*
 * Defines dependency-resolver entries that keep WLAN EVM measurement parameters consistent with
 * one another. Each class wraps one parameter from the data dictionary and passes it to the
 * DataObjDepInfo base. Most classes also pass a static superiors array naming the dependency types
 * they follow, then rewrite their parameter's value, enabled state or limits in Adjust from
 * parameters read in the constructor. Most rules are keyed on the WLANRadioStd enum, so a change
 * of radio standard fans out to segment, filter, channel-count and RU-size parameters.
 * SegmentNumberDepInfo and Upper80MDepInfo each list the other as a superior and mirror each
 * other's value, while LimitAxListDepInfo moves values between a list parameter and two parameter
 * arrays.
 */
namespace BriroDor.Measurements.WlanEvm
{
    using BriroDor.Types;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using Agilent.TMFramework.InstrumentIO;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Common;
    using System;

    #region --- Segment Number Dependency ---

    /// <summary>
    /// Keeps the segment number tied to the Upper80MHz flag, enabled only when Utilities.IsTwo80
    /// accepts the radio standard. When the radio-standard entry triggers the change, it also sets
    /// the DirtyMarker flag.
    /// </summary>
    public class SegmentNumberDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_segNumber;
        private IEnumParameter m_radioStd;
        private IBooleanParameter m_upper80M;

        /// <summary>
        /// Fetches the segment number, radio standard and Upper80MHz parameters; the segment number
        /// is looked up twice with the same key, once for the base and once for the field.
        /// </summary>
        public SegmentNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.SegmentNumber), data, m_superiors)
        {
            m_segNumber = data.SafeGet<IEnumParameter>(NameStrings.SegmentNumber);
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_upper80M = data.SafeGet<IBooleanParameter>(NameStrings.Upper80MHz);
        }
        /// <summary>
        /// Static field initializers run before the first instance is built, so the base
        /// constructor call above already sees this array even though it is declared after the
        /// constructor.
        /// </summary>
        static private Type[] m_superiors =
            { typeof(WlanModeSetupRadioStdDepInfo), typeof(PresetDepInfo), typeof(Upper80MDepInfo) };

        public override void Adjust()
        {
            base.Adjust();
            //---- Editting case---
            if (this.Instigator is WlanModeSetupRadioStdDepInfo)
            {
                // Only an adjustment whose instigator is the radio-standard entry sets DirtyMarker
                // to true; other instigators leave it as it was.
                IBooleanParameter dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
                dirtyMarker.Value = true;
            }
            //only 80+80 mode enables(802.11ac, 80MHz)
            if (!Utilities.IsTwo80(m_radioStd))
            {
                // A disabled segment number carries this message, but its value is still rewritten
                // from Upper80MHz afterwards: true gives SEGM2 and false gives SEGM1, whether or
                // not the parameter is enabled.
                m_segNumber.Enabled = false;
                m_segNumber.DisabledErrorMessage = "Segment Number is not available for current Radio Setting";
            }
            else
            {
                m_segNumber.Enabled = true;
            }
            //---setting SEG2 for SeqNumber go with Upper80M on/off---
            m_segNumber.Value = (SegmentType)(m_upper80M.Value ? SegmentType.SEGM2 : SegmentType.SEGM1);
        }
    }
    #endregion
    #region --- EvmNoiseCorrection Dependency ---

    /// <summary>
    /// Registers the EVM noise-correction flag with no superiors array and no Adjust override, so
    /// only base behaviour applies.
    /// </summary>
    public class EvmNoiseCorrectionDepInfo : DataObjDepInfo
    {
        public EvmNoiseCorrectionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.EvmNoiseCorrection), data)
        {
        }
    }
    #endregion

    #region --- SymClkErrCompensate Dependency ---

    public class SymClkErrCompensateDepInfo : DataObjDepInfo
    {
        public SymClkErrCompensateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.SymClkErrCompState), data)
        {
        }
    }
    #endregion

    #region --- TimingTracking Dependency ---

    /// <summary>
    /// Ties timing tracking to the symbol-clock error compensation switch, which is its only
    /// superior.
    /// </summary>
    public class TimingTrackDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_SymClkErrCompState;
        private IBooleanParameter m_TrkTiming;

        public TimingTrackDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.TrkTiming), data, m_superiors)
        {
            m_SymClkErrCompState = data.SafeGet<IBooleanParameter>(NameStrings.SymClkErrCompState);
            m_TrkTiming = data.SafeGet<IBooleanParameter>(NameStrings.TrkTiming);
        }
        static private Type[] m_superiors =
            { typeof(SymClkErrCompensateDepInfo) };

        public override void Adjust()
        {
            base.Adjust();
            // Only the on state propagates: with compensation on, timing tracking is forced on;
            // with it off, TrkTiming keeps whatever value it had.
            if (m_SymClkErrCompState.Value)
            {
                m_TrkTiming.Value = true;
            }
        }
    }
    #endregion

    #region --- OfdmMIMOUseType Dependency ---

    public class OfdmMIMOUseTypeDepInfo : DataObjDepInfo
    {
        public OfdmMIMOUseTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("ofdm11acMIMOUsageType"), data)
        {
        }
    }
    #endregion

    #region --- OFDM-11ac Tx channels Dependency ---

    /// <summary>
    /// Sets the upper limit of the 11ac transmit-channel count from the radio standard; the current
    /// count itself is not touched here.
    /// </summary>
    public class OfdmAcTxChansDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_radioStd;
        private IEnumParameter m_mimoUsageType;
        private IIntParameter m_acTxChan;

        public OfdmAcTxChansDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("ofdm11acTxChans"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoUsageType = data.SafeGet<IEnumParameter>("ofdm11acMIMOUsageType");
            m_acTxChan = data.SafeGet<IIntParameter>("ofdm11acTxChans");
        }
        static private Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo), typeof(OfdmMIMOUseTypeDepInfo) };

        public override void Adjust()
        {
            base.Adjust();
            // Is11n standards cap the count at 4; Is11ac standards other than Uit88MHzMode cap it
            // at 8. Uit88MHzMode and standards matching neither helper leave MaxValue as it was.
            // Is11n is tested first, so a standard accepted by both helpers would get 4.
            if (Utilities.Is11n(m_radioStd))
            {
                m_acTxChan.MaxValue = 4;
            }
            else if (Utilities.Is11ac(m_radioStd))
            {
                if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Uit88MHzMode)
                    m_acTxChan.MaxValue = 8;
            }
        }
    }
    #endregion

    #region --- Actural length of signal captured in meas

    public class ActuralResultLenDepInfo : DataObjDepInfo
    {
        public ActuralResultLenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.ActuralResultLen), data)
        {
        }
    }
    #endregion

    #region --- McFilter Dependency for scpi of McFilter ---

    /// <summary>
    /// Controls only whether the multi-carrier filter switch is enabled. It is disabled when
    /// Is11bg_DSSS, Is11af or IsTwo80 accepts the radio standard, or the standard is UitMode, and
    /// enabled otherwise. The switch's on/off value is never changed.
    /// </summary>
    public class McFilterDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_useMcFilter;
        private IEnumParameter m_radioStd;
        public McFilterDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("UseMultiCarrierFilter"), data, m_superiors)
        {
            // The field is the base's _externalObj cast to IBooleanParameter rather than a second
            // SafeGet lookup.
            m_useMcFilter = (IBooleanParameter)_externalObj;
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        static private Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo), typeof(PresetDepInfo) };
        public override void Adjust()
        {
            base.Adjust();
            if (Utilities.Is11bg_DSSS(m_radioStd) || Utilities.Is11af(m_radioStd) || (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.UitMode
                || Utilities.IsTwo80(m_radioStd))
            {
                m_useMcFilter.Enabled = false;
                m_useMcFilter.DisabledErrorMessage = "Multi-Carrier Filter is not available for current Radio Setting";
            }
            else
            {
                m_useMcFilter.Enabled = true;
            }
        }
    }
    #endregion

    #region --- McFilterPassBw Dependency ---

    /// <summary>
    /// Derives the multi-carrier filter pass bandwidth from a per-standard index and the subcarrier
    /// spacing, rounded up to a multiple of 100,000.
    /// </summary>
    public class McFilterPassBWDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter m_radioStd;
        private readonly IFrequencyParameter m_mcFilterPassBW;
        private readonly IFrequencyParameter m_subCarrierSpacing;
        private readonly IFrequencyParameter m_HESubCarrierSpacing;

        public McFilterPassBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("McFilterPassBW"), data, m_superiors)
        {
            m_mcFilterPassBW = _data.SafeGet<IFrequencyParameter>("McFilterPassBW");
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_subCarrierSpacing = data.SafeGet<IFrequencyParameter>(NameStrings.SubCarrierSpacing);
            m_HESubCarrierSpacing = data.SafeGet<IFrequencyParameter>(NameStrings.HESubCarrierSpacing);
        }
        //---- DR relationships---
        static private Type[] m_superiors =
            { typeof(WlanModeSetupRadioStdDepInfo), typeof(SubCarrSpacingDepInfo) };

        public override void Adjust()
        {
            base.Adjust();
            // Index 26 gives bandwidth 2 * 26 + 1 = 53. Index 0, returned for unlisted standards,
            // gives 1.
            int indexHigh = GetHighestIndex();
            int bandwidth = 2 * indexHigh + 1;
            // The general subcarrier spacing is the default; Is11ax standards replace it with the
            // HE subcarrier spacing.
            double rate = m_subCarrierSpacing.Value;

            if(Utilities.Is11ax(m_radioStd))
            {
                rate = m_HESubCarrierSpacing.Value;
            }

            if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Uit4MHzMode)
            {
                // Uit4MHzMode bypasses the formula with a fixed 2 * 1,000,000 = 2,000,000.
                // GetHighestIndex still has an entry for it, but that entry is not used here.
                m_mcFilterPassBW.Value = 2 * 1000000.0;
            }
            else
            {
                // Example: bandwidth 53 with a spacing of 312,500 gives 16,562,500. Dividing by
                // 100,000 gives 165.625, the ceiling is 166, and the result is 16,600,000.
                // Bandwidth 1 with the same spacing yields 400,000.
                m_mcFilterPassBW.Value = Math.Ceiling(bandwidth * rate / 100000) * 100000;
            }

        }

        /// <summary>
        /// Maps the radio standard to an integer through a chain of tests where the first match
        /// wins. Is11ag_OFDM is tested before any exact enum comparison, and Is11af only after the
        /// Uit modes. Standards matching nothing return 0. Some values are shared: Dot11ac160MHz
        /// and Uit32MHzMode both give 250, and 11n 40 MHz and Is11af both give 58.
        /// </summary>
        private int GetHighestIndex()
        {
            int index = 0;

            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                index = 26;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11n20MHzGF ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11n20MHzMix)//20M
            {
                index = 28;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11n40MHzGF ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11n40MHzMix)//40M
            {
                index = 58;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ac80MHzVHT ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit88MHzMode)//80M
            {
                index = 122;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ac160MHz)//160M
            {
                index = 250;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit2MHzMode)
            {
                index = 13;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit4MHzMode)
            {
                index = 29;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit8MHzMode)
            {
                index = 61;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit16MHzMode)
            {
                index = 125;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Uit32MHzMode)
            {
                index = 250;
            }
            else if (Utilities.Is11af(m_radioStd))
            {
                index = 58;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ax26ToneRu)
            {
                index = 122;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ax52ToneRu)
            {
                index = 244;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ax106ToneRu || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.AXTwo80)
            {
                index = 500;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dot11ax242ToneRu)
            {
                index = 1012;
            }
            return index;
        }
    }
    #endregion
    #region --- McFilterTransBW Dependency ---

    /// <summary>
    /// Picks the filter transition bandwidth from a fixed table keyed on the radio standard. Every
    /// standard not named in the switch, such as the Dot11n, Dot11ac and Dot11ax values, falls to
    /// the default.
    /// </summary>
    public class McFilterTransBWDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter m_radioStd;
        private readonly IFrequencyParameter m_mcFilterTransBW;

        public McFilterTransBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("McFilterTrasBW"), data, m_superiors)
        {
            m_mcFilterTransBW = _data.SafeGet<IFrequencyParameter>("McFilterTrasBW");
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        static private Type[] m_superiors =
            { typeof(WlanModeSetupRadioStdDepInfo)};

        public override void Adjust()
        {
            base.Adjust();
            switch ((WLANRadioStandard)m_radioStd.Value)
            {
                case WLANRadioStandard.Uit2MHzMode:
                    // Each case is a whole number times 1000, for example 200 * 1000 = 200,000.
                    // The (double) cast makes the product a double before assignment.
                    m_mcFilterTransBW.Value = (double)200 * 1000;
                    break;
                case WLANRadioStandard.Uit4MHzMode:
                    m_mcFilterTransBW.Value = (double)400 * 1000;
                    break;
                case WLANRadioStandard.Uit8MHzMode:
                    m_mcFilterTransBW.Value = (double)800 * 1000;
                    break;
                case WLANRadioStandard.Uit16MHzMode:
                    m_mcFilterTransBW.Value = (double)1600 * 1000;
                    break;
                case WLANRadioStandard.Uit32MHzMode:
                    m_mcFilterTransBW.Value = (double)3200 * 1000;
                    break;
                case WLANRadioStandard.Dot11afBw1MHz:
                    m_mcFilterTransBW.Value = (double)1000 * 1000;
                    break;
                case WLANRadioStandard.Dot11afBw2MHz:
                    m_mcFilterTransBW.Value = (double)2000 * 1000;
                    break;
                default:
                    // Default is 4000 * 1000 = 4,000,000.
                    m_mcFilterTransBW.Value = (double)4000 * 1000;
                    break;
            }
        }
    }
    #endregion
    #region --- MaxTotalRuSize Dependency ---

    /// <summary>
    /// Refreshes the maximum total RU size from Utilities.GetMaxRuSize on every adjustment,
    /// whatever the instigator.
    /// </summary>
    public class MaxTotalRuSizeDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter m_radioStd;
        private readonly IIntParameter m_maxTotalRuSize;

        public MaxTotalRuSizeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IntParameter>("MaxTotalRuSize"), data, m_superiors)
        {
            // Looked up as the concrete IntParameter type and stored through the IIntParameter
            // interface.
            m_maxTotalRuSize = _data.SafeGet<IntParameter>("MaxTotalRuSize");
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        static private Type[] m_superiors =
            { typeof(WlanModeSetupRadioStdDepInfo)};

        public override void Adjust()
        {
            base.Adjust();
            m_maxTotalRuSize.Value = Utilities.GetMaxRuSize((WLANRadioStandard)m_radioStd.Value);
        }
    }
    #endregion
    #region --- HELTFSIZE Dependency ---

    /// <summary>
    /// Keeps the common HE-LTF size, and its five per-bandwidth copies, in step with whichever 11ax
    /// guard interval was just edited.
    /// </summary>
    public class HeLtfSizeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _guardIntvl11ax20M;
        private IEnumParameter _guardIntvl11ax40M;
        private IEnumParameter _guardIntvl11ax80M;
        private IEnumParameter _guardIntvl11ax160M;
        private IEnumParameter _guardIntvl11axTwo80M;
        private IEnumParameter _heLTFSize;
        private IEnumParameter _heLTFSize11ax20M;
        private IEnumParameter _heLTFSize11ax40M;
        private IEnumParameter _heLTFSize11ax80M;
        private IEnumParameter _heLTFSize11ax160M;
        private IEnumParameter _heLTFSize11axTwo80M;

        public HeLtfSizeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.HELTFSize), data, m_superiors)
        {
            // Each entry is fetched through DDUtil.NullCheck and cast to IEnumParameter. The keys
            // pair one guard interval and one HE-LTF size for each of 20, 40, 80, 160 and two-80.
            _guardIntvl11ax20M = (IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX20");
            _guardIntvl11ax40M = (IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX40");
            _guardIntvl11ax80M = (IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX80");
            _guardIntvl11ax160M = (IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX160");
            _guardIntvl11axTwo80M = (IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAXT80");
            _heLTFSize = (IEnumParameter)DDUtil.NullCheck(data, NameStrings.HELTFSize);
            _heLTFSize11ax20M = (IEnumParameter)DDUtil.NullCheck(data, "HeLtfSizeAX20");
            _heLTFSize11ax40M = (IEnumParameter)DDUtil.NullCheck(data, "HeLtfSizeAX40");
            _heLTFSize11ax80M = (IEnumParameter)DDUtil.NullCheck(data, "HeLtfSizeAX80");
            _heLTFSize11ax160M = (IEnumParameter)DDUtil.NullCheck(data, "HeLtfSizeAX160");
            _heLTFSize11axTwo80M = (IEnumParameter)DDUtil.NullCheck(data, "HeLtfSizeAXT80");
        }

        static private Type[] m_superiors =
            {
                typeof(GuardIntvl11ax20MDepInfo),
                typeof(GuardIntvl11ax40MDepInfo),
                typeof(GuardIntvl11ax80MDepInfo),
                typeof(GuardIntvl11ax160MDepInfo),
                typeof(GuardIntvl11axTwo80MDepInfo)
            };

        /// <summary>
        /// On the first change, the common HE-LTF size is copied into all five per-bandwidth HE-LTF
        /// parameters, so they start equal.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            _heLTFSize11ax20M.Value = _heLTFSize.Value;
            _heLTFSize11ax40M.Value = _heLTFSize.Value;
            _heLTFSize11ax80M.Value = _heLTFSize.Value;
            _heLTFSize11ax160M.Value = _heLTFSize.Value;
            _heLTFSize11axTwo80M.Value = _heLTFSize.Value;
        }

        public override void Adjust()
        {
            base.Adjust();
            //--Editting case
            if (_dependencyResolver.Instigator != null)
            {
                // Runs only when the resolver reports an instigator, whose type picks the guard
                // interval to read. Any instigator that is not one of the first four types falls
                // to the two-80 guard interval, not just the two-80 entry.
                IEnumParameter instigatorInfo;

                if (_dependencyResolver.Instigator is GuardIntvl11ax20MDepInfo)
                {
                    instigatorInfo = _guardIntvl11ax20M;
                }
                else if (_dependencyResolver.Instigator is GuardIntvl11ax40MDepInfo)
                {
                    instigatorInfo = _guardIntvl11ax40M;
                }
                else if (_dependencyResolver.Instigator is GuardIntvl11ax80MDepInfo)
                {
                    instigatorInfo = _guardIntvl11ax80M;
                }
                else if (_dependencyResolver.Instigator is GuardIntvl11ax160MDepInfo)
                {
                    instigatorInfo = _guardIntvl11ax160M;
                }
                else
                {
                    instigatorInfo = _guardIntvl11axTwo80M;
                }

                // SgiLengthDot4us sets the common size to 1.6x and StandardGiLength0Dot8us sets it
                // to 2x. Any other guard-interval value leaves the HE-LTF size unchanged, and the
                // per-bandwidth copies are not updated here.
                if ((WLANGuardInterval)instigatorInfo.Value == WLANGuardInterval.SgiLengthDot4us)
                {
                    _heLTFSize.Value = WlanHeLtfSize.HeLtfSize1Dot6xSize;
                }
                else if ((WLANGuardInterval)instigatorInfo.Value == WLANGuardInterval.StandardGiLength0Dot8us)
                {
                    _heLTFSize.Value = WlanHeLtfSize.HeLtfSize2xSize;
                }
            }
        }
    }
    #endregion
    #region --- SIG_B dependency---
    public class SigbSymbolNumDepInfo : DataObjDepInfo
    {
        public SigbSymbolNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SIG-B Symbols"), data)
        {
        }
    }
    #endregion
    #region --- Upper80MHz dependency---
    /// <summary>
    /// Mirrors the segment number into the Upper80MHz flag and enables the flag only for AXTwo80.
    /// </summary>
    public class Upper80MDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter m_upper80M;
        private readonly IEnumParameter m_segmentNumber;
        private IEnumParameter m_radioStd;

        public Upper80MDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.Upper80MHz), data, m_superiors)
        {
            m_upper80M = _data.SafeGet<IBooleanParameter>(NameStrings.Upper80MHz);
            m_segmentNumber = _data.SafeGet<IEnumParameter>(NameStrings.SegmentNumber);
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        //---- DR relationships---
        static private Type[] m_superiors =
            { typeof(WlanModeSetupRadioStdDepInfo), typeof(SegmentNumberDepInfo) };

        public override void Adjust()
        {
            base.Adjust();
            //setting Upper80M value
            m_upper80M.Value = ((SegmentType)m_segmentNumber.Value == SegmentType.SEGM2);
            // The flag was just set true exactly when the segment is SEGM2. SegmentNumberDepInfo
            // does the reverse, so the two agree whichever one changed. Outside AXTwo80 the flag
            // is disabled, but its value still follows the segment.
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.AXTwo80)
            {
                m_upper80M.Enabled = false;
                m_upper80M.DisabledErrorMessage = "Upper80M is not available for current Radio Setting";
            }
            else
            {
                m_upper80M.Enabled = true;
            }
        }
    }
    #endregion
    #region --- BurstSearchOnOff Dependency ---

    public class BurstSearchOnOffDepInfo : DataObjDepInfo
    {
        public BurstSearchOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.BurstSearch), data)
        {
        }
    }
    #endregion
    #region --- LimitAxArray Dependency ---

    /// <summary>
    /// Splits a flat list of limit values into a 12-entry array and a 4-entry Dcm array, and joins
    /// them back into one list.
    /// </summary>
    public class LimitAxListDepInfo : DataObjDepInfo
    {
        private IListParameter m_limitAxList;
        private IRelativeAmplitudeParameterArray m_limitAxArray;
        private IRelativeAmplitudeParameterArray m_limitAxDcmArray;

        public LimitAxListDepInfo(IListParameter limitAxList, IRelativeAmplitudeParameterArray limitAxArray,
            IRelativeAmplitudeParameterArray limtAxDcmArray, string[] superiorNames, string name)
            : base(limitAxList, superiorNames, name)
        {
            m_limitAxList = limitAxList;
            m_limitAxArray = limitAxArray;
            m_limitAxDcmArray = limtAxDcmArray;
        }

        /// <summary>
        /// Copies up to 12 values into the first array and the next up to 4 into the Dcm array.
        /// Values past index 15 are ignored, and slots with no list value keep their old value.
        /// Example: a 14-value list fills array[0..11], then Dcm[0..1] from list[12..13]. A
        /// 10-value list fills array[0..9] and leaves Dcm untouched.
        /// </summary>
        public override void FirstChange()
        {
            ListValue valueList = m_limitAxList.Value;
            int len = Math.Min(12, valueList.Length);
            for (int i = 0; i < len; i++)
            {
                m_limitAxArray[i].Value = (double)valueList[i];
            }
            int lenDcm = valueList.Length - len;
            // Min with 4 caps the Dcm copy at four entries; a list of 12 or fewer values gives 0.
            int lenDcmTemp = lenDcm > 0 ? Math.Min(4, lenDcm) : 0;
            for (int i = 0; i < lenDcmTemp; i++)
            {
                m_limitAxDcmArray[i].Value = (double)valueList[i+12];
            }
        }

        /// <summary>
        /// Rebuilds the list from all 12 + 4 array entries, so after Adjust the list holds 16
        /// values whatever its length before. Both arrays must have at least that many elements.
        /// </summary>
        public override void Adjust()
        {
            double[] limitAxValues = new double[16];
            for (int i = 0; i < 12; i++)
            {
                limitAxValues[i] = m_limitAxArray[i].Value;
            }
            for (int i = 0; i < 4; i++)
            {
                limitAxValues[i + 12] = m_limitAxDcmArray[i].Value;
            }
            m_limitAxList.Value = new ListValue(limitAxValues);
        }
    }
    /// <summary>
    /// Parameter-array entry built from a dictionary key and a name, passing null as the base's
    /// third argument.
    /// </summary>
    public class LimitAxArrayDepInfo : ParameterArrayDepInfo
    {
        public LimitAxArrayDepInfo(IDataDictionary data, string dataKeyName, string name)
            : base(data, dataKeyName, null, name)
        {
        }
    }
    #endregion

}
