/*
 * Defines the dependency nodes for the spectral flatness measurement's setup parameters, each
 * wrapping one entry of a shared data dictionary. Several nodes wrap a parameter and add nothing:
 * center frequency, preselector adjust, filter type and spectrum. The others derive values from
 * the WLAN radio standard. NFFTDepInfo chooses the FFT size. InfoBWDepInfo sets the information
 * bandwidth as a multiple of the subcarrier spacing and swaps the parameter's step providers by
 * filter type. GuardIntervalDepInfo builds per-standard parameter names to pick a guard interval
 * and selector. Superior arrays chain the nodes, so a radio standard change feeds NFFT, bandwidth
 * and guard interval, and a guard interval change feeds the symbol time adjustment.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness

{
    /// <summary>
    /// Wraps "Center Frequency" with no superiors or overrides; AbortRestartDepInfo lists this type
    /// among its superiors, so center frequency changes lead to a restart.
    /// </summary>
    public class CenterFreqDepInfo:DataObjDepInfo
    {

        public CenterFreqDepInfo(IDataDictionary dd)
            :base(dd.SafeGet<IParameter>("Center Frequency"), dd)
        {           
        }
    }

    /// <summary>
    /// Adds no superiors or overrides, so it keeps only the base behaviour for the "Preselector
    /// Adjust" parameter.
    /// </summary>
    public class PreSelectAdjustDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// PreSelectAdjustDepInfo's Default Construction.
        /// </summary>
        public PreSelectAdjustDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IParameter>("Preselector Adjust"), dd)
        {
        }
    }

    /// <summary>
    /// Sets the FFT size from the radio standard alone, its only superior.
    /// </summary>
    class NFFTDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
        {
            typeof(WlanModeSetupRadioStdDepInfo)
        };

        private IIntParameter m_NFFT;
        private IEnumParameter m_RadioStd;

        /// <summary>
        /// The NFFT parameter is fetched once for the base and again for the field; the radio
        /// standard comes through the base's _data.
        /// </summary>
        public NFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.NFFT), data, m_superiors)
        {
            m_NFFT = data.SafeGet<IIntParameter>(NameStrings.NFFT);
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            // Base work runs first; the switch then always overwrites the FFT size, so any value
            // entered directly is replaced on every adjustment.
            base.Adjust();
            // Examples: Ofdm40MHz gives 512, Ofdm80MHz gives 256, Ofdm11ag gives 128,
            // OfdmQuarterCh gives 32.
            switch ((BriroDor.Types.WLANRadioStandard)(m_RadioStd.Value))
            {
                case BriroDor.Types.WLANRadioStandard.Ofdm40MHz:
                case BriroDor.Types.WLANRadioStandard.Ofdm10MHz:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ah:
                    m_NFFT.Value = 512;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11ba:
                case BriroDor.Types.WLANRadioStandard.Ofdm80MHz:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ay:
                case BriroDor.Types.WLANRadioStandard.Ofdm11aj:
                    m_NFFT.Value = 256;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11g:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ag:
                case BriroDor.Types.WLANRadioStandard.Ofdm111c:
                case BriroDor.Types.WLANRadioStandard.SpatialMapping:
                case BriroDor.Types.WLANRadioStandard.Ofdm80282:
                case BriroDor.Types.WLANRadioStandard.Ofdm80282ac:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ak:
                    m_NFFT.Value = 128;
                    break;
                case BriroDor.Types.WLANRadioStandard.OfdmQuarterCh:
                    m_NFFT.Value = 32;
                    break;
                // Every standard not named above gets 64, including Dsss, OfdmHalfCh and DsssOfdm.
                default:
                    m_NFFT.Value = 64;
                    break;
            }
        }
    }

    /// <summary>
    /// Wraps the filter type parameter; InfoBWDepInfo lists this type as a superior, so filter type
    /// changes reach its step provider switch.
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IParameter>(NameStrings.FilterType), dd)
        {
        }
    }
    /// <summary>
    /// Passes the dither state, the dictionary, false, null, the information bandwidth, the
    /// "IFGain" boolean and the input port to the base. The superiors are information bandwidth, IF
    /// gain state and signal input port.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"),
                   data, false, null,
                   data.SafeGet<IFrequencyParameter>(NameStrings.InfoBw),
                   data.SafeGet<IBooleanParameter>("IFGain"),
                   BriroDor.Utils.IoUtils.InputPort,
                   new Type[]
                        {
                            typeof(InfoBWDepInfo),
                            typeof(IfGainStateDepInfo),
                            typeof(SignalInputPortDepInfo)
                        }
                   )
        {
        }
    }
    /// <summary>
    /// Keeps the information bandwidth in step with the radio standard and subcarrier spacing, and
    /// fits its step, knob and entry quantization to the current filter type.
    /// </summary>
    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The input port and BBIQ input superiors only refresh the maximum and the providers;
        /// Adjust returns before recomputing when either one instigates.
        /// </summary>
        private static Type[] m_superiors =
        {
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(SubCarrSpacingDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo)
        };

        private IEnumParameter m_RadioStd;
        private IFrequencyParameter m_infoBw;
        private IEnumParameter m_BWType;
        private IFrequencyParameter m_subcarrierSpacing;
        /// <summary>
        /// Built once in the constructor from the platform table "RbwSetTenPercent"; used for
        /// Gaussian filters.
        /// </summary>
        Keysight.Ccl.Api.UI.ExplicitSequenceProvider m_GausStepProvider;
        /// <summary>
        /// Built once in the constructor from "RbwFlattopTable"; used for Flattop2 filters.
        /// </summary>
        Keysight.Ccl.Api.UI.ExplicitSequenceProvider m_FlattopStepProvider;
        BriroDor.Utils.ActiveIFDatabase m_ActiveIFDB;
        /// <summary>
        /// Platform table passed to AdjustMaxValue on every Adjust.
        /// </summary>
        System.Collections.Hashtable m_Platform;

        public InfoBWDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IDoubleParameter>(NameStrings.InfoBw), dd, m_superiors)
        {
            m_infoBw = _data.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_BWType = _data.SafeGet<IEnumParameter>(NameStrings.FilterType);
            m_subcarrierSpacing = _data.SafeGet<IFrequencyParameter>(NameStrings.SubcarrierSpacing);
            m_ActiveIFDB = _data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
            // The table entry is cast to double[] and extended through ExtendSequenceForBBIQ with
            // the sixPPD sequence before being wrapped.
            double[] flatTopSequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwFlattopTable"],
                                                                       m_ActiveIFDB,
                                                                       m_ActiveIFDB.PDB,
                                                                       CommonPPDSequence.sixPPD,
                                                                       false);
            // A single provider object serves as step provider, knob provider and entry quantizer.
            m_FlattopStepProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(
            new Keysight.Ccl.Api.UI.ExplicitSequence(flatTopSequence));

            double[] gaussSequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"],
                                                                       m_ActiveIFDB,
                                                                       m_ActiveIFDB.PDB,
                                                                       CommonPPDSequence.sixPPD,
                                                                       false);
            m_GausStepProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(
            new Keysight.Ccl.Api.UI.ExplicitSequence(gaussSequence));
            m_Platform = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Providers are matched to the filter type before any adjustment happens.
            SwitchStepRpgProviderForFiterType();
        }

        public override void Adjust()
        {
            // The maximum is refreshed first, and this runs even when the method returns early
            // below.
            InfoBwUtils.AdjustMaxValue(m_infoBw, m_Platform, true, false);
            // Provider switching also happens before the early return, so an input port change
            // still updates step behaviour.
            SwitchStepRpgProviderForFiterType();
            // Keeps the current bandwidth in three cases: the instigator is an input port node,
            // the instigator is a BBIQ input node, or there is no instigator and the value is no
            // longer at its default.
            if (Instigator is SignalInputPortDepInfo 
                || Instigator is BbiqSignalInputDepInfo
                || (Instigator == null && m_infoBw.Value != m_infoBw.DefaultValue))
            {
                return;
            }
            double infobandwidth;
            // Bandwidth is a multiple of the subcarrier spacing. The multiple equals the FFT size
            // NFFTDepInfo picks for the same standard, except that Dsss is fixed and Ofdm16080 and
            // unlisted standards are left unchanged.
            switch ((BriroDor.Types.WLANRadioStandard)(m_RadioStd.Value))
            {
                case BriroDor.Types.WLANRadioStandard.Dsss:
                    // Dsss ignores subcarrier spacing and always gets a fixed 25 MHz.
                    infobandwidth = 25.0e6;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm10MHz:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ah:
                    infobandwidth = 512 * m_subcarrierSpacing.Value; ;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11ba:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ay:
                case BriroDor.Types.WLANRadioStandard.Ofdm11aj:
                    infobandwidth = 256 * m_subcarrierSpacing.Value; ;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11g:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ag:
                case BriroDor.Types.WLANRadioStandard.Ofdm11ak:
                    infobandwidth = 128 * m_subcarrierSpacing.Value; ;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm40MHz:
                    infobandwidth = 512 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm80MHz:
                    infobandwidth = 256 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm111c:
                    infobandwidth = 128 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.OfdmHalfCh:
                    infobandwidth = 64 * m_subcarrierSpacing.Value;
                    // Floored at 3 MHz: a spacing of 40e3 gives 64 × 40e3 = 2.56e6, which is
                    // raised to 3e6.
                    m_infoBw.Value = (infobandwidth > 3.0e6) ? infobandwidth : 3.0e6;
                    break;
                case BriroDor.Types.WLANRadioStandard.OfdmQuarterCh:
                    infobandwidth = 32 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = (infobandwidth > 3.0e6) ? infobandwidth : 3.0e6;
                    break;
                case BriroDor.Types.WLANRadioStandard.DsssOfdm:
                case BriroDor.Types.WLANRadioStandard.Ofdm11p10:
                case BriroDor.Types.WLANRadioStandard.Ofdm11p5:
                case BriroDor.Types.WLANRadioStandard.DsssOfdmText:
                case BriroDor.Types.WLANRadioStandard.Ofdm11p10Text:
                    infobandwidth = 64 * m_subcarrierSpacing.Value;
                    // Floored at 25 MHz: a spacing of 312.5e3 gives 64 × 312.5e3 = 20e6, which is
                    // raised to 25e6.
                    m_infoBw.Value = (infobandwidth > 25.0e6) ? infobandwidth : 25.0e6;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11af:
                    infobandwidth = 64 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.Ofdm11ah1M:
                    infobandwidth = 64 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                case BriroDor.Types.WLANRadioStandard.SpatialMapping:
                case BriroDor.Types.WLANRadioStandard.Ofdm80282:
                case BriroDor.Types.WLANRadioStandard.Ofdm80282ac:
                    infobandwidth = 128 * m_subcarrierSpacing.Value;
                    m_infoBw.Value = infobandwidth;
                    break;
                // Ofdm16080 and any unlisted standard leave the bandwidth as it stands.
                case BriroDor.Types.WLANRadioStandard.Ofdm16080:
                    break;
                default:
                    break; ;
            }
        }

        /// <summary>
        /// Without an arbitrary sample rate, Gaussian and Flattop2 filters get their table-based
        /// providers; other filter types keep whatever provider is set. With an arbitrary sample
        /// rate, steps follow six points per decade, the knob follows 24 points per decade, and
        /// entry quantization is removed.
        /// </summary>
        void SwitchStepRpgProviderForFiterType()
        {
            double temp = 0.0;
            // The value is saved before any provider change so it can be written back afterwards.
            temp = m_infoBw.Value;
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
            {
                if ((BriroDor.Types.ChannelFilterType)m_BWType.Value == BriroDor.Types.ChannelFilterType.Gaussian)
                {
                    // Providers are reassigned only when the step provider is not already the
                    // Gaussian one.
                    if (!m_infoBw.StepProvider.Equals(m_GausStepProvider))
                    {
                        ((INumericParameter)m_infoBw).StepProvider = m_GausStepProvider;
                        ((INumericParameter)m_infoBw).RpgProvider = m_GausStepProvider;
                        ((INumericParameter)m_infoBw).EntryQuantizer = m_GausStepProvider;
                    }
                }
                else if ((BriroDor.Types.ChannelFilterType)m_BWType.Value == BriroDor.Types.ChannelFilterType.Flattop2)
                {
                    // Same guard for the flat-top provider.
                    if (!m_infoBw.StepProvider.Equals(m_FlattopStepProvider))
                    {
                        ((INumericParameter)m_infoBw).StepProvider = m_FlattopStepProvider;
                        ((INumericParameter)m_infoBw).RpgProvider = m_FlattopStepProvider;
                        ((INumericParameter)m_infoBw).EntryQuantizer = m_FlattopStepProvider;
                    }
                }
                // Writes one unit below the saved value and then the saved value, so the saved
                // value is set again after a different value has been written under the current
                // providers.
                m_infoBw.Value = temp - 1;
                m_infoBw.Value = temp;
            }
            else
            {
                // This branch reassigns nothing when the step provider already equals a six points
                // per decade provider.
                if (!m_infoBw.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {
                    ((INumericParameter)m_infoBw).StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    ((INumericParameter)m_infoBw).RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    ((INumericParameter)m_infoBw).EntryQuantizer = null;
                }
            }
        }

    }
    /// <summary>
    /// Turns the per-standard guard interval choice into a numeric guard interval and a burst
    /// information selector.
    /// </summary>
    public class GuardIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are the radio standard plus the per-standard guard interval and other guard
        /// interval nodes.
        /// </summary>
        private static Type[] m_superiors =
        {
            typeof(WlanModeSetupRadioStdDepInfo),
            typeof(GuardIntvl11agDepInfo),
            typeof(GuardIntvlDsssOfdmDepInfo),
            typeof(GuardIntvl11n20MDepInfo),
            typeof(GuardIntvl11n40MDepInfo),
            typeof(GuardIntvl11ac20MDepInfo),
            typeof(GuardIntvl11ac40MDepInfo),
            typeof(GuardIntvl11ac80MDepInfo),
            typeof(GuardIntvl11ac160MDepInfo),
            typeof(GuardIntvl11ax20MDepInfo),
            typeof(GuardIntvl11ax40MDepInfo),
            typeof(GuardIntvl11ax80MDepInfo),
            typeof(GuardIntvl11ax160MDepInfo),
            typeof(GuardIntvl11ah1MDepInfo),
            typeof(GuardIntvl11ah2MDepInfo),
            typeof(GuardIntvl11ah4MDepInfo),
            typeof(GuardIntvl11ah8MDepInfo),
            typeof(GuardIntvl11ah16MDepInfo),
            typeof(GuardIntvl11p10MDepInfo),
            typeof(GuardIntvl11p5MDepInfo),
            typeof(GuardIntvl11af6MDepInfo),
            typeof(GuardIntvl11af7MDepInfo),
            typeof(GuardIntvl11af8MDepInfo),
            typeof(OtherGuardIntvl11agDepInfo),
            typeof(OtherGuardIntvlDsssOfdmDepInfo),
            typeof(OtherGuardIntvl11n20MDepInfo),
            typeof(OtherGuardIntvl11n40MDepInfo),
            typeof(OtherGuardIntvl11ac20MDepInfo),
            typeof(OtherGuardIntvl11ac40MDepInfo),
            typeof(OtherGuardIntvl11ac80MDepInfo),
            typeof(OtherGuardIntvl11ac160MDepInfo),
            typeof(OtherGuardIntvl11ax20MDepInfo),
            typeof(OtherGuardIntvl11ax40MDepInfo),
            typeof(OtherGuardIntvl11ax80MDepInfo),
            typeof(OtherGuardIntvl11ax160MDepInfo),
            typeof(OtherGuardIntvl11ah1MDepInfo),
            typeof(OtherGuardIntvl11ah2MDepInfo),
            typeof(OtherGuardIntvl11ah4MDepInfo),
            typeof(OtherGuardIntvl11ah8MDepInfo),
            typeof(OtherGuardIntvl11ah16MDepInfo),
            typeof(OtherGuardIntvl11p10MDepInfo),
            typeof(OtherGuardIntvl11p5MDepInfo),
            typeof(OtherGuardIntvl11af6MDepInfo),
            typeof(OtherGuardIntvl11af7MDepInfo),
            typeof(OtherGuardIntvl11af8MDepInfo)
        };

        private IEnumParameter m_RadioStd;

        /// <summary>
        /// Numeric guard interval that SymbolTimeAdjustDepInfo uses as its lower bound.
        /// </summary>
        private IDoubleParameter m_GuardIntervalDouble;
        private IEnumParameter guardIntervalSel;

        public GuardIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_GuardIntervalDouble = _data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble);
            guardIntervalSel = _data.SafeGet<IEnumParameter>(NameStrings.GuardIntervalSel);
        }

        public override void Adjust()
        {
            // Dsss leaves both the numeric guard interval and the selector untouched.
            if ((BriroDor.Types.WLANRadioStandard)(m_RadioStd.Value) == BriroDor.Types.WLANRadioStandard.Dsss)
                return;
            // The standard's SCPI name is appended to "GuardInterval" and "OtherGuardInterval" to
            // find that standard's own parameters.
            string radiostdStr = BriroDor.Utils.EnumUtils.GetScpiName((BriroDor.Types.WLANRadioStandard)(m_RadioStd.Value), null);
            BriroDor.Types.WLANGuardInterval guardInterval =
                (BriroDor.Types.WLANGuardInterval)(_data.SafeGet<IEnumParameter>("GuardInterval" + radiostdStr).Value);
            double extGuard = _data.SafeGet<IDoubleParameter>("OtherGuardInterval" + radiostdStr).Value;
            // Reset to 250e-3 with a minimum of 7.8125e-3 before the switch, so the default case
            // ends at 250e-3.
            m_GuardIntervalDouble.Value = 250e-3;
            m_GuardIntervalDouble.MinValue = 7.8125e-3;
            // Short and long both give 250e-3 but different selectors (PointsPerBin versus
            // ResultsLength). Short 800 ns gives 125e-3 and short 400 ns gives 62.5e-3.
            switch (guardInterval)
            {
                case BriroDor.Types.WLANGuardInterval.GIShort:
                    m_GuardIntervalDouble.Value = 250e-3;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.PointsPerBin;
                    break;
                case BriroDor.Types.WLANGuardInterval.GIShort800NS:
                    m_GuardIntervalDouble.Value = 125e-3;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.PointsPerBin;
                    break;
                case BriroDor.Types.WLANGuardInterval.GIShort400NS:
                    m_GuardIntervalDouble.Value = 62.5e-3;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.PointsPerBin;
                    break;
                case BriroDor.Types.WLANGuardInterval.GILong:
                    m_GuardIntervalDouble.Value = 250e-3;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.ResultsLength;
                    break;
                case BriroDor.Types.WLANGuardInterval.GIOther:
                    m_GuardIntervalDouble.Value = extGuard;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.PointsPerBin;
                    break;
                // None takes the other guard interval value like GIOther, but sets the selector to
                // None.
                case BriroDor.Types.WLANGuardInterval.None:
                    m_GuardIntervalDouble.Value = extGuard;
                    guardIntervalSel.Value = BriroDor.MAC.SpectralFlatnessBebopHandler.BurstInfoSel.None;
                    break;
                default:
                    break;
            }
            
        }
    }
    /// <summary>
    /// Keeps the symbol time adjustment at or above -100 times the guard interval and on a
    /// 781.25e-3 grid.
    /// </summary>
    public class SymbolTimeAdjustDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
        {
           typeof(GuardIntervalDepInfo)
        };
        private IDoubleParameter m_SymbolTimeAdjust;
        private IDoubleParameter m_GuardIntervalDouble;

        public SymbolTimeAdjustDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.TimeAdj), data, m_superiors)
        {
            m_SymbolTimeAdjust = _data.SafeGet<IDoubleParameter>(NameStrings.TimeAdj);
            m_GuardIntervalDouble = _data.SafeGet<IDoubleParameter>(NameStrings.GuardIntervalDouble);
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Lower bound example: a guard interval of 250e-3 gives a bound of -25, so -30 becomes
            // -25.
            if (m_SymbolTimeAdjust.Value < (-m_GuardIntervalDouble.Value) * 100)
            {
                m_SymbolTimeAdjust.Value = (-m_GuardIntervalDouble.Value) * 100;
            }
            // Snaps to the nearest multiple of 781.25e-3. Math.Round sends halves to the even
            // multiple: 1.0 / 0.78125 = 1.28 rounds to 1, giving 0.78125, while 0.390625 gives
            // exactly 0.5 and rounds to 0.
            int multipleOf = (int)Math.Round(m_SymbolTimeAdjust.Value / 781.25e-3);
            m_SymbolTimeAdjust.Value = multipleOf * 781.25e-3;
        }

        public override void Adjust()
        {
            // Runs the same clamp and quantization as FirstChange, after the base adjustment; the
            // guard interval superior means a guard interval change re-applies the bound.
            base.Adjust();
            if (m_SymbolTimeAdjust.Value < (-m_GuardIntervalDouble.Value) * 100)
            {
                m_SymbolTimeAdjust.Value = (-m_GuardIntervalDouble.Value) * 100;
            }
            int multipleOf = (int)Math.Round(m_SymbolTimeAdjust.Value / 781.25e-3);
            m_SymbolTimeAdjust.Value = multipleOf * 781.25e-3;
        }
    }


    /// <summary>
    /// Unlike the other nodes, this passes only the parameter to the base and no dictionary or
    /// superiors. The parameter comes from DDUtil.NullCheck and is cast to IBooleanParameter, which
    /// throws if the entry is another type.
    /// </summary>
    public class SpectrumDepInfo : DataObjDepInfo
    {
        public SpectrumDepInfo (IDataDictionary data)
            : base((IBooleanParameter)DDUtil.NullCheck(data, NameStrings.Spectrum))
        {

        }
    }

}
