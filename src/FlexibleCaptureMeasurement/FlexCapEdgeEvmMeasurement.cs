/*
 * Translates the EDGE EVM measurement's user parameters into settings on an EdgeEvmInterface
 * object. Initialize looks up each parameter object by key in m_Dict and keeps it in a field.
 * SetupToMac later reads those fields' current values and writes limits, sync modes, tail bits and
 * a large set of per-slot demodulation and selective-sync flags onto the interface. SetupToMac
 * dereferences the fields without null checks, so Initialize has to have bound them first. The
 * Edge Evo Enable parameter gates every 16QAM, 32QAM and high-symbol-rate option, while burst
 * type, burst sync type, manual method and the auto mod-scheme switches decide which flags are
 * raised.
 */
using System.Collections;

using BriroDor.Common;
using BriroDor.Physics;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.FlexibleCaptureMeasurement;

using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;

using BriroDor.Types;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.EvdoEnums;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Builds on FlexCapLeasedMeasurementBase, using the inherited m_Dict and m_MacInterface; this
    /// class adds only parameter binding and the mapping onto the EDGE EVM interface.
    /// </summary>
    class FlexCapEdgeEvmMeasurement: FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Hashtable handed in by the constructor and kept for the lifetime of the object.
        /// </summary>
        System.Collections.Hashtable m_platformDB; 
        /// <summary>
        /// Parameter handles bound once in Initialize. SetupToMac reads their Value on each call,
        /// so parameter changes made between calls are picked up without rebinding.
        /// </summary>
        IEnumParameter m_carrierBandpassFilter;
        IBooleanParameter m_droopComp;
        IEnumParameter m_freqErrTolRange;
        IEnumParameter m_carrier;
        IBooleanParameter m_timeSlotStateOn;
        IIntParameter m_timeSlot;
        IRelativeAmplitudeParameter m_burstSearchThreshold;
        IEnumParameter m_burstSync;
        IBooleanParameter m_tscStateAutoDet;
        IIntParameter m_tsc;
        IBooleanParameter m_polarModAlign;
        /// <summary>
        /// Ten tail-bit strings, one pair per burst format. Each string passes through
        /// ArrangeTailBitsStrings with a format-specific length before it reaches the interface.
        /// </summary>
        IStringParameter m_normal16qamTailBits1;
        IStringParameter m_normal16qamTailBits2;
        IStringParameter m_normal32qamTailBits1;
        IStringParameter m_normal32qamTailBits2;
        IStringParameter m_hsrQpskTailBits1;
        IStringParameter m_hsrQpskTailBits2;
        IStringParameter m_hsr16qamTailBits1;
        IStringParameter m_hsr16qamTailBits2;
        IStringParameter m_hsr32qamTailBits1;
        IStringParameter m_hsr32qamTailBits2;
        IEnumParameter m_burstType;
        IEnumParameter m_manualMethod;
        IBooleanParameter m_modSchemeAuto;
        IEnumParameter m_modScheme;
        IBooleanParameter m_modSchemeHsrAuto;
        IEnumParameter m_modSchemeHsr;
        IEnumParameter m_hsrPulseShapeFilter;
        /// <summary>
        /// Read as a double but cast to int when sent, so a fractional value is truncated toward
        /// zero.
        /// </summary>
        IDoubleParameter m_sresModSchemeNum;
		IEnumParameter m_testCondition;
        /// <summary>
        /// EVM RMS, peak, 95th-percentile, IQ offset and frequency-error limits, split by BTS or MS
        /// and by normal or extreme condition. They are copied to the interface only when the limit
        /// test parameter is on.
        /// </summary>
        IDoubleParameter m_limitEvmRmsBtsNormal;
        IDoubleParameter m_limitEvmRmsBtsExtreme;
        IDoubleParameter m_limitEvmRmsMsNormal;
        IDoubleParameter m_limitEvmRmsMsExtreme;
        IDoubleParameter m_limitEvmRmsBtsNormalNsrQam16;
        IDoubleParameter m_limitEvmRmsBtsNormalNsrQam32;
        IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam16;
        IDoubleParameter m_limitEvmRmsBtsExtremeNsrQam32;
        IDoubleParameter m_limitEvmRmsMsNormalNsrQam16;
        IDoubleParameter m_limitEvmRmsMsNormalNsrQam32;
        IDoubleParameter m_limitEvmRmsMsExtremeNsrQam16;
        IDoubleParameter m_limitEvmRmsMsExtremeNsrQam32;
        IDoubleParameter m_limitEvmRmsBtsNormalHsrQpsk;
        IDoubleParameter m_limitEvmRmsBtsNormalHsrQam16;
        IDoubleParameter m_limitEvmRmsBtsNormalHsrQam32;
        IDoubleParameter m_limitEvmRmsBtsExtremeHsrQpsk;
        IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam16;
        IDoubleParameter m_limitEvmRmsBtsExtremeHsrQam32;
        IDoubleParameter m_limitEvmRmsMsNormalHsrQpsk;
        IDoubleParameter m_limitEvmRmsMsNormalHsrQam16;
        IDoubleParameter m_limitEvmRmsMsNormalHsrQam32;
        IDoubleParameter m_limitEvmRmsMsExtremeHsrQpsk;
        IDoubleParameter m_limitEvmRmsMsExtremeHsrQam16;
        IDoubleParameter m_limitEvmRmsMsExtremeHsrQam32;
        IDoubleParameter m_limitEvmPeakBtsNormal;
        IDoubleParameter m_limitEvmPeakBtsExtreme;
        IDoubleParameter m_limitEvmPeakMsNormal;
        IDoubleParameter m_limitEvmPeakMsExtreme;
        IDoubleParameter m_limitEvm95percentBtsNormal;
        IDoubleParameter m_limitEvm95percentBtsExtreme;
        IDoubleParameter m_limitEvm95percentMsNormal;
        IDoubleParameter m_limitEvm95percentMsExtreme;
        IDoubleParameter m_limitIqOffsetBtsNormal;
        IDoubleParameter m_limitIqOffsetBtsExtreme;
        IDoubleParameter m_limitIqOffsetMsNormal;
        IDoubleParameter m_limitIqOffsetMsExtreme;
        IDoubleParameter m_limitFreqErrBtsNormal;
        IDoubleParameter m_limitFreqErrBtsMicroNormal;
        IDoubleParameter m_limitFreqErrBtsPicoNormal;
        IDoubleParameter m_limitFreqErrBtsExtreme;
        IDoubleParameter m_limitFreqErrBtsMicroExtreme;
        IDoubleParameter m_limitFreqErrBtsPicoExtreme;
        IDoubleParameter m_limitFreqErrMsNormal;
        IDoubleParameter m_limitFreqErrMsExtreme;
        /// <summary>
        /// Unlike the other fields, this one is bound in SetupToMac rather than in Initialize.
        /// </summary>
        IBooleanParameter m_limitTest;

        
        /// <summary>
        /// Passes the key "EEVM" and the interface to the base constructor and stores platformDB.
        /// </summary>
        public FlexCapEdgeEvmMeasurement(BriroDor.MAC.Sequencer.EdgeEvmInterface eevmInterface, System.Collections.Hashtable platformDB): base("EEVM", eevmInterface)
        {
            m_platformDB = platformDB;
        }
        /// <summary>
        /// Binds every parameter that SetupToMac reads, except Edge Evo Enable and the limit test
        /// switch, which SetupToMac binds itself. Most lookups go through DicUtil.SafeBind with the
        /// expected interface type and a cast on the result.
        /// </summary>
        protected override void Initialize()
        {
            m_carrierBandpassFilter = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "CarrierBandpassFilter", typeof(IEnumParameter));
            m_droopComp = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "DroopComp", typeof(IBooleanParameter));
            m_freqErrTolRange = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "FreqErrorTolRange", typeof(IEnumParameter));
            m_carrier = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Carrier", typeof(IEnumParameter));
            m_timeSlotStateOn = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "TimeSlotStateOn", typeof(IBooleanParameter));
            m_timeSlot = (IIntParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "TimeSlot", typeof(IIntParameter));
            m_burstSearchThreshold = (IRelativeAmplitudeParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter));
            m_burstSync = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Burst Sync", typeof(IEnumParameter));
            m_tscStateAutoDet = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "TSCStateAutoDet", typeof(IBooleanParameter));
            m_tsc = (IIntParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "TSC", typeof(IIntParameter));
            m_polarModAlign = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "PolarModAlign", typeof(IBooleanParameter));
            m_normal16qamTailBits1 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Normal16qamTailBits1", typeof(IStringParameter));
            m_normal16qamTailBits2 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Normal16qamTailBits2", typeof(IStringParameter));
            m_normal32qamTailBits1 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Normal32qamTailBits1", typeof(IStringParameter));
            m_normal32qamTailBits2 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Normal32qamTailBits2", typeof(IStringParameter));
            m_hsrQpskTailBits1 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "HsrQpskTailBits1", typeof(IStringParameter));
            m_hsrQpskTailBits2 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "HsrQpskTailBits2", typeof(IStringParameter));
            m_hsr16qamTailBits1 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits1", typeof(IStringParameter));
            m_hsr16qamTailBits2 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits2", typeof(IStringParameter));
            m_hsr32qamTailBits1 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits1", typeof(IStringParameter));
            m_hsr32qamTailBits2 = (IStringParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits2", typeof(IStringParameter));
            m_burstType = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "BurstType", typeof(IEnumParameter));
            m_manualMethod = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "ManualMethod", typeof(IEnumParameter));
            m_modSchemeAuto = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "ModSchemeAuto", typeof(IBooleanParameter));
            m_modScheme = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "ModScheme", typeof(IEnumParameter));
            m_modSchemeHsrAuto = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "ModSchemeHsrAuto", typeof(IBooleanParameter));
            m_modSchemeHsr = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "ModSchemeHsr", typeof(IEnumParameter));
            m_hsrPulseShapeFilter = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "HsrPulseShapeFilter", typeof(IEnumParameter));
            m_sresModSchemeNum = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "SresModSchemeNum", typeof(IDoubleParameter));
            m_testCondition = (IEnumParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "TestCondition", typeof(IEnumParameter));
            m_limitEvmRmsBtsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmRmsBtsNormal", typeof(IDoubleParameter));
            m_limitEvmRmsBtsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmRmsBtsExtreme", typeof(IDoubleParameter));
            m_limitEvmRmsMsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmRmsMsNormal", typeof(IDoubleParameter));
            m_limitEvmRmsMsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmRmsMsExtreme", typeof(IDoubleParameter));
            // The NSR and HSR RMS limits use the generic SafeGet form instead, which yields the
            // typed parameter without a separate cast.
            m_limitEvmRmsBtsNormalNsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam16");
            m_limitEvmRmsBtsNormalNsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalNsrQam32");
            m_limitEvmRmsBtsExtremeNsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam16");
            m_limitEvmRmsBtsExtremeNsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeNsrQam32");
            m_limitEvmRmsMsNormalNsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalNsrQam16");
            m_limitEvmRmsMsNormalNsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalNsrQam32");
            m_limitEvmRmsMsExtremeNsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeNsrQam16");
            m_limitEvmRmsMsExtremeNsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeNsrQam32");
            m_limitEvmRmsBtsNormalHsrQpsk = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQpsk");
            m_limitEvmRmsBtsNormalHsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam16");
            m_limitEvmRmsBtsNormalHsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsNormalHsrQam32");
            m_limitEvmRmsBtsExtremeHsrQpsk = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQpsk");
            m_limitEvmRmsBtsExtremeHsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam16");
            m_limitEvmRmsBtsExtremeHsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsBtsExtremeHsrQam32");
            m_limitEvmRmsMsNormalHsrQpsk = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQpsk");
            m_limitEvmRmsMsNormalHsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam16");
            m_limitEvmRmsMsNormalHsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsNormalHsrQam32");
            m_limitEvmRmsMsExtremeHsrQpsk = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQpsk");
            m_limitEvmRmsMsExtremeHsrQam16 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam16");
            m_limitEvmRmsMsExtremeHsrQam32 = m_Dict.SafeGet<IDoubleParameter>("LimitEvmRmsMsExtremeHsrQam32");
            m_limitEvmPeakBtsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmPeakBtsNormal", typeof(IDoubleParameter));
            m_limitEvmPeakBtsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmPeakBtsExtreme", typeof(IDoubleParameter));
            m_limitEvmPeakMsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmPeakMsNormal", typeof(IDoubleParameter));
            m_limitEvmPeakMsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvmPeakMsExtreme", typeof(IDoubleParameter));
            m_limitEvm95percentBtsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvm95percentBtsNormal", typeof(IDoubleParameter));
            m_limitEvm95percentBtsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvm95percentBtsExtreme", typeof(IDoubleParameter));
            m_limitEvm95percentMsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvm95percentMsNormal", typeof(IDoubleParameter));
            m_limitEvm95percentMsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitEvm95percentMsExtreme", typeof(IDoubleParameter));
            m_limitIqOffsetBtsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitIqOffsetBtsNormal", typeof(IDoubleParameter));
            m_limitIqOffsetBtsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitIqOffsetBtsExtreme", typeof(IDoubleParameter));
            m_limitIqOffsetMsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitIqOffsetMsNormal", typeof(IDoubleParameter));
            m_limitIqOffsetMsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitIqOffsetMsExtreme", typeof(IDoubleParameter));
            m_limitFreqErrBtsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsNormal", typeof(IDoubleParameter));
            m_limitFreqErrBtsMicroNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsMicroNormal", typeof(IDoubleParameter));
            m_limitFreqErrBtsPicoNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsPicoNormal", typeof(IDoubleParameter));
            m_limitFreqErrBtsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsExtreme", typeof(IDoubleParameter));
            m_limitFreqErrBtsMicroExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsMicroExtreme", typeof(IDoubleParameter));
            m_limitFreqErrBtsPicoExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrBtsPicoExtreme", typeof(IDoubleParameter));
            m_limitFreqErrMsNormal = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrMsNormal", typeof(IDoubleParameter));
            m_limitFreqErrMsExtreme = (IDoubleParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimitFreqErrMsExtreme", typeof(IDoubleParameter));
        }
        /// <summary>
        /// Builds the whole interface configuration from the current parameter values in one pass.
        /// Each flag group is cleared before some flags are raised, so the groups that are
        /// rewritten carry no stale true values. Groups guarded by burst sync type or manual method
        /// are not written at all when their guard is false.
        /// </summary>
        public override void SetupToMac()
        {
            // The as-cast yields null if m_MacInterface holds a different type, and every later
            // write depends on it having succeeded.
            EdgeEvmInterface macInterface = m_MacInterface as EdgeEvmInterface;
            // Both locals start false but are overwritten from Edge Evo Enable before any use.
            bool EvoFeatures = false;
            bool DemodOSCDL = false;


            // Bound on every call. Its value drives both locals: EvoFeatures gates the 16QAM,
            // 32QAM and high-symbol-rate options, and DemodOSCDL drives the OSC DL slot flags. In
            // this method the two always hold the same value.
            IBooleanParameter EDGEEvoEnable = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "Edge Evo Enable", typeof(IBooleanParameter));
            EvoFeatures = EDGEEvoEnable.Value;
            DemodOSCDL = EDGEEvoEnable.Value;
            macInterface.EnableEvoFeatures = EvoFeatures;

            // Rebound on every call and stored in the field, so it reflects whatever parameter
            // m_Dict holds under that key at setup time.
            m_limitTest = (IBooleanParameter)BriroDor.Utils.DicUtil.SafeBind(m_Dict, "LimistTest", typeof(IBooleanParameter));
            macInterface.LimitTest = m_limitTest.Value;
            // Limits are only available when limit test parameter is enabled
            if (m_limitTest.Value)
            {
                // Besides the limits, this block also sends burst type, manual method, the
                // mod-scheme choices, SresModSchemeNum and TestCondition. With the limit test off,
                // those interface properties are not written at all, even though the demodulation
                // logic below still reads the same parameters locally.
                macInterface.LimitEvmRmsBtsNormal = m_limitEvmRmsBtsNormal.Value;
                macInterface.LimitEvmRmsBtsExtreme = m_limitEvmRmsBtsExtreme.Value;
                macInterface.LimitEvmRmsMsNormal = m_limitEvmRmsMsNormal.Value;
                macInterface.LimitEvmRmsMsExtreme = m_limitEvmRmsMsExtreme.Value;

                // Limits for NSR
                macInterface.LimitEvmRmsBtsNormalNsrQam16 = m_limitEvmRmsBtsNormalNsrQam16.Value;
                macInterface.LimitEvmRmsBtsNormalNsrQam32 = m_limitEvmRmsBtsNormalNsrQam32.Value;
                macInterface.LimitEvmRmsBtsExtremeNsrQam16 = m_limitEvmRmsBtsExtremeNsrQam16.Value;
                macInterface.LimitEvmRmsBtsExtremeNsrQam32 = m_limitEvmRmsBtsExtremeNsrQam32.Value;
                macInterface.LimitEvmRmsMsNormalNsrQam16 = m_limitEvmRmsMsNormalNsrQam16.Value;
                macInterface.LimitEvmRmsMsNormalNsrQam32 = m_limitEvmRmsMsNormalNsrQam32.Value;
                macInterface.LimitEvmRmsMsExtremeNsrQam16 = m_limitEvmRmsMsExtremeNsrQam16.Value;
                macInterface.LimitEvmRmsMsExtremeNsrQam32 = m_limitEvmRmsMsExtremeNsrQam32.Value;

                // Limits for HSR
                macInterface.LimitEvmRmsBtsNormalHsrQpsk = m_limitEvmRmsBtsNormalHsrQpsk.Value;
                macInterface.LimitEvmRmsBtsNormalHsrQam16 = m_limitEvmRmsBtsNormalHsrQam16.Value;
                macInterface.LimitEvmRmsBtsNormalHsrQam32 = m_limitEvmRmsBtsNormalHsrQam32.Value;
                macInterface.LimitEvmRmsBtsExtremeHsrQpsk = m_limitEvmRmsBtsExtremeHsrQpsk.Value;
                macInterface.LimitEvmRmsBtsExtremeHsrQam16 = m_limitEvmRmsBtsExtremeHsrQam16.Value;
                macInterface.LimitEvmRmsBtsExtremeHsrQam32 = m_limitEvmRmsBtsExtremeHsrQam32.Value;
                macInterface.LimitEvmRmsMsNormalHsrQpsk = m_limitEvmRmsMsNormalHsrQpsk.Value;
                macInterface.LimitEvmRmsMsNormalHsrQam16 = m_limitEvmRmsMsNormalHsrQam16.Value;
                macInterface.LimitEvmRmsMsNormalHsrQam32 = m_limitEvmRmsMsNormalHsrQam32.Value;
                macInterface.LimitEvmRmsMsExtremeHsrQpsk = m_limitEvmRmsMsExtremeHsrQpsk.Value;
                macInterface.LimitEvmRmsMsExtremeHsrQam16 = m_limitEvmRmsMsExtremeHsrQam16.Value;
                macInterface.LimitEvmRmsMsExtremeHsrQam32 = m_limitEvmRmsMsExtremeHsrQam32.Value;

                macInterface.LimitEvmPeakBtsNormal = m_limitEvmPeakBtsNormal.Value;
                macInterface.LimitEvmPeakBtsExtreme = m_limitEvmPeakBtsExtreme.Value;
                macInterface.LimitEvmPeakMsNormal = m_limitEvmPeakMsNormal.Value;
                macInterface.LimitEvmPeakMsExtreme = m_limitEvmPeakMsExtreme.Value;
                macInterface.LimitEvm95percentBtsNormal = m_limitEvm95percentBtsNormal.Value;
                macInterface.LimitEvm95percentBtsExtreme = m_limitEvm95percentBtsExtreme.Value;
                macInterface.LimitEvm95percentMsNormal = m_limitEvm95percentMsNormal.Value;
                macInterface.LimitEvm95percentMsExtreme = m_limitEvm95percentMsExtreme.Value;

                macInterface.LimitIqOffsetBtsNormal = m_limitIqOffsetBtsNormal.Value;
                macInterface.LimitIqOffsetBtsExtreme = m_limitIqOffsetBtsExtreme.Value;
                macInterface.LimitIqOffsetMsNormal = m_limitIqOffsetMsNormal.Value;
                macInterface.LimitIqOffsetMsExtreme = m_limitIqOffsetMsExtreme.Value;

                macInterface.LimitFreqErrBtsNormal = m_limitFreqErrBtsNormal.Value;
                macInterface.LimitFreqErrBtsMicroNormal = m_limitFreqErrBtsMicroNormal.Value;
                macInterface.LimitFreqErrBtsPicoNormal = m_limitFreqErrBtsPicoNormal.Value;
                macInterface.LimitFreqErrBtsExtreme = m_limitFreqErrBtsExtreme.Value;
                macInterface.LimitFreqErrBtsMicroExtreme = m_limitFreqErrBtsMicroExtreme.Value;
                macInterface.LimitFreqErrBtsPicoExtreme = m_limitFreqErrBtsPicoExtreme.Value;
                macInterface.LimitFreqErrMsNormal = m_limitFreqErrMsNormal.Value;
                macInterface.LimitFreqErrMsExtreme = m_limitFreqErrMsExtreme.Value;

                // Enum parameters are sent as their underlying integer values.
                macInterface.BurstType = (int)m_burstType.Value;
                macInterface.ManualMethod = (int)m_manualMethod.Value;
                macInterface.ModSchemeAuto = m_modSchemeAuto.Value;
                macInterface.ModScheme = (int)m_modScheme.Value;
                macInterface.ModSchemeHsrAuto = m_modSchemeHsrAuto.Value;
                macInterface.ModSchemeHsr = (int)m_modSchemeHsr.Value;

				// The cast truncates toward zero, so for example 2.9 is sent as 2.
				macInterface.SresModSchemeNum = (int)m_sresModSchemeNum.Value;
				macInterface.TestCondition = (int)m_testCondition.Value;
            }
            // Only the Multicarrier filter choice raises the tolerant-filter flag; every other
            // filter setting clears it.
            if ((GsmCarrierBandpassFilter)m_carrierBandpassFilter.Value == GsmCarrierBandpassFilter.Multicarrier)
            {
                macInterface.MultiCarrierTolerantFilterOnFlag = true;
            }
            else
            {				
                macInterface.MultiCarrierTolerantFilterOnFlag = false;
            }

            macInterface.CompensateDroop = m_droopComp.Value;

            // Wide tolerance selects estimation method 0 in the TSC sync block; any other range
            // selects 1.
            if ((FreqErrorTolRange)m_freqErrTolRange.Value == FreqErrorTolRange.Wide)
            {
                macInterface.FreqEstMethodInTscSyncBlock = 0;
            }
            else
            {
                macInterface.FreqEstMethodInTscSyncBlock = 1;
            }

            // slot sync mode
            int slotSyncMode = 0;
            // Stays 0 for a narrowband carrier and is set to 30 for any other carrier.
            int manualSymbolDelay = 0;
            // Four slot sync modes come from the carrier and the time-slot state. Narrowband with
            // the slot off gives 0, and with it on gives 1. Any other carrier gives 2 with the
            // slot off and 3 with it on. For example, a non-narrowband carrier with the time slot
            // on at slot 5 sends mode 3, ManualSlotIndex 5 and delay 30.
            if ((GsmCarrier)m_carrier.Value == GsmCarrier.NarrowBand)
            {
                if (!m_timeSlotStateOn.Value)
                {
                    slotSyncMode = 0;
                }
                else
                {
                    slotSyncMode = 1;
                    // ManualSlotIndex is written only when a time slot is chosen; otherwise the
                    // interface keeps its previous value.
                    macInterface.ManualSlotIndex = m_timeSlot.Value;
                }
            }
            else
            {
                if (!m_timeSlotStateOn.Value)
                {
                    slotSyncMode = 2;
                    manualSymbolDelay = 30;
                }
                else
                {
                    slotSyncMode = 3;
                    macInterface.ManualSlotIndex = m_timeSlot.Value;
                    manualSymbolDelay = 30;
                }
            }

            macInterface.SlotSyncMode = slotSyncMode;
            macInterface.ManualSymbolDelay = manualSymbolDelay;

            // The relative amplitude value is cast to double and sent as the dB burst search
            // threshold.
            macInterface.BurstThresholdInDB = (double)m_burstSearchThreshold.Value;
            // tsc sync mode
            int tscSyncMode = 0;
            // Both training-symbol sync types give 2 with an auto-detected TSC, or 3 with a manual
            // TSC. Synchronization gives 4, Access gives 5, and any other sync type leaves 0. For
            // instance, high-symbol-rate training with auto detect off and TSC 3 sends mode 3 and
            // ManualTscIndex 3.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.NormalTrainingSymbols ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.HighSymbolRateTraining)
            {
                if (m_tscStateAutoDet.Value)
                {
                    tscSyncMode = 2;
                }
                else
                {
                    tscSyncMode = 3;
                    macInterface.ManualTscIndex = m_tsc.Value;
                }
            }
            else if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Synchronization)
            {
                tscSyncMode = 4;
            }
            else if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Access )
            {
                tscSyncMode = 5;
            }

            macInterface.TscSyncMode = tscSyncMode;

            bool compensatePolarTimeSkew = false;
            // Needs both high-symbol-rate training sync and PolarModAlign on; either one alone
            // leaves the compensation off.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.HighSymbolRateTraining &&
                m_polarModAlign.Value)
                compensatePolarTimeSkew = true;
            macInterface.CompensatePolarTimeSkew = compensatePolarTimeSkew;

            // tail bits
            macInterface.TailBitsNB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits1.Value.ToString(), 12);
            // The length argument depends on the format: 12 for normal-burst 16QAM, 15 for normal
            // 32QAM, 8 for HSR QPSK, 16 for HSR 16QAM and 20 for HSR 32QAM. Both strings of a pair
            // use the same length.
            macInterface.TailBitsNB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits2.Value.ToString(), 12);
            macInterface.TailBitsNB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits1.Value.ToString(), 15);
            macInterface.TailBitsNB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits2.Value.ToString(), 15);
            macInterface.TailBitsHBQPSK_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits1.Value.ToString(), 8);
            macInterface.TailBitsHBQPSK_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits2.Value.ToString(), 8);
            macInterface.TailBitsHB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits1.Value.ToString(), 16);
            macInterface.TailBitsHB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits2.Value.ToString(), 16);
            macInterface.TailBitsHB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits1.Value.ToString(), 20);
            macInterface.TailBitsHB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits2.Value.ToString(), 20);

            // High symbol rate mode flag
            macInterface.HighSymbolRateModeFlag = (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate) && EvoFeatures);

            // manual method
            if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.NotSelective)
            {
                // NotSelective path. All ten demodulation flags start false, and each burst-type
                // block below raises only what it needs. Beat enters both the normal-burst block
                // and the high-symbol-rate block, so it can end with both groups set.
                macInterface.DemodEdgeNb8PskSlot = false;
                macInterface.DemodEdgeNb16QamSlot = false;
                macInterface.DemodEdgeNb32QamSlot = false;
                macInterface.DemodEdgeHbQpskSlot = false;
                macInterface.DemodEdgeHb16QamSlot = false;
                macInterface.DemodEdgeHb32QamSlot = false;
                macInterface.DemodOscDLSlotFlag = false;
                macInterface.DemodGsmNormalSlot = false;
                macInterface.DemodGsmAccessSlot = false;
                macInterface.DemodGsmSyncSlot = false;

                // A Normal or Beat burst with auto mod scheme always raises the 8PSK and GMSK
                // normal slots, raises 16QAM and 32QAM only with Evo, and sets OSC DL from
                // DemodOSCDL.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.Normal || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat)
                {
                    if (m_modSchemeAuto.Value)
                    {
                        macInterface.DemodEdgeNb8PskSlot = true;
                        macInterface.DemodEdgeNb16QamSlot = EvoFeatures;
                        macInterface.DemodEdgeNb32QamSlot = EvoFeatures;
                        macInterface.DemodGsmNormalSlot = true;    //build 10.0.29 update : we need Gmsk slot demodulation
                        macInterface.DemodOscDLSlotFlag = DemodOSCDL;
                    }
                    else
                    {
                        if (EvoFeatures)
                        {
                            // With Evo on and auto off, exactly one flag follows ModScheme, and
                            // the QPSK member maps to the 8PSK slot. A value outside these four
                            // cases leaves every normal-burst flag false.
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.QPSK: macInterface.DemodEdgeNb8PskSlot = true; break;
                                case GsmModSchemeType.QAM16: macInterface.DemodEdgeNb16QamSlot = true; break;
                                case GsmModSchemeType.QAM32: macInterface.DemodEdgeNb32QamSlot = true; break;
                                case GsmModSchemeType.GMSK: macInterface.DemodGsmNormalSlot = true; break;
                            }
                        }
                        else // if base EDGE mode, demod either GMSK or 8PSK, depending on parameter value
                        {
                            // Without Evo there are only two outcomes: GMSK demodulates the GSM
                            // normal slot, and any other ModScheme value, QAM16 and QAM32
                            // included, demodulates the 8PSK slot.
                            if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK) // GMSK
                            {
                                macInterface.DemodGsmNormalSlot = true;
                            }
                            else // QPSK
                            {
                                macInterface.DemodEdgeNb8PskSlot = true;
                            }

                        }
                    }
                }

                // The outer condition already requires EvoFeatures. In this block the auto case
                // therefore sets all three HB flags true, and the else-if is always taken when
                // auto is off.
                if (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat) && EvoFeatures)
                {
                    if (m_modSchemeHsrAuto.Value)
                    {
                        macInterface.DemodEdgeHbQpskSlot = EvoFeatures;
                        macInterface.DemodEdgeHb16QamSlot = EvoFeatures;
                        macInterface.DemodEdgeHb32QamSlot = EvoFeatures;
                    }
                    else if (EvoFeatures)
                    {
                        // Raises exactly one HB flag for the chosen HSR scheme; an unlisted value
                        // raises none.
                        switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                        {
                            case GsmHsrModSchemeType.QPSK: macInterface.DemodEdgeHbQpskSlot = true; break;
                            case GsmHsrModSchemeType.QAM16: macInterface.DemodEdgeHb16QamSlot = true; break;
                            case GsmHsrModSchemeType.QAM32: macInterface.DemodEdgeHb32QamSlot = true; break;
                        }
                    }
                }

                // Sync and Access bursts ignore ModScheme. With auto on, only the GSM normal slot
                // is demodulated; with auto off, the matching sync or access slot is demodulated
                // instead.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.Synchronization || (GsmBurstType)m_burstType.Value == GsmBurstType.Access)
                {
                    if (m_modSchemeAuto.Value)
                    {
                        macInterface.DemodGsmNormalSlot = true;
                    }
                    else
                    {
                        if ((GsmBurstType)m_burstType.Value == GsmBurstType.Synchronization) macInterface.DemodGsmSyncSlot = true;
                        if ((GsmBurstType)m_burstType.Value == GsmBurstType.Access) macInterface.DemodGsmAccessSlot = true;
                    }
                }
            }
            else // (GsmManualMethod.Selective)
            {
                // Any manual method other than NotSelective lands in this branch; the assertion
                // checks that the value is Selective.
                BriroDor.Utils.AssertUtil.DebugAssert("SequenceAnalyzer", (GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Selective, "Manual Method is out of range.");
                // Manual method selection:  set to min values just in case    
                macInterface.DemodEdgeNb8PskSlot = false;
                macInterface.DemodEdgeNb16QamSlot = false;
                macInterface.DemodEdgeNb32QamSlot = false;
                macInterface.DemodEdgeHbQpskSlot = false;
                macInterface.DemodEdgeHb16QamSlot = false;
                macInterface.DemodEdgeHb32QamSlot = false;
                macInterface.DemodOscDLSlotFlag = false;
                macInterface.DemodGsmNormalSlot = false;
                macInterface.DemodGsmAccessSlot = false;
                macInterface.DemodGsmSyncSlot = false;

                // set all GSM demods to true 
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.Normal || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat)
                {
                    // Selective mode ignores ModSchemeAuto and ModScheme. For Normal or Beat,
                    // every normal-burst demodulator is raised, with 16QAM, 32QAM and OSC DL still
                    // following the Evo switch.
                    macInterface.DemodGsmNormalSlot = true;
                    macInterface.DemodEdgeNb8PskSlot = true;
                    macInterface.DemodEdgeNb16QamSlot = EvoFeatures;
                    macInterface.DemodEdgeNb32QamSlot = EvoFeatures;
                    macInterface.DemodOscDLSlotFlag = DemodOSCDL;
                    
                }

                // Access and Synchronization each raise only their own slot flag here, whereas the
                // NotSelective auto case uses the GSM normal slot for them.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.Access)
                {
                    macInterface.DemodGsmAccessSlot = true;
                }

                if ((GsmBurstType)m_burstType.Value == GsmBurstType.Synchronization)
                {
                    macInterface.DemodGsmSyncSlot = true;
                }

                // A high-symbol-rate or Beat burst with Evo raises all three HB flags regardless
                // of the HSR mod-scheme settings.
                if (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate
                    || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat) && EvoFeatures)
                {
                    macInterface.DemodEdgeHbQpskSlot = EvoFeatures;
                    macInterface.DemodEdgeHb16QamSlot = EvoFeatures;
                    macInterface.DemodEdgeHb32QamSlot = EvoFeatures;
                }
                
            }


            // Cleared on every call and raised only for a training-symbol sync type combined with
            // the Selective method. The SSyncTsc flags below are written only in that case;
            // otherwise they keep whatever the interface already held.
            macInterface.SelectiveSyncForTscSyncFlag = false;
            // Selective sync, only need to be set/used when burst sync search is TSC
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.NormalTrainingSymbols ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.HighSymbolRateTraining)
            {
                if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Selective)
                {

                    macInterface.SelectiveSyncForTscSyncFlag = true;
                    // All ten per-slot selective flags start false and are then raised by the
                    // burst-type blocks below. Unlike the Selective demodulation branch, these
                    // blocks do honor ModSchemeAuto, ModScheme and the HSR choices, using the same
                    // mapping as the NotSelective path.
                    macInterface.SSyncTsc_selectNbGmskSlotFlag = false;
                    macInterface.SSyncTsc_selectNb8PskSlotFlag = false;
                    macInterface.SSyncTsc_selectNb16QamSlotFlag = false;
                    macInterface.SSyncTsc_selectNb32QamSlotFlag = false;
                    macInterface.SSyncTsc_selectHbQpskSlotFlag = false;
                    macInterface.SSyncTsc_selectHb16QamSlotFlag = false;
                    macInterface.SSyncTsc_selectHb32QamSlotFlag = false;
                    macInterface.SSyncTsc_selectNbOscDLSlotFlag = false;
                    macInterface.SSyncTsc_selectSyncGmskSlotFlag = false;
                    macInterface.SSyncTsc_selectAccessGmskSlotFlag = false;

                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.Normal || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat)
                    {
                        if (m_modSchemeAuto.Value)
                        {
                            macInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                            macInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                            macInterface.SSyncTsc_selectNb16QamSlotFlag = EvoFeatures;
                            macInterface.SSyncTsc_selectNb32QamSlotFlag = EvoFeatures;
                            macInterface.SSyncTsc_selectNbOscDLSlotFlag = DemodOSCDL;
                        }
                        else
                        {
                            if (EvoFeatures)
                            {
                                switch ((GsmModSchemeType)m_modScheme.Value)
                                {
                                    case GsmModSchemeType.QPSK: macInterface.SSyncTsc_selectNb8PskSlotFlag = true; break;
                                    case GsmModSchemeType.QAM16: macInterface.SSyncTsc_selectNb16QamSlotFlag = true; break;
                                    case GsmModSchemeType.QAM32: macInterface.SSyncTsc_selectNb32QamSlotFlag = true; break;
                                    case GsmModSchemeType.GMSK: macInterface.SSyncTsc_selectNbGmskSlotFlag = true; break;
                                }
                            }
                            else // if base EDGE mode, demod either GMSK or 8PSK, depending on parameter value
                            {
                                if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK) // GMSK
                                {
                                    macInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                                }
                                else // QPSK
                                {
                                    macInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                                }

                            }
                        }
                    }

                    if (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate
                        || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat) && EvoFeatures)
                    {
                        if (m_modSchemeHsrAuto.Value)
                        {
                            macInterface.SSyncTsc_selectHbQpskSlotFlag = EvoFeatures;
                            macInterface.SSyncTsc_selectHb16QamSlotFlag = EvoFeatures;
                            macInterface.SSyncTsc_selectHb32QamSlotFlag = EvoFeatures;
                        }
                        else if (EvoFeatures)
                        {
                            switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.QPSK: macInterface.SSyncTsc_selectHbQpskSlotFlag = true; break;
                                case GsmHsrModSchemeType.QAM16: macInterface.SSyncTsc_selectHb16QamSlotFlag = true; break;
                                case GsmHsrModSchemeType.QAM32: macInterface.SSyncTsc_selectHb32QamSlotFlag = true; break;
                            }
                        }
                    }

                    // For an Access burst, auto mode raises the access GMSK flag. With auto off,
                    // only GMSK raises it; QPSK, QAM16, QAM32 and any value outside the switch
                    // leave it false.
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.Access)
                    {
                        if (m_modSchemeAuto.Value)
                        {
                            macInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    macInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                                    break;

                                case GsmModSchemeType.QPSK: 
                                case GsmModSchemeType.QAM16: 
                                case GsmModSchemeType.QAM32: 
                                    break;
                                // the default case should not be hit if all of the possible
                                // mod schemes have been accounted for
                            }
                        }
                    }

                    // Synchronization bursts follow the same rule, on the sync GMSK flag.
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.Synchronization)
                    {
                        if (m_modSchemeAuto.Value)
                        {
                            macInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    macInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                                    break;

                                case GsmModSchemeType.QPSK: 
                                case GsmModSchemeType.QAM16: 
                                case GsmModSchemeType.QAM32: 
                                    break;
                                // the default case should not be hit if all of the possible
                                // mod schemes have been accounted for
                            }
                        }
                    }


                }


                
            }
            

            // Cleared on every call and raised only for Access or Synchronization sync combined
            // with the Selective method. The SSyncNonTsc flags are written only in that case.
            macInterface.SelectiveSyncForNonTscSyncFlag = false;
            // Selective sync, only need to be set/used when burst sync search isn't TSC
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Access ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Synchronization)
            {
                if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Selective)
                {
                    macInterface.SelectiveSyncForNonTscSyncFlag = true;
                    // Every selective-sync flag is cleared first, because the branches below
                    // only set them to true.
                    macInterface.SSyncNonTsc_selectNsrGmskFlag = false;
                    macInterface.SSyncNonTsc_selectNsr8PskFlag = false;
                    macInterface.SSyncNonTsc_selectNsr16QamFlag = false;
                    macInterface.SSyncNonTsc_selectNsr32QamFlag = false;
                    macInterface.SSyncNonTsc_selectNsrOscDlFlag = false;
                    macInterface.SSyncNonTsc_selectHsrQpskFlag = false;
                    macInterface.SSyncNonTsc_selectHsr16QamFlag = false;
                    macInterface.SSyncNonTsc_selectHsr32QamFlag = false;

                    // Normal and Beat make the same choices as the TSC selective path, but on the
                    // NSR/HSR flag set, which has no separate sync or access flags.
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.Normal || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat)
                    {
                        if (m_modSchemeAuto.Value)
                        {
                            macInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                            macInterface.SSyncNonTsc_selectNsr8PskFlag = true;
                            macInterface.SSyncNonTsc_selectNsr16QamFlag = EvoFeatures;
                            macInterface.SSyncNonTsc_selectNsr32QamFlag = EvoFeatures;
                            macInterface.SSyncNonTsc_selectNsrOscDlFlag = DemodOSCDL;

                        }
                        else
                        {
                            if (EvoFeatures)
                            {
                                switch ((GsmModSchemeType)m_modScheme.Value)
                                {
                                    case GsmModSchemeType.QPSK: macInterface.SSyncNonTsc_selectNsr8PskFlag = true; break;
                                    case GsmModSchemeType.QAM16: macInterface.SSyncNonTsc_selectNsr16QamFlag = true; break;
                                    case GsmModSchemeType.QAM32: macInterface.SSyncNonTsc_selectNsr32QamFlag = true; break;
                                    case GsmModSchemeType.GMSK: macInterface.SSyncNonTsc_selectNsrGmskFlag = true; break;
                                }
                            }
                            else // if base EDGE mode, demod either GMSK or 8PSK, depending on parameter value
                            {
                                if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK) // GMSK
                                {
                                    macInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                                }
                                else // QPSK
                                {
                                    macInterface.SSyncNonTsc_selectNsr8PskFlag = true;
                                }

                            }
                        }
                    }

                    if (((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate
                        || (GsmBurstType)m_burstType.Value == GsmBurstType.Beat) && EvoFeatures)
                    {
                        if (m_modSchemeHsrAuto.Value)
                        {
                            macInterface.SSyncNonTsc_selectHsrQpskFlag = EvoFeatures;
                            macInterface.SSyncNonTsc_selectHsr16QamFlag = EvoFeatures;
                            macInterface.SSyncNonTsc_selectHsr32QamFlag = EvoFeatures;
                        }
                        else if (EvoFeatures)
                        {
                            switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.QPSK: macInterface.SSyncNonTsc_selectHsrQpskFlag = true; break;
                                case GsmHsrModSchemeType.QAM16: macInterface.SSyncNonTsc_selectHsr16QamFlag = true; break;
                                case GsmHsrModSchemeType.QAM32: macInterface.SSyncNonTsc_selectHsr32QamFlag = true; break;
                            }
                        }
                    }

                    // Access and Synchronization bursts share the NSR GMSK flag here, and with
                    // auto off only a GMSK mod scheme raises it. For example, an Access burst with
                    // ModScheme QAM16 and auto off leaves every non-TSC flag false while
                    // SelectiveSyncForNonTscSyncFlag itself is true.
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.Access
                        || (GsmBurstType)m_burstType.Value == GsmBurstType.Synchronization)
                    {

                        if (m_modSchemeAuto.Value)
                        {
                            macInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    macInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                                    break;

                                case GsmModSchemeType.QPSK: 
                                case GsmModSchemeType.QAM16: 
                                case GsmModSchemeType.QAM32: 
                                    break;
                                // the default case should not be hit if all of the possible
                                // mod schemes have been accounted for
                            }
                        }
                    }
                }
            }

            // HSR pulse shape filter
            if ((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value == GsmHsrPulseShapeFilter.Standard)
                macInterface.HsrPulseShapeFilter = 0;
            else
                macInterface.HsrPulseShapeFilter = 1;

            // The default of 3 stands whenever the burst sync is a training-symbol type. Only
            // Access or Synchronization sync picks a length from the modulation.
            int codeWordLength = 3;

            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Access ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Synchronization)
            {
                // High-symbol-rate bursts map QPSK to 2, QAM16 to 4 and QAM32 to 5 regardless of
                // the Evo switch; an unlisted HSR value keeps 3.
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate)
                {
                    switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                    {
                        case GsmHsrModSchemeType.QPSK: codeWordLength = 2; break;
                        case GsmHsrModSchemeType.QAM16: codeWordLength = 4; break;
                        case GsmHsrModSchemeType.QAM32: codeWordLength = 5; break;
                    }
                }
                else if (EvoFeatures == true)
                {
                    // With Evo on, ModScheme maps GMSK to 1, QPSK to 3, QAM16 to 4 and QAM32 to 5.
                    switch ((GsmModSchemeType)m_modScheme.Value)
                    {
                        case GsmModSchemeType.QPSK: codeWordLength = 3; break;
                        case GsmModSchemeType.QAM16: codeWordLength = 4; break;
                        case GsmModSchemeType.QAM32: codeWordLength = 5; break;
                        case GsmModSchemeType.GMSK: codeWordLength = 1; break;
                    }
                }
                else
                {
                    // Without Evo, GMSK gives 1 and every other listed scheme gives 3. So Access
                    // sync with ModScheme QAM32 and Evo off sends 3, while the same setup with Evo
                    // on sends 5.
                    switch ((GsmModSchemeType)m_modScheme.Value)
                    {
                        case GsmModSchemeType.GMSK: codeWordLength = 1; break;
                        case GsmModSchemeType.QPSK:
                        case GsmModSchemeType.QAM16:
                        case GsmModSchemeType.QAM32: codeWordLength = 3; break;
                    }
                }
            }
            // Written on every call, so a training-symbol sync type always sends 3.
            macInterface.CodeWordLength = codeWordLength;

            // Auto mod detect - For NonTscSync only
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Access ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Synchronization)
            {
                bool autoModFmt = false;
                // Turned on only by a Normal burst with ModSchemeAuto or a high-symbol-rate burst
                // with ModSchemeHsrAuto; Beat, Access and Synchronization bursts leave it false.
                // The property is written only for Access or Synchronization sync, so other sync
                // types leave the interface's earlier value in place.
                if (m_modSchemeAuto.Value == true && (GsmBurstType)m_burstType.Value == GsmBurstType.Normal)
                    autoModFmt = true;
                if (m_modSchemeHsrAuto.Value == true && (GsmBurstType)m_burstType.Value == GsmBurstType.HighSymbolRate)
                    autoModFmt = true;

                macInterface.AutoModFmt_NonTscSync = autoModFmt;
            }

        }

    }
}
