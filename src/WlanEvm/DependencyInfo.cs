/*
 * Dependency objects that keep a measurement's search length, measurement interval, measurement
 * offset and result-length parameters consistent with each other and with the selected radio
 * standard, plus one that fills the common modulation-format parameter. MeasTimeMaxMinDepInfo
 * works out a sample rate and a symbol duration, and from them sets the limits, unit suffixes and
 * defaults of the length parameters. The other classes then raise or clamp individual values. Each
 * class passes its superior types to its base constructor, fetches its parameters from the shared
 * data dictionary by name in the constructor, and does its work in Adjust and, for some,
 * FirstChange. Several classes reset their parameter to its default when the radio-standard object
 * instigated the change, or when there is no instigator and the resolve type isn't
 * ApplicationOverride.
 */
using System;
using BriroDor.Utils;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Sets no parameter values directly, only limits, defaults and suffixes. It computes the
    /// maximum search length from a sample rate, then derives the max, min, default and unit suffix
    /// of offset, interval, result length and max result length. Its base constructor gets only the
    /// superior types and no data object.
    /// </summary>
    public class MeasTimeMaxMinDepInfo : global::Common.DR.DependencyInfo
    {
        Keysight.SA.Data.ITimeParameter m_searchLength;
        Keysight.SA.Data.IIntParameter m_resultLength, m_resultLengthMax;
        Keysight.SA.Data.IIntParameter m_measInterval, m_measOffset;
        Keysight.SA.Data.IEnumParameter m_radioStd;
        Keysight.SA.Data.IFrequencyParameter m_infoBw;
        /// <summary>
        /// Enters the symbol duration as (1 + value) / spacing in AjustMaxMinValue.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_guardIntervalDouble;
        /// <summary>
        /// The HE spacing replaces the plain spacing only when Utilities.Is11ax reports true for
        /// the radio standard.
        /// </summary>
        Keysight.SA.Data.IFrequencyParameter m_subCarrierSpacing, m_HEsubCarrierSpacing;
        /// <summary>
        /// Types handed to the base constructor as superiors. They correspond to the radio
        /// standard, bandwidth, guard interval and spacing inputs that AjustMaxMinValue reads.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(InfoBWDepInfo),
                                                               typeof(GuardIntervalDepInfo),
                                                               typeof(SubCarrSpacingDepInfo),
                                                               typeof(HESubCarrSpacingDepInfo)};
        /// <summary>
        /// Set once in the constructor, so later changes to the IF path state are not seen by this
        /// object.
        /// </summary>
        bool M40orWBPathAvailable;
        /// <summary>
        /// Built once in the constructor and reused. Each adjustment without the 40 MHz or WB path
        /// overwrites its settings and previews them to learn the sample interval.
        /// </summary>
        private Agilent.SAPhysics.IQPairs.IQPairsRequest m_req;
        /// <summary>
        /// The radio standard is looked up by the literal key WLANRadioStd and the other parameters
        /// by their NameStrings keys. The IQPairs request comes from the physics factory service,
        /// cast to concrete types.
        /// </summary>
        public MeasTimeMaxMinDepInfo(IDataDictionary data) : base(m_superiors)
        {
            m_searchLength = data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.SearchLength);
            m_measInterval = data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasInterval);
            m_resultLength = data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn);
            m_resultLengthMax = data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength);
            m_measOffset = data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasOffset);
            m_radioStd = data.SafeGet<Keysight.SA.Data.IEnumParameter>("WLANRadioStd");
            m_infoBw = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.ResolutionBandwidth);
            m_guardIntervalDouble = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.GuardIntervalDouble);
            m_subCarrierSpacing = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.SubCarrierSpacing);
            m_HEsubCarrierSpacing = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.HESubCarrierSpacing);
            M40orWBPathAvailable = IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(data);
            BriroDor.InstInterfaces.IPhysicsRequestFactories preq = BriroDor.InstInterfaces.
                InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
            Agilent.Physics.PhysicsRequestFactory physicRequestFactory = (Agilent.Physics.PhysicsRequestFactory)preq.SAPhysicsRequestFactory;
            m_req = (Agilent.SAPhysics.IQPairs.IQPairsRequest)physicRequestFactory.ConstructRequest("IQPairs");
        }
        /// <summary>
        /// Runs the base adjustment first, then recomputes all limits from the current inputs.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            AjustMaxMinValue();
        }
        void AjustMaxMinValue()
        {
            double sampleRate;
            // With the path available, the sample rate is 1.25 × the bandwidth value, so 20e6
            // gives 25e6. Otherwise the physics request is asked which sample interval it would
            // use.
            if(M40orWBPathAvailable)
            {
                sampleRate = m_infoBw.Value * 1.25;
            }
            else
            {
                // These settings are written before PreviewSettings so that the previewed interval
                // reflects this bandwidth, a Gaussian filter and decimation 1 in auto mode.
                m_req.IFBW = m_infoBw.Value;
                m_req.FilterShape = MAC.PhysicsEnums.RBWType.Gaussian;
                m_req.VideoDecimation = 1;
                m_req.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Auto;
                Agilent.SAPhysics.SweptBuckets.CompleteEventArgs cd = m_req.PreviewSettings();
                // The reciprocal of the previewed sample interval serves as the rate for the
                // search-length limit below.
                sampleRate = (1 / cd.SampleInterval);
            }
            // The max search length is the time taken by 4000001 samples, truncated down to whole
            // microseconds. For example, at 25e6 the time is 0.16000004; × 1e6 gives 160000.04,
            // which floors to 160000, so the max is 0.16. Flooring keeps the max at or below the
            // exact time.
            m_searchLength.MaxValue = Math.Floor(4000001d / sampleRate * 1e6) / 1e6;
            // Symbol duration is (1 + guard) / spacing. For example, guard 0.25 with spacing
            // 312.5e3 gives 1.25 / 312500 = 4e-6. A zero spacing gives infinity, which drives
            // maxSymbol1 down to its floor of 2.
            double chipsPerSymb = 0;
            if (Utilities.Is11ax(m_radioStd))
            {
                chipsPerSymb = (1 + m_guardIntervalDouble.Value) / m_HEsubCarrierSpacing.Value;
            }
            else
            {
                chipsPerSymb = (1 + m_guardIntervalDouble.Value) / m_subCarrierSpacing.Value;
            }
            // The symbol limit inverts SearchLenDepInfo's minimum, 1.17 × (n + 9) × symbol time.
            // Any count up to maxSymbol1 therefore needs a search length no longer than the max,
            // before rounding.
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                 // Continuing the example: 0.16 / 4e-6 = 40000; / 1.17 = 34188.03; − 9 = 34179.03,
                 // which floors to 34179.
                 int maxSymbol1 = (int)Math.Floor(m_searchLength.MaxValue / chipsPerSymb / 1.17 - 9.0);
                 // Floors the count at 2 so that the max values set below are at least the
                 // result-length minimum of 2.
                 maxSymbol1 = maxSymbol1 > 2 ? maxSymbol1 : 2;
                ((Keysight.SA.Data.INumericParameter)m_measOffset).FormattedValueSuffix = "symbols";
                m_measOffset.DefaultValue = 0;
                // Every symbol limit is capped at 1367, and the offset max is one less than the
                // cap. With 34179 the offset max becomes 1366 and the other maxima 1367.
                m_measOffset.MaxValue = Math.Min(1367, maxSymbol1) - 1;
                ((Keysight.SA.Data.INumericParameter)m_measInterval).FormattedValueSuffix = "symbols";
                m_measInterval.MaxValue = Math.Min(1367, maxSymbol1);
                m_measInterval.DefaultValue = 60;
                ((Keysight.SA.Data.INumericParameter)m_resultLength).FormattedValueSuffix = "symbols";
                m_resultLength.MaxValue = Math.Min(1367, maxSymbol1);
                m_resultLength.MinValue = 2;
                m_resultLength.DefaultValue = 60;
                ((Keysight.SA.Data.INumericParameter)m_resultLengthMax).FormattedValueSuffix = "symbols";
                m_resultLengthMax.MaxValue = Math.Min(1367, maxSymbol1);
                m_resultLengthMax.MinValue = 2;
                m_resultLengthMax.DefaultValue = 60;
            }
            else if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
            {
                // Same inversion as the branch above, this time against 1.17 × (n + 13) × symbol
                // time in SearchLenDepInfo, with a cap of 21848. For Is11ax the symbol time uses
                // the HE spacing.
                int maxSymbol1 = (int)Math.Floor(m_searchLength.MaxValue / chipsPerSymb / 1.17 - 13.0);
                maxSymbol1 = maxSymbol1 > 2 ? maxSymbol1 : 2;
                ((Keysight.SA.Data.INumericParameter)m_measOffset).FormattedValueSuffix = "symbols";
                m_measOffset.DefaultValue = 0;
                // With a short search length that floors maxSymbol1 at 2, the offset max is 1 and
                // the interval and result-length maxima are 2.
                m_measOffset.MaxValue = Math.Min(21848, maxSymbol1) - 1;
                ((Keysight.SA.Data.INumericParameter)m_measInterval).FormattedValueSuffix = "symbols";
                m_measInterval.MaxValue = Math.Min(21848, maxSymbol1);
                m_measInterval.DefaultValue = 60;
                ((Keysight.SA.Data.INumericParameter)m_resultLength).FormattedValueSuffix = "symbols";
                m_resultLength.MaxValue = Math.Min(21848, maxSymbol1);
                m_resultLength.MinValue = 2;
                m_resultLength.DefaultValue = 60;
                ((Keysight.SA.Data.INumericParameter)m_resultLengthMax).FormattedValueSuffix = "symbols";
                m_resultLengthMax.MaxValue = Math.Min(21848, maxSymbol1);
                m_resultLengthMax.MinValue = 2;
                m_resultLengthMax.DefaultValue = 60;
            }
            else
            {
                ((Keysight.SA.Data.INumericParameter)m_measOffset).FormattedValueSuffix = "chips";
                // The remaining standards use fixed chip-based limits that ignore the sample rate
                // and search length computed above.
                m_measOffset.DefaultValue = 22;
                m_measOffset.MaxValue = 96360;
                ((Keysight.SA.Data.INumericParameter)m_measInterval).FormattedValueSuffix = "chips";
                m_measInterval.MaxValue = 96360;
                m_measInterval.DefaultValue = 2794;
                ((Keysight.SA.Data.INumericParameter)m_resultLength).FormattedValueSuffix = "chips";
                m_resultLength.MaxValue = 96360;
                m_resultLength.MinValue = 150;
                m_resultLength.DefaultValue = 2816;
                ((Keysight.SA.Data.INumericParameter)m_resultLengthMax).FormattedValueSuffix = "chips";
                m_resultLengthMax.MaxValue = 96360;
                m_resultLengthMax.MinValue = 150;
                m_resultLengthMax.DefaultValue = 2816;
            }
        }
    }

    /// <summary>
    /// Owns the search-length parameter and only ever raises it. It computes the shortest search
    /// length that holds the effective result length and lifts the value when it is below that
    /// minimum. MeasTimeMaxMinDepInfo is among its superiors.
    /// </summary>
    public class SearchLenDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.ITimeParameter m_searchLength;
        Keysight.SA.Data.IEnumParameter m_radioStd;
        Keysight.SA.Data.IBooleanParameter m_resultLenAuto, m_fromHtSig;
        Keysight.SA.Data.IIntParameter m_resultLength, m_resultLengthMax;
        Keysight.SA.Data.IFrequencyParameter m_chipRate;
        Keysight.SA.Data.IDoubleParameter m_guardIntervalDouble;
        Keysight.SA.Data.IFrequencyParameter m_subCarrierSpacing, m_HEsubCarrierSpacing;
        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(ResultLengthInAutoDepInfo),
                                                               typeof(ResultLengthInDepInfo),
                                                               typeof(MaxResultLengthDepInfo),
                                                               typeof(ChipRateDepInfo),
                                                               typeof(GuardIntervalDepInfo),
                                                               typeof(SubCarrSpacingDepInfo),
                                                               typeof(HESubCarrSpacingDepInfo),
                                                               typeof(FromHtSigDepInfo),
                                                               typeof(MeasTimeMaxMinDepInfo)};

        /// <summary>
        /// The search-length parameter serves both as the data object given to the base and as a
        /// field, fetched again from _data.
        /// </summary>
        public SearchLenDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.SearchLength), data, m_superiors)
        {
            m_searchLength = _data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.SearchLength);
            m_radioStd = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("WLANRadioStd");
            m_resultLenAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ResultLengthInAuto);
            m_resultLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn);
            m_resultLengthMax = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength);
            m_chipRate = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.ChipRate);
            m_guardIntervalDouble = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.GuardIntervalDouble);
            m_subCarrierSpacing = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.SubCarrierSpacing);
            m_HEsubCarrierSpacing = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.HESubCarrierSpacing);
            m_fromHtSig = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.FromHtSig);
        }

        /// <summary>
        /// The first change runs the same lower-bound check as Adjust.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            AjustSearchLengthValue();
        }

        public override void Adjust()
        {
            base.Adjust();
            AjustSearchLengthValue();
        }

        void AjustSearchLengthValue()
        {
            double resultLenSymb;
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                // In auto mode the max result length sizes the window; otherwise the manually set
                // result length does.
                if (m_resultLenAuto.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;

                // For example, result length 60, guard 0.25 and spacing 312.5e3 give 1.17 × 69 ×
                // 4e-6 = 322.92e-6, which SetSearchLength rounds to 323e-6.
                double minValue = 1.17 * (resultLenSymb + 8 + 1) * (1 + m_guardIntervalDouble.Value) / m_subCarrierSpacing.Value;
                SetSearchLength(minValue, 0);
            }
            else if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
            {
                // Here the FromHtSig flag also selects the max result length, just as auto mode
                // does.
                if (m_resultLenAuto.Value || m_fromHtSig.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;

                double minValue = 0;
                if (Utilities.Is11ax(m_radioStd))
                {
                    // Only this standard uses the HE spacing. The 12 + 1 added symbols match the −
                    // 13 used in MeasTimeMaxMinDepInfo for this standard group.
                    minValue = 1.17 * (resultLenSymb + 12 + 1) * (1 + m_guardIntervalDouble.Value) / m_HEsubCarrierSpacing.Value;
                }
                else
                {
                    minValue = 1.17 * (resultLenSymb + 12 + 1) * (1 + m_guardIntervalDouble.Value) / m_subCarrierSpacing.Value;
                }
                SetSearchLength(minValue, 0);
            }
            else
            {
                if (m_resultLenAuto.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;

                // In the chip-based case the minimum is the max result length divided by the chip
                // rate, with 8e-6 added after rounding. For example, 2816 at a rate of 11e6 gives
                // 256e-6, for a total of 264e-6.
                SetSearchLength(m_resultLengthMax.Value / m_chipRate.Value, 8e-6);
            }
        }

        /// <summary>
        /// Rounds the minimum to whole microseconds, then adds extraTime unrounded. The parameter
        /// is only written when its current value is below the result, so a longer existing search
        /// length is kept.
        /// </summary>
        private void SetSearchLength(double minValue, double extraTime)
        {
            // Math.Round rounds exact halves to even by default, so 322.5 becomes 322 while 322.92
            // becomes 323.
            minValue = Math.Round(minValue * 1e6) / 1e6 + extraTime;
            if (m_searchLength.Value < minValue)
                m_searchLength.Value = minValue;
        }
    }

    /// <summary>
    /// Keeps the measurement interval no longer than the effective result length, and resets it to
    /// its default under the rule in Adjust.
    /// </summary>
    public class MeasIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IIntParameter m_measInterval;
        Keysight.SA.Data.IIntParameter m_resultLength;
        /// <summary>
        /// Bound to ResultLengthInAuto: when true, the max result length becomes the effective
        /// length.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_resultSel;
        Keysight.SA.Data.IIntParameter m_resultLengthMax;
        Keysight.SA.Data.IIntParameter m_measOffset;
        Keysight.SA.Data.IBooleanParameter m_fromHtSig;
        Keysight.SA.Data.IEnumParameter m_radioFormat;
        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(MeasTimeMaxMinDepInfo),
                                                               typeof(ResultLengthInDepInfo),
                                                               typeof(ResultLengthInAutoDepInfo),
                                                               typeof(MaxResultLengthDepInfo),
                                                               typeof(FromHtSigDepInfo)};

        public MeasIntervalDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasInterval), data, m_superiors)
        {
            m_measInterval = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasInterval);
            m_resultLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn);
            m_resultSel = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ResultLengthInAuto);
            m_resultLengthMax = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength);
            m_measOffset = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasOffset);
            m_fromHtSig = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.FromHtSig);
            m_radioFormat = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("WLANRadioStd");
        }

        /// <summary>
        /// The first change only clamps and never resets to the default.
        /// </summary>
        public override void FirstChange()
        {
            SetMeasInterval();
        }

        public override void Adjust()
        {
            // && binds tighter than ||. The default is restored when the radio-standard object
            // instigated the change, or when nothing instigated it and the resolve type isn't
            // ApplicationOverride. The clamp that follows can still lower the restored default:
            // default 60 with result length 40 ends at 40.
            if (this.Instigator is WlanModeSetupRadioStdDepInfo || Instigator == null && ResolveType != BriroDor.Types.DependencyResolveType.ApplicationOverride)
                m_measInterval.Value = m_measInterval.DefaultValue;

            SetMeasInterval();
        }

        /// <summary>
        /// Picks the effective result length as SearchLenDepInfo does, with FromHtSig counting only
        /// for the symbol-based standards listed. It then lowers the interval to that length if it
        /// is larger: interval 100 with result length 60 becomes 60, while a shorter interval is
        /// left alone.
        /// </summary>
        private void SetMeasInterval()
        {
            int resultLenSymb = 0;
            if (Utilities.Is11n(m_radioFormat) || Utilities.Is11ac(m_radioFormat) || Utilities.Is11ah(m_radioFormat) || Utilities.Is11af(m_radioFormat) || Utilities.Is11ax(m_radioFormat))
            {
                if (m_resultSel.Value || m_fromHtSig.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;
            }
            else
            {
                if (m_resultSel.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;
            }

            if (m_measInterval.Value > resultLenSymb)
                m_measInterval.Value = resultLenSymb;
        }
    }

    /// <summary>
    /// Keeps offset + interval within the effective result length by lowering the offset.
    /// MeasIntervalDepInfo is among its superiors, and its clamp reads the interval value.
    /// </summary>
    public class MeasOffsetDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IIntParameter m_measOffset;
        Keysight.SA.Data.IIntParameter m_measInterval;
        Keysight.SA.Data.IIntParameter m_resultLength;
        Keysight.SA.Data.IBooleanParameter m_resultSel;
        Keysight.SA.Data.IIntParameter m_resultLengthMax;
        Keysight.SA.Data.IBooleanParameter m_fromHtSig;
        Keysight.SA.Data.IEnumParameter m_radioFormat;
        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(MeasTimeMaxMinDepInfo),
                                                               typeof(MeasIntervalDepInfo),
                                                               typeof(ResultLengthInDepInfo),
                                                               typeof(ResultLengthInAutoDepInfo),
                                                               typeof(MaxResultLengthDepInfo),
                                                                typeof(FromHtSigDepInfo)};

        public MeasOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasOffset), data, m_superiors)
        {
            m_measOffset = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasOffset);
            m_measInterval = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasInterval);
            m_resultLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn);
            m_resultSel = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ResultLengthInAuto);
            m_resultLengthMax = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength);
            m_fromHtSig = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.FromHtSig);
            m_radioFormat = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("WLANRadioStd");
        }

        public override void FirstChange()
        {
            SetMeasOffset();
        }

        public override void Adjust()
        {
            // Same reset rule as MeasIntervalDepInfo, applied to the offset before the clamp.
            if (this.Instigator is WlanModeSetupRadioStdDepInfo || Instigator == null && ResolveType != BriroDor.Types.DependencyResolveType.ApplicationOverride)
                m_measOffset.Value = m_measOffset.DefaultValue;
            SetMeasOffset();
        }

        private void SetMeasOffset()
        {
            int resultLenSymb = 0;
            if (Utilities.Is11n(m_radioFormat) || Utilities.Is11ac(m_radioFormat) || Utilities.Is11ah(m_radioFormat) || Utilities.Is11af(m_radioFormat) || Utilities.Is11ax(m_radioFormat))
            {
                if (m_resultSel.Value || m_fromHtSig.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;
            }
            else
            {
                if (m_resultSel.Value)
                    resultLenSymb = m_resultLengthMax.Value;
                else
                    resultLenSymb = m_resultLength.Value;
            }

            // For example, with result length 60 and interval 50 the offset is capped at 10, so an
            // offset of 25 becomes 10 and an offset of 5 stays.
            if (m_measOffset.Value > resultLenSymb - m_measInterval.Value)
                m_measOffset.Value = resultLenSymb - m_measInterval.Value;
        }

    }

    /// <summary>
    /// Only restores the max result length to its default under the shared reset rule.
    /// MeasTimeMaxMinDepInfo, one of its superiors, sets that parameter's limits and default.
    /// </summary>
    public class MaxResultLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IIntParameter m_maxResultLength;

        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(MeasTimeMaxMinDepInfo)};

        public MaxResultLengthDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength), data, m_superiors)
        {
            m_maxResultLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MaxResultLength);
        }

        public override void Adjust()
        {
            // Same reset condition as MeasIntervalDepInfo. With any other instigator the value is
            // left unchanged.
            if (this.Instigator is WlanModeSetupRadioStdDepInfo || Instigator == null && ResolveType != BriroDor.Types.DependencyResolveType.ApplicationOverride)
                m_maxResultLength.Value = m_maxResultLength.DefaultValue;
        }
    }

    /// <summary>
    /// Restores the manual result length to its default under the shared reset rule. Its limits
    /// come from MeasTimeMaxMinDepInfo.
    /// </summary>
    public class ResultLengthInDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IIntParameter m_resultLengthIn;

        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(MeasTimeMaxMinDepInfo)};
        public ResultLengthInDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn), data, m_superiors)
        {
            m_resultLengthIn = _data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ResultLengthIn);
        }

        public override void Adjust()
        {
            if (this.Instigator is WlanModeSetupRadioStdDepInfo || Instigator == null && ResolveType != BriroDor.Types.DependencyResolveType.ApplicationOverride)
                m_resultLengthIn.Value = m_resultLengthIn.DefaultValue;
        }
    }

    /// <summary>
    /// Registers the auto flag as a dependency object; no superiors are passed and it does no
    /// adjustment of its own.
    /// </summary>
    public class ResultLengthInAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ResultLengthInAutoDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.ResultLengthInAuto), data)
        { }
    }

    /// <summary>
    /// Copies the modulation format of the selected standard into the common ModFormat parameter,
    /// choosing the source parameter by the SCPI name of the radio standard.
    /// </summary>
    public class ModFormatDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The radio standard plus one type for each per-standard modulation-format parameter that
        /// Adjust may read.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo),
                                                               typeof(ModFormat11agDepInfo),
                                                               typeof(ModFormatDsssOfdmDepInfo),
                                                               typeof(ModFormat11bgDepInfo),
                                                               typeof(ModFormat11n20MDepInfo),
                                                               typeof(ModFormat11n40MDepInfo),
                                                               typeof(ModFormat11ac20MDepInfo),
                                                               typeof(ModFormat11ac40MDepInfo),
                                                               typeof(ModFormat11ac80MDepInfo),
                                                               typeof(ModFormat11ac160MDepInfo),
                                                               typeof(ModFormat11acTwo80MDepInfo),
                                                               typeof(ModFormat11ax20MDepInfo),
                                                               typeof(ModFormat11ax40MDepInfo),
                                                               typeof(ModFormat11ax80MDepInfo),
                                                               typeof(ModFormat11ax160MDepInfo),
                                                               typeof(ModFormat11axTwo80MDepInfo),
                                                               typeof(ModFormat11ah1MDepInfo),
                                                               typeof(ModFormat11ah2MDepInfo),
                                                               typeof(ModFormat11ah4MDepInfo),
                                                               typeof(ModFormat11ah8MDepInfo),
                                                               typeof(ModFormat11ah16MDepInfo),
                                                               typeof(ModFormat11p10MDepInfo),
                                                               typeof(ModFormat11p5MDepInfo),
                                                               typeof(ModFormat11af6MDepInfo),
                                                               typeof(ModFormat11af7MDepInfo),
                                                               typeof(ModFormat11af8MDepInfo)
                                                               };
        public ModFormatDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.ModFormat), data, m_superiors)
        {

        }

        public override void Adjust()
        {
            // Parameters are looked up on each Adjust rather than kept in fields.
            Keysight.SA.Data.IEnumParameter wlanRadioStd = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("WLANRadioStd");
            Keysight.SA.Data.IEnumParameter modeFormat = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.ModFormat);
            Keysight.SA.Data.IEnumParameter modFormatBG = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("ModFormatBG");
            if (BriroDor.Utils.EnumUtils.GetScpiName((BriroDor.Types.WLANRadioStandard)wlanRadioStd.Value, null) == "BG")
            {
                // For the b/g standard, the value comes from ModFormatBG. OFDM maps directly, and any
                // other value is shifted by seven in WLANModulationFormat numbering.
                if ((BriroDor.Types.WLAN11bgModFormat)modFormatBG.Value == BriroDor.Types.WLAN11bgModFormat.ModeOFDM)
                    modeFormat.Value = (int)(BriroDor.Types.WLANModulationFormat)modFormatBG.Value;
                else
                    modeFormat.Value = (int)((BriroDor.Types.WLANModulationFormat)modFormatBG.Value + 7);
            }
            else
            {
                // Other standards read the parameter named ModFormat followed by the SCPI name, so
                // a name X reads ModFormatX, and copy its integer value unchanged.
                string radioStr = BriroDor.Utils.EnumUtils.GetScpiName((BriroDor.Types.WLANRadioStandard)wlanRadioStd.Value, null);
                modeFormat.Value = (int)_data.SafeGet<Keysight.SA.Data.IEnumParameter>("ModFormat"+radioStr).Value;
            }
        }
    }

    /// <summary>
    /// Registers the wide-span boolean as a dependency object, with no superiors and no adjustment.
    /// </summary>
    public class FftSemWideSpanNonT80DepInfo : global::Common.DR.DataObjDepInfo
    {
        public FftSemWideSpanNonT80DepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.FftSemWideSpanNonT80), data)
        {
        }
    }
}
