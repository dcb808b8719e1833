/*
 * Keeps the WiMAX OFDMA analysis setup parameters consistent with each other through
 * dependency-info classes. Each class wraps one parameter, fetches related parameters from the
 * shared data dictionary by key, and passes the dependency-info types it is tied to into its base.
 * Most Adjust methods rewrite their parameter only when the resolver reports an instigator. The
 * radio standard and preset profile drive the bandwidth-ratio enum, which drives the fraction
 * list; presets also drive the frame-duration enum and its time value. Zone offset and zone
 * interval auto flags mirror each other, burst-map selection reacts to auto-detection and
 * map-import events, and the subchannel group bitmask is constrained by FFT size, preset and
 * preamble segment.
 */
using System;
using System.Linq;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.MAC;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region DepInfoBwRatioEnum

    /// <summary>
    /// Chooses the bandwidth-ratio enum from the active radio standard and its preset profile. It
    /// is tied to radio device, radio standard and both preset-profile changes.
    /// </summary>
    public class DepInfoBwRatioEnum : DataObjDepInfo
    {
        private IEnumParameter m_BwRatio;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
        /// <summary>
        /// The three lookups are direct casts, so a dictionary entry that is not an IEnumParameter
        /// throws InvalidCastException at construction.
        /// </summary>
        public DepInfoBwRatioEnum(IEnumParameter bwRatioEnum, IDataDictionary dic)
            : base(bwRatioEnum, new System.Type[] { typeof(DepInfoRadioDeviceChange), typeof(DepInfoRadioStandardChange), typeof(DepInfoPresetProfile80216e2005), typeof(DepInfoPresetProfileWiBro) })
        {
            m_BwRatio = bwRatioEnum;
            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
            m_PresetProfile80216 = (IEnumParameter)dic["WimaxOfdmaPredefY05"];
            m_PresetProfileWiBro = (IEnumParameter)dic["WimaxOfdmaPredefWiBro"];

        }
        public override void Adjust()
        {
            // A null instigator means no tied change triggered this call, so the current ratio is
            // kept.
            if (_dependencyResolver.Instigator != null)
            {
                if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE0216e2005))
                {
                    // Example: preset NineMHz03Ty2 gives Fraction2825, and TenMHz03Ty2 gives
                    // Fraction87. Any preset not listed falls to the default and also gets
                    // Fraction87.
                    switch ((WimaxOfdmaPredefBW05)m_PresetProfile80216.Value)
                    {
                        case WimaxOfdmaPredefBW05.FiveMHz03Ty2:
                        case WimaxOfdmaPredefBW05.SevenMHz03Ty2:
                        case WimaxOfdmaPredefBW05.EightDotTwoFiveMHz03Ty2:
                        case WimaxOfdmaPredefBW05.TenMHz03Ty2:
                        case WimaxOfdmaPredefBW05.TwelveDotFiveMHz03Ty2:
                            m_BwRatio.Value = WimaxOfdmaBwRatio.Fraction87;
                            break;
                        case WimaxOfdmaPredefBW05.ThreeMHz03Ty2:
                        case WimaxOfdmaPredefBW05.FiveDotSixTwoFiveMHz03Ty2:
                        case WimaxOfdmaPredefBW05.TenDotTwoFiveMHz03Ty2:
                        case WimaxOfdmaPredefBW05.SixDotTwoFiveMHz03Ty2:
                        case WimaxOfdmaPredefBW05.NineMHz03Ty2:
                            m_BwRatio.Value = WimaxOfdmaBwRatio.Fraction2825;
                            break;
                        default:
                            m_BwRatio.Value = WimaxOfdmaBwRatio.Fraction87;
                            break;
                    }
                }
                else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216eOFDMA10MHzWiBro))
                {
                    // Both listed WiBro presets and the default all give Fraction87, so under
                    // WiBro the preset never changes the result. A radio standard other than the
                    // two tested leaves the ratio unchanged.
                    switch ((WimaxOfdmaPredefWibro)m_PresetProfileWiBro.Value)
                    {
                        case WimaxOfdmaPredefWibro.WiBro8MHzTDD5ms01Ty2:
                        case WimaxOfdmaPredefWibro.WiBro9MHzTDD5ms01Ty2:
                            m_BwRatio.Value = WimaxOfdmaBwRatio.Fraction87;
                            break;
                        default:
                            m_BwRatio.Value = WimaxOfdmaBwRatio.Fraction87;
                            break;

                    }
                }
            }
        }

    }
    #endregion
    #region DepInfoBwRatioFraction
    /// <summary>
    /// Turns the bandwidth-ratio enum into the numerator/denominator list parameter, reacting only
    /// to DepInfoBwRatioEnum.
    /// </summary>
    public class DepInfoBwRatioFraction : DataObjDepInfo
    {
        /// <summary>
        /// These static pairs are handed to ListValue for the list parameter. Fraction2825 becomes
        /// {28, 25} and Fraction87 becomes {8, 7}.
        /// </summary>
        private static readonly int[] m_BwRatioFrac28BY25 = { 28, 25 };
        private static readonly int[] m_BwRatioFrac8BY7 = { 8, 7 };
        private IEnumParameter m_BwRatioEnum;
        private IListParameter m_BwRatioFrac;
        public DepInfoBwRatioFraction(IListParameter bwRatioFrac, IDataDictionary dic)
            : base(bwRatioFrac, typeof(DepInfoBwRatioEnum))
        {
            m_BwRatioFrac = bwRatioFrac;
            m_BwRatioEnum = (IEnumParameter)dic["WimaxOfdmaBwRatioEnum"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // An enum value other than these two cases leaves the fraction list as it was.
                switch ((WimaxOfdmaBwRatio)m_BwRatioEnum.Value)
                {
                    case WimaxOfdmaBwRatio.Fraction87:
                        m_BwRatioFrac.Value = new ListValue(m_BwRatioFrac8BY7);
                        break;
                    case WimaxOfdmaBwRatio.Fraction2825:
                        m_BwRatioFrac.Value = new ListValue(m_BwRatioFrac28BY25);
                        break;
                }
            }
        }
    }
    #endregion
    #region DepInfoFrameDurationEnum
    /// <summary>
    /// Chooses the frame-duration enum from the radio standard and preset profile. It is tied to
    /// the same four change types as the bandwidth-ratio enum.
    /// </summary>
    public class DepInfoFrameDurationEnum : DataObjDepInfo
    {
        private IEnumParameter m_FrameDuration;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
        public DepInfoFrameDurationEnum(IEnumParameter frameDurationEnum, IDataDictionary dic)
            : base(frameDurationEnum, new System.Type[] { typeof(DepInfoRadioDeviceChange), typeof(DepInfoRadioStandardChange), typeof(DepInfoPresetProfile80216e2005), typeof(DepInfoPresetProfileWiBro) })
        {
            m_FrameDuration = frameDurationEnum;
            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
            m_PresetProfile80216 = (IEnumParameter)dic["WimaxOfdmaPredefY05"];
            m_PresetProfileWiBro = (IEnumParameter)dic["WimaxOfdmaPredefWiBro"];

        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE0216e2005))
                {
                    // Only the Seven, Ten and Six MHz presets get FourMS. Every other 2005 preset
                    // gets FiveMS.
                    switch ((WimaxOfdmaPredefBW05)m_PresetProfile80216.Value)
                    {
                        case WimaxOfdmaPredefBW05.SevenMHz03Ty2:
                        case WimaxOfdmaPredefBW05.TenMHz03Ty2:
                        case WimaxOfdmaPredefBW05.SixMHz03Ty2:
                            m_FrameDuration.Value = (object)WimaxOfdmaFrameDuration.FourMS;
                            break;
                        default:
                            m_FrameDuration.Value = (object)WimaxOfdmaFrameDuration.FiveMS;
                            break;
                    }
                }
                else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216eOFDMA10MHzWiBro))
                {
                    // The switch has only a default, so every WiBro preset gives FiveMS. A radio
                    // standard other than the two tested leaves the enum unchanged.
                    switch ((WimaxOfdmaPredefWibro)m_PresetProfileWiBro.Value)
                    {
                        default:
                            m_FrameDuration.Value = (object)WimaxOfdmaFrameDuration.FiveMS;
                            break;
                    }
                }
            }
        }
    }
    #endregion
    #region DepInfoFrameDurationEnumByDouble
    /// <summary>
    /// Derives the frame-duration enum from its numeric value. It is built on DependencyInfo, so no
    /// parameter is passed to the base; it writes its enum parameter directly.
    /// </summary>
    public class DepInfoFrameDurationEnumByDouble : DependencyInfo
    {
        /// <summary>
        /// Frame durations in seconds, indexed so that the array position equals the enum's
        /// underlying integer. Both directions of conversion, here and in
        /// DepInfoFrameDurationDouble, depend on this order. Example: 0.005 sits at index 3.
        /// </summary>
        public static readonly double[] FrameDurationArray = new double[]{0.002, 0.0025, 0.004, 0.005,
                                                                                0.008, 0.010, 0.0125, 0.020};
        private IEnumParameter m_FrameDurationFp;
        private IDoubleParameter m_FrameDuration;
        public DepInfoFrameDurationEnumByDouble(IEnumParameter frameDurationFp, IDataDictionary dic)
            : base(new System.Type[] { typeof(DepInfoFrameDurationDouble) })
        {
            m_FrameDurationFp = frameDurationFp;
            m_FrameDuration = (IDoubleParameter)dic["WimaxOfdmaFrameDuration"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // IndexOf matches with exact double equality. Example: 0.0125 gives index 6, which
                // is cast to enum value 6. A value not in the array gives -1, and that is cast
                // unchanged into the enum.
                m_FrameDurationFp.Value = (WimaxOfdmaFrameDuration)(System.Array.IndexOf(FrameDurationArray, m_FrameDuration.Value));
            }
        }
    }
    #endregion
    #region DepInfoFrameDurationDouble
    /// <summary>
    /// Writes the numeric frame duration from the enum, reacting to DepInfoFrameDurationEnum.
    /// Together with DepInfoFrameDurationEnumByDouble this keeps the two forms in step.
    /// </summary>
    public class DepInfoFrameDurationDouble : DataObjDepInfo
    {
        private IEnumParameter m_FrameDurationFp;
        private ITimeParameter m_FrameDuration;
        public DepInfoFrameDurationDouble(ITimeParameter frameDuration, IDataDictionary dic)
            : base(frameDuration, typeof(DepInfoFrameDurationEnum))
        {
            m_FrameDuration = frameDuration;
            m_FrameDurationFp = (IEnumParameter)dic["WimaxOfdmaFrameDurationEnum"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // Convert.ToInt32 yields the enum's underlying integer, which is used as the array
                // index. Example: integer 3 gives 0.005. An integer outside 0 to 7 throws
                // IndexOutOfRangeException.
                m_FrameDuration.Value = DepInfoFrameDurationEnumByDouble.FrameDurationArray[Convert.ToInt32(m_FrameDurationFp.Value)];
            }
        }
    }
    #endregion
    #region DepInfoDownlinkRatio

    /// <summary>
    /// Sets the downlink ratio to a fixed value for each of the two radio standards. Any other
    /// standard leaves the ratio unchanged; it reacts only to radio standard changes.
    /// </summary>
    public class DepInfoDownlinkRatio : DataObjDepInfo
    {
        private IDoubleParameter m_DownlinkRatio;
        private IEnumParameter m_RadioStd;
        public DepInfoDownlinkRatio(IDoubleParameter downlinkRatio, IDataDictionary dic)
            : base(downlinkRatio, new System.Type[] { typeof(DepInfoRadioStandardChange) })
        {
            m_DownlinkRatio = downlinkRatio;
            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE0216e2005))
                {
                    m_DownlinkRatio.Value = 61.771;
                }
                else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216eOFDMA10MHzWiBro))
                {
                    m_DownlinkRatio.Value = 63.952;
                }
            }
        }
    }
    #endregion
    #region DepInfoPilotInRceResult
    /// <summary>
    /// Wraps the pilot-in-RCE result parameter with an empty dependency list and no Adjust
    /// override, so the base decides its behaviour.
    /// </summary>
    public class DepInfoPilotInRceResult : DataObjDepInfo
    {
        public DepInfoPilotInRceResult(IDataDictionary dic)
            : base(dic["SetupPilotInRceResult"], dic, new System.Type[] { })
        {
        }
    }
    #endregion
    #region DepInfoZoneOffsetAutoMan
    /// <summary>
    /// Copies the zone-interval auto flag into the zone-offset auto flag. Unlike most Adjust
    /// methods here, it does so without checking the instigator.
    /// </summary>
    public class DepInfoZoneOffsetAutoMan : DataObjDepInfo
    {
        private IBooleanParameter m_ZoneOffsetAuto;
        private IBooleanParameter m_ZoneIntervalAuto;

        public DepInfoZoneOffsetAutoMan(IBooleanParameter zoneOffsetAuto, IDataDictionary dic)
            : base(zoneOffsetAuto, typeof(DepInfoZoneIntervalAutoMan))
        {
            m_ZoneOffsetAuto = zoneOffsetAuto;
            m_ZoneIntervalAuto = (IBooleanParameter)dic["SetupZoneIntervalAuto"];
        }
        public override void Adjust()
        {
            m_ZoneOffsetAuto.Value = m_ZoneIntervalAuto.Value;
        }
    }
    #endregion
    #region DepInfoZoneOffset
    public class DepInfoZoneOffset : DataObjDepInfo
    {
        public DepInfoZoneOffset(IIntParameter zoneOffset)
            : base(zoneOffset)
        {
        }
    }
    #endregion
    #region DepInfoZoneOffsetAutoOff
    /// <summary>
    /// Pairs the zone-offset auto flag with DepInfoZoneOffset through AutoSwitchDepInfo.
    /// </summary>
    public class DepInfoZoneOffsetAutoOff : AutoSwitchDepInfo
    {
        public DepInfoZoneOffsetAutoOff(IBooleanParameter zoneOffsetAuto)
            : base(zoneOffsetAuto, typeof(DepInfoZoneOffset))
        { }
    }
    #endregion
    #region DepInfoZoneIntervalAutoMan
    /// <summary>
    /// Mirror of DepInfoZoneOffsetAutoMan: each flag is tied to the other's dependency info, so a
    /// change to either auto flag is copied across.
    /// </summary>
    public class DepInfoZoneIntervalAutoMan : DataObjDepInfo
    {
        private IBooleanParameter m_ZoneOffsetAuto;
        private IBooleanParameter m_ZoneIntervalAuto;

        public DepInfoZoneIntervalAutoMan(IBooleanParameter zoneIntervalAuto, IDataDictionary dic)
            : base(zoneIntervalAuto, typeof(DepInfoZoneOffsetAutoMan))
        {
            m_ZoneIntervalAuto = zoneIntervalAuto;
            m_ZoneOffsetAuto = (IBooleanParameter)dic["SetupZoneOffsetAuto"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // This copy happens only when instigated, so the interval flag follows the offset
                // flag only on a triggered change.
                m_ZoneIntervalAuto.Value = m_ZoneOffsetAuto.Value;
            }
        }
    }
    #endregion
    #region DepInfoZoneInterval
    public class DepInfoZoneInterval : DataObjDepInfo
    {
        public DepInfoZoneInterval(IIntParameter zoneInterval)
            : base(zoneInterval)
        {
        }
    }
    #endregion 
    #region DepInfoZoneIntervalAutoOff
    /// <summary>
    /// Pairs the zone-interval auto flag with DepInfoZoneInterval through AutoSwitchDepInfo.
    /// </summary>
    public class DepInfoZoneIntervalAutoOff : AutoSwitchDepInfo
    {
        public DepInfoZoneIntervalAutoOff(IBooleanParameter zoneIntervalAuto)
            : base(zoneIntervalAuto, typeof(DepInfoZoneInterval))
        { }
    }
    #endregion
    #region DepInfoBurstAnalysisMethod
    public class DepInfoBurstAnalysisMethod : DataObjDepInfo
    {
        public DepInfoBurstAnalysisMethod(IEnumParameter burstAnalysis)
            : base(burstAnalysis)
        {
        }
    }
    #endregion
    #region DepInfoBurstMapSelect
    /// <summary>
    /// Keeps the burst-map selection valid for the radio device and moves it in response to
    /// auto-detection and map-import events.
    /// </summary>
    public class DepInfoBurstMapSelect : DataObjDepInfo
    {
        public DepInfoBurstMapSelect(IDataDictionary dic)
            : base((IParameter)dic["SetupBurstMapSelect"], dic, new Type[] { typeof(DepInfoRadioDeviceChange), typeof(DepInfoFireAutoDetection), typeof(DepInfoOfdmaMapImported) })
        {

        }
        /// <summary>
        /// On a direct change, a non-Std radio device cannot use FchOnly. In that case a
        /// ParameterNotAllowed error is posted and the selection is reset to CustomMap.
        /// </summary>
        public override void FirstChange()
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            ISAResourceManagerFactory resMgrFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resMgr = resMgrFactory.GetResourceManager("common");

            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];
            bool isRadioDeviceStd = radioDevice.Value.Equals(RadioDevice.Std);

            IEnumParameter burstMapSelectFp = _data.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            if ((!isRadioDeviceStd) && ((burstMapSelectFp.Value).Equals(BurstMapSelection.FchOnly)))
            {
                msgService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, "");
                burstMapSelectFp.Value = BurstMapSelection.CustomMap;
            }
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter radioDevice = _data.SafeGet<IEnumParameter>("Radio Device");
                bool isRadioDeviceStd = radioDevice.Value.Equals(RadioDevice.Std);

                IEnumParameter burstMapSelectFp = _data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                // The branches are tried in order: auto-detection, then map import, then the
                // FchOnly check. Example: Std device, selection CustomMap, instigator
                // DepInfoFireAutoDetection gives AutoDetectedMap. A non-Std device with
                // auto-detection fired skips the first branch. If the selection is FchOnly there,
                // the last branch sets CustomMap without posting an error.
                if ((isRadioDeviceStd) && (!(burstMapSelectFp.Value).Equals(BurstMapSelection.AutoDetectedMap))
                    && (_dependencyResolver.Instigator is DepInfoFireAutoDetection))
                {
                    burstMapSelectFp.Value = BurstMapSelection.AutoDetectedMap;
                }
                else if ((!(burstMapSelectFp.Value).Equals(BurstMapSelection.CustomMap))
                     && (_dependencyResolver.Instigator is DepInfoOfdmaMapImported))
                {
                    burstMapSelectFp.Value = BurstMapSelection.CustomMap;
                }
                else if ((!isRadioDeviceStd) && ((burstMapSelectFp.Value).Equals(BurstMapSelection.FchOnly)))
                {
                    burstMapSelectFp.Value = BurstMapSelection.CustomMap;
                }
            }
        }
    }
    #endregion
    #region DepInfoExportedMapType
    /// <summary>
    /// Sets the exported map type from the burst-map selection, reacting to DepInfoBurstMapSelect.
    /// The dictionary is kept so both parameters are read fresh on each Adjust.
    /// </summary>
    public class DepInfoExportedMapType : DependencyInfo
    {
        private IDataDictionary m_data;
        public DepInfoExportedMapType(IDataDictionary dic)
            : base(new System.Type[] { typeof(DepInfoBurstMapSelect) })
        {
            m_data = dic;
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter burstMapSelectFp = m_data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                IAutoManParameter exportedMapType = m_data.SafeGet<IAutoManParameter>("WimaxOfdmaExportedMapType");

                // CustomMap and FchOnly make the exported map type Manual. Every other selection,
                // such as AutoDetectedMap, makes it Automatic.
                if ((burstMapSelectFp.Value).Equals(BurstMapSelection.CustomMap)
                    || (burstMapSelectFp.Value).Equals(BurstMapSelection.FchOnly))
                {
                    exportedMapType.Value = AutoMan.Manual;
                }
                else
                {
                    exportedMapType.Value = AutoMan.Automatic;
                }
            }
        }
    }
    #endregion
    #region DepInfoZoneOffsetAutoByBurstAnalysis
    /// <summary>
    /// When the burst analysis method changes to BurstMap, zone offset is forced to auto. Other
    /// methods leave the flag as it is.
    /// </summary>
    public class DepInfoZoneOffsetAutoByBurstAnalysis : DependencyInfo
    {
        private IBooleanParameter m_ZoneOffsetAuto;
        private IEnumParameter m_BurstAnalysis;

        public DepInfoZoneOffsetAutoByBurstAnalysis(IDataDictionary dic)
            : base(new System.Type[] { typeof(DepInfoBurstAnalysisMethod) })
        {
            m_ZoneOffsetAuto = (IBooleanParameter)dic["SetupZoneOffsetAuto"];
            m_BurstAnalysis = (IEnumParameter)dic["SetupBurstAnalysisMethod"];
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                if ((m_BurstAnalysis.Value).Equals(BurstAnalysisMethod.BurstMap))
                {
                    m_ZoneOffsetAuto.Value = true;
                }

            }
        }
    }
    #endregion
    #region DepInfoZoneNumber

    public class DepInfoZoneNumber : DataObjDepInfo
    {
        public DepInfoZoneNumber(IIntParameter zoneNumber)
            : base(zoneNumber)
        {
        }
    }
    #endregion
    #region DepInfoFireAutoDetection
    /// <summary>
    /// Turns the parent's AutoDetectionFired event into a dependency change. DepInfoBurstMapSelect
    /// tests for this type as the instigator.
    /// </summary>
    public class DepInfoFireAutoDetection : DependencyInfo
    {
        public DepInfoFireAutoDetection(IOfdmaMapChanger parent)
        {
            parent.AutoDetectionFired += new EventHandler(OnChanged);
        }
    }
    #endregion
    #region DepInfoOfdmaMapImported
    /// <summary>
    /// Turns the parent's OfdmaMapImported event into a dependency change. DepInfoBurstMapSelect
    /// checks for it to switch to CustomMap.
    /// </summary>
    public class DepInfoOfdmaMapImported : DependencyInfo
    {
        public DepInfoOfdmaMapImported(IOfdmaMapChanger parent)
        {
            parent.OfdmaMapImported += new EventHandler(OnChanged);
        }
    }
    #endregion
    #region DepInfoPreambleIndex

    public class DepInfoPreambleIndex : DataObjDepInfo
    {
        public DepInfoPreambleIndex(IIntParameter preambleIndex)
            : base(preambleIndex)
        {
        }
    }
    #endregion
    #region DepInfoULPermbase

    public class DepInfoULPermbase : DataObjDepInfo
    {
        public DepInfoULPermbase(IDataDictionary dic)
            : base(dic["SetupPermBase"], dic)
        {

        }

    }
    #endregion
    #region DepInfoSubchannelGroupBitMask
    /// <summary>
    /// Constrains the subchannel group bitmask, a list of booleans. It reacts to FFT size and
    /// preamble index changes and reads the radio standard and presets.
    /// </summary>
    public class DepInfoSubchannelGroupBitMask : DataObjDepInfo
    {
        private IListParameter m_SubchGroupBitMask;
        private IIntParameter m_FftSize;
        private IIntParameter m_PreambleIndexDepInfo;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
        public DepInfoSubchannelGroupBitMask(IListParameter subchGroupBitMask, IDataDictionary dic)
            : base(subchGroupBitMask, new System.Type[] { typeof(DepInfoFftSize), typeof(DepInfoPreambleIndex) })
        {
            m_SubchGroupBitMask = subchGroupBitMask;
            m_FftSize = (IIntParameter)dic["WimaxOfdmaFFTSize"];
            m_PreambleIndexDepInfo = (IIntParameter)dic["SetupPreambleIndex"];
            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
            m_PresetProfile80216 = (IEnumParameter)dic["WimaxOfdmaPredefY05"];
            m_PresetProfileWiBro = (IEnumParameter)dic["WimaxOfdmaPredefWiBro"];
        }
        /// <summary>
        /// A direct edit runs the same checks as a tied change, still subject to Adjust's
        /// instigator test.
        /// </summary>
        public override void FirstChange()
        {
            Adjust();
        }
        public override void Adjust()
        {
            // Indices 0 to 5 are read and written below, so a list shorter than six entries is
            // left untouched.
            if ((_dependencyResolver.Instigator != null) && (m_SubchGroupBitMask.Value.Length >= 6))
            {
                // Edits are made on this array and written back as a new ListValue. The segment
                // checks below see the result of the FFT step.
                bool[] checkSubchGroupBitMask = (bool[])m_SubchGroupBitMask.Value.ToArray();
                // At FFT size 512 or less, odd groups 1, 3 and 5 are cleared if any is set.
                // Example: all six true becomes true, false, true, false, true, false.
                if (m_FftSize.Value <= 512)
                {
                    if (((bool)m_SubchGroupBitMask.Value[1]) || ((bool)m_SubchGroupBitMask.Value[3]) || ((bool)m_SubchGroupBitMask.Value[5]))
                    {
                        checkSubchGroupBitMask[1] = false;
                        checkSubchGroupBitMask[3] = false;
                        checkSubchGroupBitMask[5] = false;
                        m_SubchGroupBitMask.Value = new ListValue(checkSubchGroupBitMask);
                    }
                }
                else if ((_dependencyResolver.Instigator is DepInfoPresetProfile80216e2005) ||
                         (_dependencyResolver.Instigator is DepInfoRadioStandardChange))
                {
                    // Above 512, a preset or radio-standard change under the 2005 standard sets
                    // all six groups, except for the ThreeMHz03Ty2 preset. Entries past index 5
                    // are not touched.
                    if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE0216e2005) &&
                        !m_PresetProfile80216.Value.Equals(WimaxOfdmaPredefBW05.ThreeMHz03Ty2))
                    {
                        checkSubchGroupBitMask[0] = true;
                        checkSubchGroupBitMask[1] = true;
                        checkSubchGroupBitMask[2] = true;
                        checkSubchGroupBitMask[3] = true;
                        checkSubchGroupBitMask[4] = true;
                        checkSubchGroupBitMask[5] = true;
                        m_SubchGroupBitMask.Value = new ListValue(checkSubchGroupBitMask);
                    }
                }
                // The preamble index gives a segment, and each segment requires one even group.
                // Segment 0 needs group 0, segment 1 needs group 2, and segment 2 needs group 4.
                // Example: segment 1 with mask true, false, false, false, true, false posts
                // ParameterNotAllowed and sets group 2. Any other segment value skips these
                // checks.
                int segment = BebopOfdmaEvmHandler.GetSegment(m_PreambleIndexDepInfo.Value);
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                ISAResourceManagerFactory resMgrFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                ISAResourceManager resMgr = resMgrFactory.GetResourceManager("common");

                if (segment == 0)
                {
                    if (!checkSubchGroupBitMask[0])
                    {
                        msgService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, String.Empty);
                        checkSubchGroupBitMask[0] = true;
                        m_SubchGroupBitMask.Value = new ListValue(checkSubchGroupBitMask);
                    }
                }
                if (segment == 1)
                {
                    if (!checkSubchGroupBitMask[2])
                    {
                        msgService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, String.Empty);
                        checkSubchGroupBitMask[2] = true;
                        m_SubchGroupBitMask.Value = new ListValue(checkSubchGroupBitMask);
                    }
                }
                if (segment == 2)
                {
                    if (!checkSubchGroupBitMask[4])
                    {
                        msgService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, String.Empty);
                        checkSubchGroupBitMask[4] = true;
                        m_SubchGroupBitMask.Value = new ListValue(checkSubchGroupBitMask);
                    }
                }
            }
        }
    }
    #endregion 
}
